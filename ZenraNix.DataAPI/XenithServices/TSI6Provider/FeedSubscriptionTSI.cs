/*
 * Fetches the list of feeds over a connection and reports it to a subscription callback.
 * MakeTSIRequest asks for all feeds and passes the base class's callback delegate, and the base
 * class routes each reply to OnTSICallbackHandler. The GET_FEEDS reply fills _feedList and sends a
 * snapshot, then marks the data Live and the subscription Connected. Each later FEED_ADD appends
 * one feed and sends the whole list again.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class FeedSubscriptionTSI : SubscriptionTSIBase<object, IFeedDataLoadEventArgs>, IFeedSubscriptionDataProvider
    {
        /// <summary>
        /// Holds every feed reported so far. Each SendData passes a new array made by ToArray, so
        /// feeds added later do not appear in a collection that was already sent.
        /// </summary>
        private List<IFeed> _feedList = new List<IFeed>();
        public FeedSubscriptionTSI(Common.IConnectionData connectionData) : base(connectionData)
        {
        }

        /// <summary>
        /// Composes TSI Request and call Request API
        /// </summary>
        protected override TSI6.TSI_RESULT MakeTSIRequest(object request)
        {
            TSI6.TSI_ILITE iLite;
            TSI6.TSI6Module.QueryInterface(out iLite);

            // _requestId is filled through the out parameter. Close in the base class uses it, and
            // skips the TSI close while it is still 0.
            return iLite.GetFeeds(_connectionId, _tsiCallback, out _requestId, 0);
        }

        /// <summary>
        /// Calls Close API 
        /// </summary>      
        protected override TSI6.TSI_RESULT CloseTSIRequest()
        {
            TSI6.TSI_ILITE iLite;
            TSI6.TSI6Module.QueryInterface(out iLite);

            return iLite.Close(_requestId);
        }

        /// <summary>
        /// Handles callback from TSI
        /// </summary>
        protected override void OnTSICallbackHandler(UInt32 requestID, TSI6.TSI_MSG msg, TSI6.TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {
            switch (msg)
            {
                case TSI6.TSI_MSG.GET_FEEDS:
                    // HandleRequestError always throws, so on failure the rest of this case is
                    // skipped. The base OnTSICallback catches the exception and turns it into an
                    // error state.
                    if (status != TSI6.TSI_RESULT.OK)
                    {
                        HandleRequestError(status);
                    }

                    TSI6.TSI_FEEDITEM_ARRAY feedArray = new TSI6.TSI_FEEDITEM_ARRAY(ipData);
                    // A reply with 3 items adds 3 feeds and then makes one SendData call carrying
                    // all 3.
                    for (int i = 0; i < feedArray.Items.Length; ++i)
                    {
                        AddFeed(feedArray.Items[i]);
                    }
                    SendData(new FeedDataLoadEventArgs(new FeedCollection(_feedList.ToArray())));

                    SetStatus(DataStatus.Live);
                    SetState(SubscriptionState.Connected);
                    break;
                case TSI6.TSI_MSG.FEED_ADD:
                    // Here ipData points to a single item, not the array that GET_FEEDS delivers.
                    AddFeed(TSI6.TSIMarshal.PtrToStructure<TSI6.TSI_FEEDITEM>(ipData));
                    SendData(new FeedDataLoadEventArgs(new FeedCollection(_feedList.ToArray())));
                    break;
                case TSI6.TSI_MSG.STATUS_CHANGE:
                    TSI6.TSI_REQUEST_STATUS newStatus = (TSI6.TSI_REQUEST_STATUS)TSI6.TSIMarshal.ReadInt32(ipData);
                    HandleStatusChange(newStatus);
                    break;
                // These messages are received but change nothing. Removed or updated feeds stay in
                // _feedList as they were first reported.
                case TSI6.TSI_MSG.FEED_REMOVE:
                case TSI6.TSI_MSG.FEED_UPDATE:
                case TSI6.TSI_MSG.FEED_COMMS_UP:
                case TSI6.TSI_MSG.FEED_COMMS_DOWN:
                    break;
                default:
                    _logger.DebugFormat("received unknown msg={0}", msg);
                    break;
            }
        }

        private void AddFeed(TSI6.TSI_FEEDITEM tsiFeedItem)
        {
            // The flag is true for any nonzero State, so 2 gives true and 0 gives false.
            _feedList.Add(new Feed(tsiFeedItem.Name, tsiFeedItem.State != 0));
        }

        protected override string SubscriptionName
        {
            get { return "Feeds"; }
        }

        protected override ILogger Logger
        {
            get { return _logger; }
        }

        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(FeedSubscriptionTSI));
    }
}
