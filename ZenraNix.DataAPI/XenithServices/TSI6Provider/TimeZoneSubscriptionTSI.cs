/*
 * Requests the full list of time zones from the native TSI6 asset list service and delivers it as
 * a single collection. Each load-data message adds one zone to a list. Only at load end is the
 * whole list sent, after which the data is marked Live and the subscription Connected. The request
 * argument is ignored, and the base class supplies the connection, the callback and the storage
 * for the request id.
 */
using System;
using System.Collections.Generic;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using ZenraNix.DataAPI.DataProvider;
using Common = ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    /// <summary>
    /// TimeZone TSI subscription
    /// </summary>
    internal class TimeZoneSubscriptionTSI : SubscriptionTSIBase<object, ITimeZoneDataLoadEventArgs>, ITimeZoneSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(TimeZoneSubscriptionTSI));

        /// <summary>
        /// Accumulates zones across load-data messages. It is not cleared after sending, so the
        /// collection sent at load end contains every zone added on this instance.
        /// </summary>
        private List<ITimeZoneInfo> _timeZoneList = new List<ITimeZoneInfo>();

        public TimeZoneSubscriptionTSI(Common.IConnectionData connectionData)
            : base(connectionData)
        {
        }

        protected override TSI_RESULT MakeTSIRequest(object request)
        {
            TSI_IASSET tsiAsset;
            TSI6Module.QueryInterface(out tsiAsset);

            TSI_ASSETLIST_REQINFO requestInfo = new TSI_ASSETLIST_REQINFO();
            requestInfo.Type = TSI_ASSETLIST_REQTYPE.TIMEZONE;
            requestInfo.Mask = (uint)TSI_ASSETLIST_TIMEZONE_MASK.ALL;

            // The callback and the request id go through the base class's shared fields, so
            // CloseTSIRequest can later close this asset list by id.
            return tsiAsset.OpenAssetList(_connectionId, _tsiCallback, out _requestId, requestInfo, IntPtr.Zero);
        }

        protected override TSI_RESULT CloseTSIRequest()
        {
            TSI_IASSET tsiAsset;
            TSI6Module.QueryInterface(out tsiAsset);
            return tsiAsset.Close(_requestId);
        }

        protected override void OnTSICallbackHandler(UInt32 requestID, TSI_MSG msg, TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {
            switch (msg)
            {
                case TSI_MSG.OPEN_ASSETLIST_STATUS:
                    if (status != TSI_RESULT.OK)
                    {
                        HandleRequestError(status);
                    }
                    break;

                case TSI_MSG.ASSETLIST_LOAD_START:
                    SetState(SubscriptionState.Loading);
                    break;

                case TSI_MSG.ASSETLIST_LOAD_DATA:
                    {
                        // The message payload is an asset-list value whose Data pointer leads to
                        // the time zone record, so two reads are needed to reach the record.
                        TSI_ASSETLIST_VALUE timeZoneData = TSIMarshal.PtrToStructure<TSI_ASSETLIST_VALUE>(ipData);
                        TSI_ALIST_TIMEZONE tsizone = TSIMarshal.PtrToStructure<TSI_ALIST_TIMEZONE>(timeZoneData.Data);

                        // Summer time start and end are taken from the record only when
                        // HasSummerTime is non-zero. Otherwise the NA date-time is used, so a zone
                        // without summer time never carries the record's summer dates.
                        TimeZoneInfo info = new TimeZoneInfo(tsizone.ShortName, tsizone.LongName, (int)tsizone.GmtOffset, 
                            tsizone.HasSummerTime != 0, (int)tsizone.SummerOffset, 
                            tsizone.HasSummerTime != 0 ? tsizone.SummerStart.DateTime : NAValues.Instance.DateTime,
                            tsizone.HasSummerTime != 0 ? tsizone.SummerEnd.DateTime : NAValues.Instance.DateTime);

                        _timeZoneList.Add(info);
                    }
                    break;

                case TSI_MSG.ASSETLIST_LOAD_END: 
                    // ToArray copies the list into an array, so the collection sent does not
                    // change if more entries are added to the list later.
                    SendData(new TimeZoneDataLoadEventArgs(new TimeZoneCollection(_timeZoneList.ToArray())));
                    SetStatus(DataStatus.Live);
                    SetState(SubscriptionState.Connected);
                    break;
                    
                case TSI_MSG.STATUS_CHANGE:
                    TSI_REQUEST_STATUS tsiStatus = (TSI_REQUEST_STATUS)TSIMarshal.ReadInt32(ipData);
                    HandleStatusChange(tsiStatus);
                    break;

                default:
                    _logger.DebugFormat("received unknown msg={0}", msg);
                    break;
            }
        }

        protected override string SubscriptionName
        {
            get { return "TimeZone"; }
        }

        protected override ILogger Logger
        {
            get { return _logger; }
        }
    }
}
