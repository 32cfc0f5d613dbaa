/*
 * Subscribes through the TSI6 module to reference data for one instrument and turns the stream of
 * callbacks into Instrument objects. MakeTSIRequest stores the request, builds a list of the asset
 * item types wanted, opens the asset and then frees the list. CloseTSIRequest closes the request
 * using the id that the open call wrote. Callbacks follow a set order: ASSET_LOAD_START creates an
 * empty instrument, each ASSET_LOAD_DATA fills one item through BuildAsset, and ASSET_LOAD_END
 * publishes the instrument and marks the subscription live. Each later ASSET_UPDATE clones the
 * current instrument, applies the changed item and publishes the clone.
 */
using System;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    /// <summary>
    /// Declares methods for retrieving real-time asset information.
    /// </summary>
    internal class AssetSubscriptionTSI : SubscriptionTSIBase<IInstrumentRequest, IInstrumentDataLoadEventArgs>
        , IInstrumentSubscriptionDataProvider
    {
        /// <summary>
        /// Shared by all instances of this class.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof (AssetSubscriptionTSI));
        protected override ILogger Logger
        {
            // Base class logging reads this property, so it uses this type's static logger.
            get { return _logger; }
        }

        /// <summary>
        /// Set by MakeTSIRequest before the request parameters are built, because
        /// BuildAssetRequestParameters reads Symbol and Feed from it.
        /// </summary>
        private IInstrumentRequest _request;
        /// <summary>
        /// The instrument being filled or last published. It is replaced on every load start and on
        /// every update.
        /// </summary>
        private Instrument _instrument;
        /// <summary>
        /// Refers to the same object as _instrument, seen through the writer interface. BuildAsset
        /// and the Process helpers set every value through it, so the two fields must always be
        /// reassigned together.
        /// </summary>
        private IInstrumentWriter _instrumentWriter;
        /// <summary>
        /// Created once for each subscription, from the service locator. It adds the trade session
        /// item types to the request list and later converts the trading session history items that
        /// come back.
        /// </summary>
        private readonly ITradeSessionHandler _tradeSessionHandler;

        public AssetSubscriptionTSI(IConnectionData connectionData)
            : base(connectionData)
        {
            _tradeSessionHandler = EikonServiceLocator.CreateTradeSessionHandler();
        }

        /// <summary>
        /// Builds parameters for the requested asset and makes a request.
        /// </summary>
        /// <param name="request">item data request</param>
        /// <returns>result of making request</returns>
        protected override TSI_RESULT MakeTSIRequest(IInstrumentRequest request)
        {
            // Must be stored first, because the parameter builder below reads the symbol and feed
            // from this field.
            _request = request;

            TSI6Module.QueryInterface(out TSI_IASSET iAsset);
            iAsset.GetHelper(out TSI_IASSETTYPELIST_HELPER iAssetTypeListHelper);
            // The helper creates the type list inside requestParameters, and the same helper must
            // delete it afterwards.
            TSI_ASSET_REQINFO requestParameters = BuildAssetRequestParameters(iAssetTypeListHelper);

            _logger.InfoFormat("Calling OpenAsset. Symbol={0}", requestParameters.Ric);

            // The module writes the new request id into _requestId, which CloseTSIRequest uses
            // later. The result is returned unchanged.
            TSI_RESULT tsiCallResult = iAsset.OpenAsset
                                             (_connectionId, _tsiCallback, out _requestId, requestParameters, IntPtr.Zero);

            // The type list is freed as soon as OpenAsset returns, whatever the result, so it is
            // not kept for the life of the subscription.
            iAssetTypeListHelper.DeleteList(ref requestParameters.TypeList);

            return tsiCallResult;
        }

        /// <summary>
        /// Closes the request for asset.
        /// </summary>
        /// <returns>result of making the close request</returns>
        protected override TSI_RESULT CloseTSIRequest()
        {
            // Closes by the id that OpenAsset wrote into _requestId.
            TSI6Module.QueryInterface(out TSI_IASSET iAsset);
            return iAsset.Close(_requestId);
        }

        /// <summary>
        /// Handler that receives all messages.
        /// </summary>
        /// <param name="requestID">the id of the request provided by the container</param>
        /// <param name="msg">the TSI message</param>
        /// <param name="status">the co-ordinator status of the request specified by the respective requestID</param>
        /// <param name="ipData">the attached data</param>
        /// <param name="tag">the user specified tag</param>
        protected override void OnTSICallbackHandler(uint requestID, TSI_MSG msg, TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {
            // Load data and update messages write through _instrumentWriter, so they depend on
            // ASSET_LOAD_START having run InitializeAsset first.
            switch (msg)
            {
                case TSI_MSG.OPEN_ASSET_STATUS:
                    // A failed open is reported and handling stops. An OK status changes nothing
                    // here, because the state is set only when loading starts.
                    if (status != TSI_RESULT.OK)
                    {
                        HandleRequestError(status);
                        return;
                    }
                    break;

                case TSI_MSG.ASSET_LOAD_START:
                    // A fresh instrument is created on every load start, so a repeated load
                    // discards any items built before it.
                    SetState(SubscriptionState.Loading);
                    InitializeAsset();
                    break;

                case TSI_MSG.ASSET_LOAD_DATA:
                    BuildAsset(ipData, true);
                    break;

                case TSI_MSG.ASSET_LOAD_END:
                    // The whole instrument is published once, after all load items have been
                    // applied. The subscription is then marked live and connected.
                    SendData(new InstrumentDataLoadEventArgs(_instrument));
                    SetStatus(DataStatus.Live);
                    SetState(SubscriptionState.Connected);
                    break;

                case TSI_MSG.ASSET_UPDATE:
                    // The current instrument is replaced by its Clone before the item is applied.
                    // The full instrument, not only the changed item, is then published.
                    UpdateAsset();
                    BuildAsset(ipData, true);
                    SendData(new InstrumentDataLoadEventArgs(_instrument));
                    break;

                case TSI_MSG.STATUS_CHANGE:
                    // The attached data holds a 32-bit request status, which is read and cast
                    // before being passed to HandleStatusChange.
                    var requestStatus = (TSI_REQUEST_STATUS) TSIMarshal.ReadInt32(ipData);
                    HandleStatusChange(requestStatus);
                    break;

                default:
                    // Any other message is only logged.
                    _logger.DebugFormat("received unknown msg={0}", msg);
                    break;
            }
        }

        protected override string SubscriptionName
        {
            get { return "InstrumentAsset"; }
        }
        
        private void InitializeAsset()
        {
            // Both fields point at the same new object, so values set through the writer appear in
            // what SendData later receives.
            _instrument = new Instrument();
            _instrumentWriter = _instrument;
        }

        private void UpdateAsset()
        {
            _instrument = (Instrument)_instrument.Clone();
            _instrumentWriter = _instrument;
        }


        /// <summary>
        /// Fills the symbol and feed from the stored request. When a helper is given, it also
        /// builds a type list of fifteen fixed items, each of which has a matching case in
        /// BuildAsset, plus whatever the trade session handler adds. Without a helper the type list
        /// is left unset.
        /// </summary>
        private TSI_ASSET_REQINFO BuildAssetRequestParameters(TSI_IASSETTYPELIST_HELPER tsiAssetListHelper)
        {
            var assetRequestParameters = new TSI_ASSET_REQINFO();
            assetRequestParameters.Ric = _request.Symbol;
            assetRequestParameters.Feed = _request.Feed;

            if (tsiAssetListHelper != null)
            {
                // The list must exist before types are added to it by reference. The caller
                // deletes it after OpenAsset.
                tsiAssetListHelper.CreateEmptyList(ref assetRequestParameters.TypeList);

                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.RICNAME);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.HOLIDAYS);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.NOTES);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.EXCHANGE);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.CURRENCY);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.TIMEZONE);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.UNIT);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.UNITCFS);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.MATDATE);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.EXPDATE);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.INSTRTYPE);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.MARKETSECTOR);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.ECONDATA);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.LOCALLANGNAME);
                tsiAssetListHelper.AddAssetType(ref assetRequestParameters.TypeList, TSI_ASSET_ITEM.LOCALLANGID);

                // Trade session types are appended last. BuildAsset passes the trading session
                // history items that come back to this same handler.
                _tradeSessionHandler.AddTradeSessionAssetType(ref assetRequestParameters.TypeList, tsiAssetListHelper);
            }

            return assetRequestParameters;
        }

        /// <summary>
        /// Applies one asset item to the current instrument, chosen by its type. A null pointer is
        /// ignored, and an item type with no case leaves the instrument unchanged.
        /// </summary>
        private void BuildAsset(IntPtr value, bool isNew)
        {
            if (value == IntPtr.Zero)
            {
                return;
            }

            // Wraps the native pointer. The Type field decides which of the typed fields below is
            // read.
            var assetUpdateResult = new TSI_ASSETVALUE(value);

            Logger.DebugFormat("BuildAsset TSI_ASSET_ITEM={0}", assetUpdateResult.Type);

            switch (assetUpdateResult.Type)
            {
                case TSI_ASSET_ITEM.RICNAME:
                    _instrumentWriter.SetName(assetUpdateResult.LongName);
                    break;
                case TSI_ASSET_ITEM.HOLIDAYS:
                    // The holiday item points to a native list, which is wrapped so that its Items
                    // array can be read.
                    var tsiHolidayList = new TSI_AITEM_HOLIDAY_LIST(assetUpdateResult.Holidays);
                    ProcessHolidays(tsiHolidayList.Items);
                    break;
                case TSI_ASSET_ITEM.NOTES:
                    _instrumentWriter.SetNotes(assetUpdateResult.Notes);
                    break;
                case TSI_ASSET_ITEM.EXCHANGE:
                    _instrumentWriter.SetExchange(assetUpdateResult.Exchange);
                    break;
                case TSI_ASSET_ITEM.CURRENCY:
                    ProcessCurrency(assetUpdateResult.Currency);
                    break;
                case TSI_ASSET_ITEM.TIMEZONE:
                    ProcessTimeZone(assetUpdateResult.Timezone);
                    break;
                case TSI_ASSET_ITEM.UNIT:
                    _instrumentWriter.SetUnit(assetUpdateResult.Unit);
                    break;
                case TSI_ASSET_ITEM.UNITCFS:
                    var tsiUnitConversionList = new TSI_AITEM_UNITCONV_LIST(assetUpdateResult.UnitConversions);
                    ProcessUnitConversions(tsiUnitConversionList.Items);
                    break;
                case TSI_ASSET_ITEM.MATDATE:
                    // A missing maturity date is stored as the NAValues date rather than being
                    // left unset. Expiry below follows the same rule.
                    _instrumentWriter.SetMaturityDate(assetUpdateResult.MaturityDate.HasValue
                                                          ? assetUpdateResult.MaturityDate.Value
                                                          : NAValues.Instance.DateTime);
                    break;
                case TSI_ASSET_ITEM.EXPDATE:
                    _instrumentWriter.SetExpiryDate(assetUpdateResult.ExpiryDate.HasValue
                                                        ? assetUpdateResult.ExpiryDate.Value
                                                        : NAValues.Instance.DateTime);
                    break;
                case TSI_ASSET_ITEM.INSTRTYPE:
                    TSI_AITEM_INSTRTYPE tsiInstrumentType = assetUpdateResult.InstrumentType;
                    // Native enum values are mapped to the library's enums. Values the converters
                    // do not list fall back to a default.
                    InstrumentType instrumentType = ConvertInstrumentType(tsiInstrumentType);
                    _instrumentWriter.SetInstrumentType(instrumentType);
                    break;
                case TSI_ASSET_ITEM.MARKETSECTOR:
                    TSI_AITEM_MRKTTYPE tsiMarketSector = assetUpdateResult.MarketSector;
                    MarketSector marketSector = ConvertMarketSector(tsiMarketSector);
                    _instrumentWriter.SetMarketSector(marketSector);
                    break;
                case TSI_ASSET_ITEM.ECONDATA:
                    // The economic data item points to a separate native structure, which is
                    // marshalled first. ProcessEconomicData ignores a null result.
                    var tsiEconomicData = TSIMarshal.PtrToStructure<TSI_AITEM_ECONDATA>(assetUpdateResult.EconomicData);
                    ProcessEconomicData(tsiEconomicData);
                    break;
                case TSI_ASSET_ITEM.LOCALLANGNAME:
                    _instrumentWriter.SetLocalName(assetUpdateResult.LocalName);
                    break;
                case TSI_ASSET_ITEM.LOCALLANGID:
                    // The raw language id is repacked before it is stored; see
                    // ProcessLocalLanguageId.
                    _instrumentWriter.SetLocalLanguageId(ProcessLocalLanguageId(assetUpdateResult.LanguageId));
                    break;
                case TSI_ASSET_ITEM.TRADINGSESSIONHISTORY:
                    var tsiTradeSessionTime = new TSI_AITEM_TRADINGSESSIONHISTORY(assetUpdateResult.TradingSessionHistory);
                    var tradeSessions = _tradeSessionHandler.ProcessTradingSessionSet(tsiTradeSessionTime);
                    _instrumentWriter.SetTradeSessionSegments(tradeSessions);
                    break;
                // The second history format goes to the same handler method name and also replaces
                // the session segments.
                case TSI_ASSET_ITEM.TRADINGSESSIONHISTORY_2:
                    var tsiTradeSessionTime2 = new TSI_AITEM_TRADINGSESSIONHISTORY_2(assetUpdateResult.TradingSessionHistory_2);
                    var tradeSessions2 = _tradeSessionHandler.ProcessTradingSessionSet(tsiTradeSessionTime2);
                    _instrumentWriter.SetTradeSessionSegments(tradeSessions2);
                    break;
            }
        }

        /// <summary>
        /// Copies each native conversion into a UnitConversion, keeping the order. An empty array
        /// still sets an empty collection, which replaces any earlier conversions.
        /// </summary>
        private void ProcessUnitConversions(TSI_AITEM_UNITCONV[] tsiUnitConversionList)
        {
            var unitConversions = new UnitConversion[tsiUnitConversionList.Length];
            for (int unitConversionIndex = 0; unitConversionIndex < tsiUnitConversionList.Length; unitConversionIndex++)
            {
                TSI_AITEM_UNITCONV unitConversion = tsiUnitConversionList[unitConversionIndex];
                unitConversions[unitConversionIndex] = new UnitConversion(
                    unitConversion.PerType,
                    unitConversion.Type,
                    unitConversion.Factor);
            }

            _instrumentWriter.SetUnitConversions(new UnitConversionCollection(unitConversions));
        }

        /// <summary>
        /// Creates one Holiday for each native entry, keeping the order and taking start and end as
        /// DateTime. An empty list sets an empty collection.
        /// </summary>
        private void ProcessHolidays(TSI_AITEM_HOLIDAY[] tsiHolidays)
        {
            var holidays = new IHoliday[tsiHolidays.Length];
            for (int holidayIndex = 0; holidayIndex < tsiHolidays.Length; holidayIndex++)
            {
                holidays[holidayIndex] = new Holiday(tsiHolidays[holidayIndex].Start.DateTime,
                                                      tsiHolidays[holidayIndex].End.DateTime,
                                                      tsiHolidays[holidayIndex].IsWholeDay);
            }
            var holidayCollection = new HolidayCollection(holidays);
            _instrumentWriter.SetHolidays(holidayCollection);
        }
        
        private void ProcessCurrency(string currencyID)
        {
            // A null or empty id leaves any currency already on the instrument, such as one
            // carried over by a clone during an update.
            if (!String.IsNullOrEmpty(currencyID))
            {
                _instrumentWriter.SetCurrency(currencyID);
            }
        }

        private void ProcessTimeZone(string timeZoneID)
        {
            const string DEFAULT_TIMEZONE = "GMT";

            // A null or empty id falls back to GMT, so the time zone is always set when this item
            // arrives.
            if (String.IsNullOrEmpty(timeZoneID))
            {
                _instrumentWriter.SetTimeZone(DEFAULT_TIMEZONE);
            }
            else
            {
                _instrumentWriter.SetTimeZone(timeZoneID);
            }
        }

        /// <summary>
        /// Splits the 16-bit id into a language in the low byte and a country in the high byte.
        /// When only the language is given, the country defaults to 1. The two are then repacked
        /// with the country shifted left 10 bits. Example: 0x0009 gives language 9 and country 0,
        /// which becomes 1, so the result is 1024 | 9 = 1033. 0x0407 gives 4 &lt;&lt; 10 | 7 =
        /// 4103. 0 stays 0.
        /// </summary>
        private int ProcessLocalLanguageId(ushort languageID)
        {
            ushort langId = (byte)(languageID & 0xFF);
            ushort countryId = (byte)(languageID >> 8);

            //if lang id is set but county is not, set default country
            if (langId != 0 && countryId == 0)
            {
                countryId = 1;
            }

            // The shift binds tighter than |, so this is (countryId << 10) | langId.
            return countryId << 10 | langId;
        }

        /// <summary>
        /// Eight native types map one to one. The five link, time series and page types, and any
        /// value not listed, become Unknown, while NONE maps to None.
        /// </summary>
        private InstrumentType ConvertInstrumentType(TSI_AITEM_INSTRTYPE tsiInstrumentType)
        {
            var instrumentType = InstrumentType.Unknown;
            switch (tsiInstrumentType)
            {
                case TSI_AITEM_INSTRTYPE.CASH:
                    instrumentType = InstrumentType.Cash;
                    break;
                case TSI_AITEM_INSTRTYPE.CASH_OPT:
                    instrumentType = InstrumentType.CashOption;
                    break;
                case TSI_AITEM_INSTRTYPE.MARKET_INDEX:
                    instrumentType = InstrumentType.MarketIndex;
                    break;
                case TSI_AITEM_INSTRTYPE.SPREAD_DATA:
                    instrumentType = InstrumentType.SpreadData;
                    break;
                case TSI_AITEM_INSTRTYPE.FUTURES:
                    instrumentType = InstrumentType.Futures;
                    break;
                case TSI_AITEM_INSTRTYPE.FUTURES_OPT:
                    instrumentType = InstrumentType.FuturesOption;
                    break;
                case TSI_AITEM_INSTRTYPE.MARKET_STATS:
                    instrumentType = InstrumentType.MarketStatistics;
                    break;
                case TSI_AITEM_INSTRTYPE.FUND:
                    instrumentType = InstrumentType.Fund;
                    break;
                case TSI_AITEM_INSTRTYPE.LINK_RECORD:
                case TSI_AITEM_INSTRTYPE.TIMESERIES_DATA:
                case TSI_AITEM_INSTRTYPE.LARGE_PG:
                case TSI_AITEM_INSTRTYPE.SMALL_MON_PG:
                case TSI_AITEM_INSTRTYPE.SMALL_NON_MON_PG:
                    instrumentType = InstrumentType.Unknown;
                    break;
                case TSI_AITEM_INSTRTYPE.NONE:
                    instrumentType = InstrumentType.None;
                    break;
            }
            return instrumentType;
        }

        /// <summary>
        /// Each listed native sector maps to one MarketSector. Any value not listed falls back to
        /// None, the same as NONE.
        /// </summary>
        private MarketSector ConvertMarketSector(TSI_AITEM_MRKTTYPE tsiMarketSector)
        {
            var marketSector = MarketSector.None;
            switch (tsiMarketSector)
            {
                case TSI_AITEM_MRKTTYPE.FOREX:
                    marketSector = MarketSector.Forex;
                    break;
                case TSI_AITEM_MRKTTYPE.MONEY_MKTS:
                    marketSector = MarketSector.MoneyMarkets;
                    break;
                case TSI_AITEM_MRKTTYPE.TREAS_DEBT:
                    marketSector = MarketSector.TreasuryDebt;
                    break;
                case TSI_AITEM_MRKTTYPE.SOV_DEBT:
                    marketSector = MarketSector.SovereignDebt;
                    break;
                case TSI_AITEM_MRKTTYPE.MORTGAGE_DEBT:
                    marketSector = MarketSector.MortgageDebt;
                    break;
                case TSI_AITEM_MRKTTYPE.CORP_DEBT:
                    marketSector = MarketSector.CorporateDebt;
                    break;
                case TSI_AITEM_MRKTTYPE.EQUITY:
                    marketSector = MarketSector.Equity;
                    break;
                case TSI_AITEM_MRKTTYPE.EQUITY_LINKED:
                    marketSector = MarketSector.EquityLink;
                    break;
                case TSI_AITEM_MRKTTYPE.ENERGY:
                    marketSector = MarketSector.Energy;
                    break;
                case TSI_AITEM_MRKTTYPE.COMMOD_S:
                    marketSector = MarketSector.CommoditySofts;
                    break;
                case TSI_AITEM_MRKTTYPE.COMMOD_B:
                    marketSector = MarketSector.CommodityBaseMetals;
                    break;
                case TSI_AITEM_MRKTTYPE.COMMOD_P:
                    marketSector = MarketSector.CommodityPreciousMetals;
                    break;
                case TSI_AITEM_MRKTTYPE.COMMOD_G:
                    marketSector = MarketSector.CommodityGrainAndOilseeds;
                    break;
                case TSI_AITEM_MRKTTYPE.NONE:
                    marketSector = MarketSector.None;
                    break;
            }
            return marketSector;
        }

        /// <summary>
        /// A null structure sets nothing, leaving the instrument's economic data as it was.
        /// </summary>
        private void ProcessEconomicData(TSI_AITEM_ECONDATA tsiEconomicData)
        {
            if (tsiEconomicData != null)
            {
                // Periodicity and consolidation go through converters that return None for values
                // they do not list.
                var economicData = new EconomicData(
                    tsiEconomicData.BaseYear,
                    ConvertPeriodicity(tsiEconomicData.Period),
                    ConvertConsolidation(tsiEconomicData.Consolidation),
                    ConvertAgencies(tsiEconomicData.AgencyList));

                _instrumentWriter.SetEconomicData(economicData);
            }
        }

        /// <summary>
        /// Builds one agency for each native entry, in order. Any nonzero IsPreliminary counts as
        /// true.
        /// </summary>
        private IEconomicAgencyCollection ConvertAgencies(TSI_AITEM_AGENCY[] tsiAgencies)
        {
            var agencies = new IEconomicAgency[tsiAgencies.Length];

            for (int agencyIndex = 0; agencyIndex < tsiAgencies.Length; agencyIndex++)
            {
                agencies[agencyIndex] = new EconomicAgency(
                    tsiAgencies[agencyIndex].IsPreliminary != 0,
                    tsiAgencies[agencyIndex].PreliminaryId,
                    tsiAgencies[agencyIndex].Name);
            }

            return new EconomicAgencyCollection(agencies);
        }

        /// <summary>
        /// Values not listed return None.
        /// </summary>
        private EconomicConsolidation ConvertConsolidation(TSI_AITEM_CONSOLIDATION tsiConsolidation)
        {
            var consolidation = EconomicConsolidation.None;
            switch (tsiConsolidation)
            {
                case TSI_AITEM_CONSOLIDATION.NONE:
                    consolidation = EconomicConsolidation.None;
                    break;
                case TSI_AITEM_CONSOLIDATION.LAST:
                    consolidation = EconomicConsolidation.Last;
                    break;
                case TSI_AITEM_CONSOLIDATION.SUM:
                    consolidation = EconomicConsolidation.Sum;
                    break;
            }
            return consolidation;
        }

        /// <summary>
        /// Values not listed return None, the same as NONE.
        /// </summary>
        private EconomicPeriodicity ConvertPeriodicity(TSI_AITEM_PERIODICITY tsiPeriodicity)
        {
            var periodicity = EconomicPeriodicity.None;
            switch (tsiPeriodicity)
            {
                case TSI_AITEM_PERIODICITY.NONE:
                    periodicity = EconomicPeriodicity.None;
                    break;
                case TSI_AITEM_PERIODICITY.WEEKLY:
                    periodicity = EconomicPeriodicity.Weekly;
                    break;
                case TSI_AITEM_PERIODICITY.MONTHLY:
                    periodicity = EconomicPeriodicity.Monthly;
                    break;
                case TSI_AITEM_PERIODICITY.QUARTERLY:
                    periodicity = EconomicPeriodicity.Quarterly;
                    break;
                case TSI_AITEM_PERIODICITY.YEARLY:
                    periodicity = EconomicPeriodicity.Yearly;
                    break;
            }
            return periodicity;
        }
    }
}
