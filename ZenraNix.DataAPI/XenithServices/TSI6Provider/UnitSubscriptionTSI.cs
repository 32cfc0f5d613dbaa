/*
 * Loads the full set of units through a TSI asset-list request and publishes them as one
 * collection. MakeTSIRequest opens a unit asset list with the ALL mask and stores the request id
 * that CloseTSIRequest later closes. The callback moves the subscription to Loading on load start
 * and converts and appends one unit per data message to _unitList. On load end it sends the
 * collected units in one event, then sets status Live and state Connected. Open errors go to
 * HandleRequestError and status changes to HandleStatusChange.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using System;
using System.Collections.Generic;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class UnitSubscriptionTSI : SubscriptionTSIBase<object, IUnitDataLoadEventArgs>, IUnitSubscriptionDataProvider
    {
        private static readonly Logging.ILogger _logger = Logging.LoggerFactory.Current.GetLogger(typeof(UnitSubscriptionTSI));

        /// <summary>
        /// Units build up here across ASSETLIST_LOAD_DATA messages until ASSETLIST_LOAD_END sends
        /// them.
        /// </summary>
        private List<IUnit> _unitList = new List<IUnit>();

        public UnitSubscriptionTSI(IConnectionData connectionData) :
            base(connectionData)
        {

        }

        protected override TSI_RESULT MakeTSIRequest(object request)
        {
            TSI_IASSET asset;
            // The asset interface is fetched from the module on each call rather than kept in a
            // field.
            TSI6Module.QueryInterface(out asset);
            var assetRequest = new TSI_ASSETLIST_REQINFO
            {
                Type = TSI_ASSETLIST_REQTYPE.UNIT,
                Mask = (uint)TSI_ASSETLIST_UNIT_MASK.ALL
            };

            // _requestId is filled through out here, and CloseTSIRequest uses it to close the same
            // request.
            return asset.OpenAssetList(_connectionId, _tsiCallback, out _requestId, assetRequest, IntPtr.Zero);
        }

        protected override TSI_RESULT CloseTSIRequest()
        {
            TSI_IASSET tsiInterface;
            TSI6Module.QueryInterface(out tsiInterface);
            return tsiInterface.Close(_requestId);
        }

        protected override void OnTSICallbackHandler(uint requestID, TSI_MSG msg, TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {
            switch (msg)
            {
                case TSI_MSG.OPEN_ASSETLIST_STATUS:
                    {
                        // Only a failed open is acted on; on OK the load start, data and end
                        // messages do the work.
                        if (status != TSI_RESULT.OK)
                        {
                            HandleRequestError(status);
                        }
                        break;
                    }

                case TSI_MSG.ASSETLIST_LOAD_START:
                    {
                        SetState(SubscriptionState.Loading);
                        break;
                    }

                case TSI_MSG.ASSETLIST_LOAD_DATA:
                    {
                        // Two-step unmarshal: ipData points to a TSI_ASSETLIST_VALUE, whose Data
                        // field points to the unit record itself.
                        TSI_ASSETLIST_VALUE assetList = TSIMarshal.PtrToStructure<TSI_ASSETLIST_VALUE>(ipData);
                        TSI_ALIST_UNIT unitInfo = TSIMarshal.PtrToStructure<TSI_ALIST_UNIT>(assetList.Data);
                        Unit unit = new Unit(unitInfo.UnitType, ConvertCategory(unitInfo.Category), unitInfo.LongName, unitInfo.ShortName, unitInfo.BaseType, unitInfo.BaseCf);
                        _unitList.Add(unit);

                        break;
                    }

                case TSI_MSG.ASSETLIST_LOAD_END:
                    {
                        // ToArray copies the list, so the sent collection is fixed at this point.
                        // The data goes out before the status becomes Live and the state
                        // Connected.
                        SendData(new UnitDataLoadEventArgs(new UnitCollection(_unitList.ToArray())));
                        SetStatus(DataStatus.Live);
                        SetState(SubscriptionState.Connected);
                        break;
                    }

                case TSI_MSG.STATUS_CHANGE:
                    {
                        // For a status change, ipData points to a 32-bit value that is read and
                        // cast to the request status.
                        TSI_REQUEST_STATUS newStatus = (TSI_REQUEST_STATUS)TSIMarshal.ReadInt32(ipData);
                        HandleStatusChange(newStatus);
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
        /// Maps each TSI unit category to the matching UnitCategory one to one. A value not listed
        /// falls back to default(UnitCategory).
        /// </summary>
        private UnitCategory ConvertCategory(TSI_ALIST_UNIT_CATEGORY tsiCategory)
        {
            var category = default(UnitCategory);
            switch (tsiCategory)
            {
                case TSI_ALIST_UNIT_CATEGORY.NONE:
                    {
                        category = UnitCategory.None;
                        break;
                    }
                case TSI_ALIST_UNIT_CATEGORY.VOLUME:
                    {
                        category = UnitCategory.Volume;
                        break;
                    }
                case TSI_ALIST_UNIT_CATEGORY.WEIGHT:
                    {
                        category = UnitCategory.Weight;
                        break;
                    }
                case TSI_ALIST_UNIT_CATEGORY.LENGTH:
                    {
                        category = UnitCategory.Length;
                        break;
                    }
                case TSI_ALIST_UNIT_CATEGORY.ENERGY:
                    {
                        category = UnitCategory.Energy;
                        break;
                    }
                case TSI_ALIST_UNIT_CATEGORY.CUBIC_M_DAY:
                    {
                        category = UnitCategory.CubicMeterPerDay;
                        break;
                    }
                case TSI_ALIST_UNIT_CATEGORY.INDEX:
                    {
                        category = UnitCategory.Index;
                        break;
                    }

                case TSI_ALIST_UNIT_CATEGORY.TIME:
                    {
                        category = UnitCategory.Time;
                        break;
                    }

                case TSI_ALIST_UNIT_CATEGORY.PERCENT:
                    {
                        category = UnitCategory.Percent;
                        break;
                    }

                case TSI_ALIST_UNIT_CATEGORY.UNIT:
                    {
                        category = UnitCategory.Unit;
                        break;
                    }
            }
            return category;
        }

        protected override string SubscriptionName
        {
            get { return "Units"; }
        }

        protected override Logging.ILogger Logger
        {
            get { return _logger; }
        }
    }
}
