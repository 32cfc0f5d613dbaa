/*
 * Requests the full currency list over an existing TSI6 connection and delivers it as one
 * collection. MakeTSIRequest opens a currency asset list with every field in its mask. The
 * callback then adds one Currency for each LOAD_DATA message that arrives between LOAD_START and
 * LOAD_END. At LOAD_END the gathered items are sent as a CurrencyCollection and the subscription
 * is marked Live and Connected. Failed open results and status changes go to the base class
 * handlers, and CloseTSIRequest closes the asset list by its request id.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using System;
using System.Collections.Generic;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class CurrencySubscriptionTSI : SubscriptionTSIBase<object, ICurrencyDataLoadEventArgs>, ICurrencySubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(CurrencySubscriptionTSI));
        private List<ICurrency> _currencyList = new List<ICurrency>();

        /// <summary>
        /// The connection data supplies the connection id that MakeTSIRequest opens the asset list
        /// on.
        /// </summary>
        public CurrencySubscriptionTSI(IConnectionData connectionData)
            :base(connectionData)
        {
        }

        protected override TSI_RESULT MakeTSIRequest(object request)
        {
            TSI_IASSET iAsset;
            TSI6Module.QueryInterface(out iAsset);
            TSI_ASSETLIST_REQINFO param = new TSI_ASSETLIST_REQINFO
            {
                Type = TSI_ASSETLIST_REQTYPE.CURRENCY,
                Mask = (uint)TSI_ASSETLIST_CURY_MASK.ALL
            };

            // _requestId is filled here, and CloseTSIRequest later closes that same id.
            return iAsset.OpenAssetList(_connectionId, _tsiCallback, out _requestId, param, IntPtr.Zero);
        }

        protected override TSI_RESULT CloseTSIRequest()
        {
            TSI_IASSET iAsset;
            TSI6Module.QueryInterface(out iAsset);

            return iAsset.Close(_requestId);
        }

        protected override void OnTSICallbackHandler(uint requestID, TSI_MSG msg, TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {
            switch (msg)
            {
                case TSI_MSG.OPEN_ASSETLIST_STATUS:
                    // A successful open status needs no action; the load messages that follow
                    // drive the state.
                    if (status != TSI_RESULT.OK)
                    {
                        HandleRequestError(status);
                    }
                    break;
                case TSI_MSG.ASSETLIST_LOAD_START:
                    SetState(SubscriptionState.Loading);
                    break;
                case TSI_MSG.ASSETLIST_LOAD_DATA:
                    // ipData points to an asset-list value, and its Data pointer points to the
                    // currency record, so two reads are needed.
                    var alistValue = TSIMarshal.PtrToStructure<TSI_ASSETLIST_VALUE>(ipData);
                    var currency = TSIMarshal.PtrToStructure<TSI_ALIST_CURRENCY>(alistValue.Data);
                    // Native flag fields become bools by comparing them with zero, and the base
                    // relationship type goes through ConvertBaseRelationshipType.
                    var cur = new Currency(currency.ShortName, currency.Ric, currency.LongName, currency.IsPrimary != 0, currency.IsQuotedAgainst != 0, currency.BaseCurrency, ConvertBaseRelationshipType(currency.BaseRel.Type), (int)currency.BaseRel.Factor);
                    _currencyList.Add(cur);
                    break;
                case TSI_MSG.ASSETLIST_LOAD_END:
                    // The list is copied to an array, so the collection that is sent holds every
                    // currency added so far.
                    SendData(new CurrencyDataLoadEventArgs(new CurrencyCollection(_currencyList.ToArray())));
                    SetStatus(DataStatus.Live);
                    SetState(SubscriptionState.Connected);
                    break;
                case TSI_MSG.STATUS_CHANGE:
                    // The status is read as a 32-bit int at ipData and cast to TSI_REQUEST_STATUS.
                    var tsiStatus = (TSI_REQUEST_STATUS)TSIMarshal.ReadInt32(ipData);
                    HandleStatusChange(tsiStatus);
                    break;
                default:
                    _logger.DebugFormat("received unknown msg={0}", msg);
                    break;
            }
        }

        /// <summary>
        /// Any type other than FRACTION, MULTIPLE and VARIABLE falls back to Variable.
        /// </summary>
        private CurrencyBaseRelationship ConvertBaseRelationshipType(TSI_ALIST_CURY_BASETYPE tsiBaseRelationship)
        {
            CurrencyBaseRelationship baseRel;
            switch (tsiBaseRelationship)
            {
                case TSI_ALIST_CURY_BASETYPE.FRACTION:
                    baseRel = CurrencyBaseRelationship.Fraction;
                    break;
                case TSI_ALIST_CURY_BASETYPE.MULTIPLE:
                    baseRel = CurrencyBaseRelationship.Multiple;
                    break;
                case TSI_ALIST_CURY_BASETYPE.VARIABLE:
                    baseRel = CurrencyBaseRelationship.Variable;
                    break;
                default:
                    baseRel = CurrencyBaseRelationship.Variable;
                    break;
            }
            return baseRel;
        }

        protected override string SubscriptionName { get { return "Currency"; } }

        protected override ILogger Logger { get { return _logger; } }
    }
}
