/*
 * Fetches the view list for one symbol on one feed and publishes it as an Instrument holding those
 * views. MakeTSIRequest calls GetViewList; the GET_VIEWLIST callback either reports an error or
 * builds the views. For each view, intervals that fail conversion are dropped, facts are converted
 * with their display units, and views flagged RAW are skipped. Each view gets a display unit taken
 * from a Daily×1 interval, then a Minute×1 one, then the first interval whose close or value fact
 * has a known unit. The remaining private methods map TSI enums one to one onto the API's enums.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class ViewListSubscriptionTSI : SubscriptionTSIBase<IInstrumentRequest, IInstrumentDataLoadEventArgs>, IInstrumentSubscriptionDataProvider
    {
        private static readonly Logging.ILogger _logger = Logging.LoggerFactory.Current.GetLogger(typeof(ViewListSubscriptionTSI));

        public ViewListSubscriptionTSI(IConnectionData connectionData) :
            base(connectionData)
        {

        }

        /// <summary>
        /// Only the request's Feed and Symbol are sent.
        /// </summary>
        protected override TSI_RESULT MakeTSIRequest(IInstrumentRequest request)
        {
            TSI_ILITE tsi;
            TSI6Module.QueryInterface(out tsi);

            TSI_RICFEED tsiRequest = new TSI_RICFEED
            {
                Feed = request.Feed,
                Name = request.Symbol,
            };
            _logger.InfoFormat("Calling GetViewList. Symbol={0}", tsiRequest.Name);
            // GetViewList stores the request id in _requestId through out, and CloseTSIRequest
            // closes it later.
            return tsi.GetViewList(_connectionId, _tsiCallback, out _requestId, ref tsiRequest, 0);
        }

        protected override TSI_RESULT CloseTSIRequest()
        {
            TSI_ILITE tsiInterface;
            TSI6Module.QueryInterface(out tsiInterface);
            return tsiInterface.Close(_requestId);
        }

        protected override void OnTSICallbackHandler(uint requestID, TSI_MSG msg, TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {
            switch (msg)
            {
                case TSI_MSG.STATUS_CHANGE:
                    {
                        TSI_REQUEST_STATUS newStatus = (TSI_REQUEST_STATUS)TSIMarshal.ReadInt32(ipData);
                        HandleStatusChange(newStatus);
                        break;
                    }

                case TSI_MSG.GET_VIEWLIST:
                    {
                        // A non-OK result goes to error handling; otherwise ipData holds the view
                        // list.
                        if (status != TSI_RESULT.OK)
                        {
                            HandleRequestError(status);
                        }
                        else
                        {
                            HandleViewList(ipData);
                        }
                        break;
                    }

                default:
                    {
                        _logger.DebugFormat("received unknown msg={0}", msg);
                        break;
                    }
            }
        }

        /// <summary>
        /// The whole list arrives in one callback, so the state goes Loading, then the data is
        /// sent, then status Live and state Connected, all within this call.
        /// </summary>
        private void HandleViewList(IntPtr ipData)
        {
            Instrument instrument = new Instrument();
            SetState(SubscriptionState.Loading);

            // TSI_VIEWLIST is built from the native pointer given to the callback.
            TSI_VIEWLIST tsiViewList = new TSI_VIEWLIST(ipData);
            IViewCollection viewCollection = ProcessViewList(tsiViewList);
            ((IInstrumentWriter)instrument).SetViews(viewCollection);
            SendData(new InstrumentDataLoadEventArgs(instrument));
            SetStatus(DataStatus.Live);
            SetState(SubscriptionState.Connected);
        }

        /// <summary>
        /// Builds one View per view record, skipping views whose flags include RAW, and keeps the
        /// others in their source order.
        /// </summary>
        private IViewCollection ProcessViewList(TSI_VIEWLIST tsiViewList)
        {
            TSI_VIEWINFO[] tsiViews = tsiViewList.Items;
            List<View> views = new List<View>();
            IIntervalInfoCollection intervals;
            for (int index = 0; index < tsiViews.Length; index++)
            {
                TSI_VIEWINFO tsiViewInfo = tsiViews[index];
                // Each view's intervals come from a native pointer plus a count.
                TSI_INTERVALINFO_LIST tsiIntervalInfoList = new TSI_INTERVALINFO_LIST(tsiViewInfo.IntervalList,
                    tsiViewInfo.IntervalCount);
                intervals = ProcessIntervals(tsiIntervalInfoList);

                // The display unit for the view is derived from its already converted intervals.
                IDisplayUnit displayUnits = GetViewDisplayUnits(intervals);

                //Skip over views containing only raw data
                if ((tsiViewInfo.Flags & TSI_VIEWFLAGS.RAW) == 0)
                {
                    // The DEFAULT, DEFAULTPRICE and DEFAULTYIELD flag bits each become a boolean.
                    View view = new View(tsiViewInfo.Name,
                                         tsiViewInfo.LongDesc, tsiViewInfo.ShortDesc,
                                         ((tsiViewInfo.Flags & TSI_VIEWFLAGS.DEFAULT) != 0),
                                         ((tsiViewInfo.Flags & TSI_VIEWFLAGS.DEFAULTPRICE) != 0),
                                         ((tsiViewInfo.Flags & TSI_VIEWFLAGS.DEFAULTYIELD) != 0),
                                         displayUnits,
                                         intervals);

                    views.Add(view);
                }
            }
            IView[] viewArray = views.ToArray();
            return new ViewCollection(viewArray);
        }

        /// <summary>
        /// Picks a display unit in three stages. A close or value fact in the Daily×1 interval, or
        /// failing that the Minute×1 one, returns its unscaled unit even when that unit's type is
        /// Unknown. Only when both are absent does the loop run. It returns the first interval's
        /// fact whose unit type is not Unknown. If none qualifies, it returns Unknown with value
        /// 0.0. Example: with only a Weekly×1 interval whose Close unit is Decimal, both lookups
        /// give null, and the loop returns that Decimal unit.
        /// </summary>
        private IDisplayUnit GetViewDisplayUnits(IIntervalInfoCollection intervals)
        {
            IFactInfo dailyCloseInfo = GetValueFact(intervals, IntervalType.Daily, 1);

            if (dailyCloseInfo == null)
                dailyCloseInfo = GetValueFact(intervals, IntervalType.Minute, 1);

            if (dailyCloseInfo != null)
                return dailyCloseInfo.UnscaledDisplayUnit;
            else
            {
                foreach (IIntervalInfo info in intervals)
                {
                    dailyCloseInfo = SelectValueFact(info.Facts);
                    if (dailyCloseInfo != null)
                    {
                        if (dailyCloseInfo.UnscaledDisplayUnit.Type != DisplayUnitType.Unknown)
                            return dailyCloseInfo.UnscaledDisplayUnit;
                    }
                }
            }

            return new DisplayUnit(DisplayUnitType.Unknown, 0.0);
        }

        /// <summary>
        /// CLOSE is preferred, and VALUE is used only when no fact named CLOSE exists; null is
        /// returned when neither is present.
        /// </summary>
        private IFactInfo SelectValueFact(IFactInfoCollection factInfoCollection)
        {
            IFactInfo valueFactInfo = SelectFact(factInfoCollection, TSI_FACT.CLOSE);
            if (valueFactInfo == null)
                valueFactInfo = SelectFact(factInfoCollection, TSI_FACT.VALUE);
            return valueFactInfo;
        }

        /// <summary>
        /// Returns null when no interval matches the type and multiplier, or when the matching one
        /// has neither a close nor a value fact.
        /// </summary>
        private IFactInfo GetValueFact(IIntervalInfoCollection intervals, IntervalType intervalType, ushort multiplier)
        {
            IFactInfo valueFactInfo = null;
            IIntervalInfo interval = SelectInterval(intervals, intervalType, multiplier);
            if (interval != null)
                valueFactInfo = SelectValueFact(interval.Facts);
            return valueFactInfo;
        }

        private IFactInfo SelectFact(IFactInfoCollection factInfoCollection, string factName)
        {
            // Matches the fact name exactly against the given name and takes the first match, or
            // null.
            return factInfoCollection.Where(factInfo => factInfo.Name == factName).FirstOrDefault();
        }

        private IIntervalInfo SelectInterval(IIntervalInfoCollection intervals, IntervalType intervalType, ushort multiplier)
        {
            // Both the interval type and the multiplier must match; the first matching interval
            // wins, else null.
            return intervals.Where(intervalInfo => intervalInfo.Interval.IntervalType == intervalType && intervalInfo.Interval.Multiplier == multiplier).FirstOrDefault();
        }

        /// <summary>
        /// Converts each TSI interval with its facts; the result can hold fewer intervals than the
        /// input.
        /// </summary>
        private IIntervalInfoCollection ProcessIntervals(TSI_INTERVALINFO_LIST tsiIntervalInfoList)
        {
            var intervalInfoList = new List<IntervalInfo>();

            for (int index = 0; index < tsiIntervalInfoList.Items.Length; index++)
            {
                TSI_INTERVALINFO tsiIntervalInfo = tsiIntervalInfoList.Items[index];
                TSI_FACTINFO_LIST tsiFactInfoList =
                    new TSI_FACTINFO_LIST(tsiIntervalInfo.FactList, tsiIntervalInfo.FactCount);

                // A NotSupportedException from converting the interval or its facts drops that
                // interval and processing moves on to the next.
                try
                {
                    IInterval interval = TSIConvert.ToDataAPIInterval(tsiIntervalInfo.Interval);
                    IFactInfoCollection facts = ProcessFacts(tsiFactInfoList);

                    var intervalInfo = new IntervalInfo(interval, tsiIntervalInfo.AllMultiples, facts);
                    intervalInfoList.Add(intervalInfo);
                }
                catch (NotSupportedException)
                {
                }
            }

            IIntervalInfo[] intervalInfoArray = intervalInfoList.ToArray();
            return new IntervalInfoCollection(intervalInfoArray);
        }

        private IFactInfoCollection ProcessFacts(TSI_FACTINFO_LIST tsiFactList)
        {
            // The array has one slot per TSI fact, so the converted facts keep the source order
            // and count.
            FactInfo[] facts = new FactInfo[tsiFactList.Items.Length];

            for (int index = 0; index < tsiFactList.Items.Length; index++)
            {
                TSI_FACTINFO tsiFactInfo = tsiFactList.Items[index];
                // Each fact's ExtendedInfo pointer is unmarshalled to get its scaled and unscaled
                // display units.
                TSI_FACTINFO_EX tsiFactInfoEx = TSIMarshal.PtrToStructure<TSI_FACTINFO_EX>(tsiFactInfo.ExtendedInfo);

                FactInfo fact = new FactInfo(tsiFactInfo.Name,
                                             tsiFactInfo.Description,
                                             tsiFactInfo.ScalingFactor,
                                             tsiFactInfo.DataRange.StartTime.DateTime,
                                             tsiFactInfo.DataRange.EndTime.DateTime,
                                             ConvertDataType(tsiFactInfo.Type),
                                             ConvertValueType(tsiFactInfo.ValueType),
                                             ConvertDisplayUnit(tsiFactInfoEx.ScaledDisplayUnits),
                                             ConvertDisplayUnit(tsiFactInfoEx.UnscaledDisplayUnits));

                facts[index] = fact;
            }

            return new FactInfoCollection(facts);
        }

        private IDisplayUnit ConvertDisplayUnit(TSI_DISPLAYUNITS tsiDisplayUnit)
        {
            return new DisplayUnit(ConvertDisplayUnitType(tsiDisplayUnit.Format), tsiDisplayUnit.Value);
        }

        /// <summary>
        /// A format not listed here falls back to default(DisplayUnitType).
        /// </summary>
        private DisplayUnitType ConvertDisplayUnitType(TSI_DISPLAYUNIT_FORMAT tsiDisplayUnitFormat)
        {
            DisplayUnitType whichType = default(DisplayUnitType);
            switch (tsiDisplayUnitFormat)
            {
                case TSI_DISPLAYUNIT_FORMAT.UNKNOWN:
                    {
                        whichType = DisplayUnitType.Unknown;
                        break;
                    }

                case TSI_DISPLAYUNIT_FORMAT.FRACTION:
                    {
                        whichType = DisplayUnitType.Fraction;
                        break;
                    }

                case TSI_DISPLAYUNIT_FORMAT.DECIMAL:
                    {
                        whichType = DisplayUnitType.Decimal;
                        break;
                    }
            }
            return whichType;
        }

        /// <summary>
        /// Maps each TSI value type to the API ValueType of the same meaning; a value not listed
        /// yields default(ValueType).
        /// </summary>
        private ValueType ConvertValueType(TSI_VALUETYPE tsiValueType)
        {
            ValueType valueType = default(ValueType);
            switch (tsiValueType)
            {
                case TSI_VALUETYPE.UNKNOWN:
                    {
                        valueType = ValueType.Unknown;
                        break;
                    }

                case TSI_VALUETYPE.DISCOUNT:
                    {
                        valueType = ValueType.Discount;
                        break;
                    }

                case TSI_VALUETYPE.OPENINTEREST:
                    {
                        valueType = ValueType.OpenInterest;
                        break;
                    }

                case TSI_VALUETYPE.PRICE:
                    {
                        valueType = ValueType.Price;
                        break;
                    }

                case TSI_VALUETYPE.RATE:
                    {
                        valueType = ValueType.Rate;
                        break;
                    }

                case TSI_VALUETYPE.TURNOVER:
                    {
                        valueType = ValueType.Turnover;
                        break;
                    }

                case TSI_VALUETYPE.VOLUME:
                    {
                        valueType = ValueType.Volume;
                        break;
                    }

                case TSI_VALUETYPE.YIELD:
                    {
                        valueType = ValueType.Yield;
                        break;
                    }
            }
            return valueType;
        }

        /// <summary>
        /// REAL maps to Double and the other listed types map by name; a value not listed yields
        /// default(DataType).
        /// </summary>
        private DataType ConvertDataType(TSI_TYPE tsiType)
        {
            DataType dataType = default(DataType);
            switch (tsiType)
            {
                case TSI_TYPE.UNKNOWN:
                    {
                        dataType = DataType.Unknown;
                        break;
                    }

                case TSI_TYPE.DATETIME:
                    {
                        dataType = DataType.DateTime;
                        break;
                    }

                case TSI_TYPE.REAL:
                    {
                        dataType = DataType.Double;
                        break;
                    }

                case TSI_TYPE.STRING:
                    {
                        dataType = DataType.String;
                        break;
                    }

                case TSI_TYPE.INTEGER:
                    {
                        dataType = DataType.Integer;
                        break;
                    }
            }
            return dataType;
        }

        protected override string SubscriptionName
        {
            get { return "ViewList"; }
        }

        protected override ILogger Logger
        {
            get { return _logger; }
        }
    }
}
