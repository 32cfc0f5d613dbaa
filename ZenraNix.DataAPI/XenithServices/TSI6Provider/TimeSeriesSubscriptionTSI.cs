/*
 * Runs a time series request against the native TSI6 library and turns its callback messages into
 * subscription states and data events. MakeTSIRequest translates the API request into a native
 * request info structure and starts it on the connection held by the base class. That structure
 * covers snapshot or streaming mode, point limits, start and end times, time zones, interval,
 * feed, view and symbol. The native call stores a request id, which CloseTSIRequest later uses.
 * Native messages then arrive in OnTSICallbackHandler: load start sets Loading, the table reader
 * turns each load message into chunks, and load end flushes the partly filled chunk and sets
 * Connected. Later update and new-point messages are delivered as update collections.
 */
using System;
using Common = ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using ZenraNix.DataAPI.Logging;
using System.Collections.Generic;
using ZenraNix.DataAPI.DataProvider;


namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    /// <summary>
    /// Subscription for time series data
    /// </summary>
    internal class TimeSeriesSubscriptionTSI : SubscriptionTSIBase<ITimeSeriesRequest, ITimeSeriesDataLoadEventArgs>, 
        ITimeSeriesSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(TimeSeriesSubscriptionTSI));

        /// <summary>
        /// Holds the partly filled chunk carried between load messages. The table reader extends or
        /// replaces it through the ref argument, and HandleLoadEnd sends whatever remains and
        /// resets it to null.
        /// </summary>
        private ITimeSeriesChunk _currentChunk;
        private readonly ITSITableReader _tableReader;
        private NAValues _naValues = new NAValues();


        public TimeSeriesSubscriptionTSI(Common.IConnectionData connectionData, ITSITableReader tableReader)
            :base(connectionData)
        {
            _tableReader = tableReader;
        }

        protected override TSI_RESULT MakeTSIRequest(ITimeSeriesRequest request)
        {
            TSI_ILITE tsi;
            TSI6Module.QueryInterface(out tsi);

            TSI_REQINFO ri = new TSI_REQINFO();

            //TSI_REQINFO.Filter
            TSI_ITASFILTER iFilter;
            TSI6Module.QueryInterface(out iFilter);

            // The filter is created for this call only and is deleted after GetData returns.
            IntPtr filter = new IntPtr();
            iFilter.CreateFilter(out filter);
            iFilter.SetOutOfSession(filter, 0);
            ri.Filter = filter;

            ///TSI_REQINFO.Flags
            ri.Flags = TSI_REQFLAGS.LOAD;
            // LOAD is always requested, and UPDATES is added only for non-snapshot requests. A
            // snapshot therefore receives the initial load and no later updates.
            if (!request.IsSnapshot)
                ri.Flags |= TSI_REQFLAGS.UPDATES;

            IRequestRange requestRange = request.RequestRange;
            // Both the User and Maximum modes set MAXIMUM, but only User also sets USE_POINTS and
            // supplies a count. For example, User with MaxPoints 500 sets MAXIMUM and USE_POINTS
            // with Points 500.
            if (requestRange.MaxPointsMode == MaxPointsType.User 
                || requestRange.MaxPointsMode == MaxPointsType.Maximum)
            {
                ri.Flags |= TSI_REQFLAGS.MAXIMUM;
            }

            if (requestRange.MaxPointsMode == MaxPointsType.User)
            {
                ri.Flags |= TSI_REQFLAGS.USE_POINTS;
                ri.Points = (UInt32)requestRange.MaxPoints;
            }

            // Start and end are optional, and each is sent only together with its USE_ flag. A
            // null bound leaves that end of the range unset in the request.
            if (requestRange.StartTime != null)
            {
                ri.Flags |= TSI_REQFLAGS.USE_START;
                ConvertRequestTime(ref ri.Start, requestRange.StartTime);
            }

            if (requestRange.EndTime != null)
            {
                ri.Flags |= TSI_REQFLAGS.USE_END;
                ConvertRequestTime(ref ri.End, requestRange.EndTime);
            }

            ConvertTimeZone(ref ri.Timezone, request.TimeZone);

            ri.Interval = TSIConvert.ToTSI6Interval(request.Interval);

            // TSI_REQINFO.RicFeed
            ri.View = request.View;
            ri.RicFeed = new TSI_RICFEED
            {
                Feed = request.Feed,
                Name = request.Symbol
            };

            _logger.InfoFormat("Calling GetData. Symbol={0}", ri.RicFeed.Name);

            // GetData receives the callback supplied by the base class and writes the new request
            // id into _requestId, which CloseTSIRequest later passes to Close.
            TSI_RESULT result = tsi.GetData(_connectionId, _tsiCallback, out _requestId, ref ri, 0);

            // The filter and the request info are released right after GetData returns, whatever
            // result it gave.
            iFilter.DeleteFilter(ref filter);
            ri.Dispose();

            return result;
        }

        /// <summary>
        /// Copies the requested time into the native structure. TMTODAY is set when the date part
        /// is not valid, and TMOPEN is set when the time part is not valid, so a value with a time
        /// but no valid date gets TMTODAY. The flags are OR-ed into whatever the structure already
        /// holds.
        /// </summary>
        private static void ConvertRequestTime(ref TSI_REQTIME tsiTime, IRequestDateTime requestTime)
        {
            tsiTime.DateTime = requestTime.Value;
            if (!requestTime.IsDateValid)
                tsiTime.Flags |= TSI_REQTIME_FLAG.TMTODAY;

            if (!requestTime.IsTimeValid)
                tsiTime.Flags |= TSI_REQTIME_FLAG.TMOPEN;

            ConvertTimeZone(ref tsiTime.Timezone, requestTime.TimeZone);
        }

        /// <summary>
        /// UTC, Local and Custom map to native flags, and only Custom also passes its zone code.
        /// Any other type returns without touching the structure.
        /// </summary>
        private static void ConvertTimeZone(ref TSI_TIMEZONE tsiTimeZone, ITimeZone requestTimeZone)
        {
            switch (requestTimeZone.Type)
            {
                case TimeZoneType.UTC:
                    tsiTimeZone.Flag = TSI_TIMEZONE_FLAG.TZGMT;
                    return;

                case TimeZoneType.Local:
                    tsiTimeZone.Flag = TSI_TIMEZONE_FLAG.TZLOCAL;
                    return;

                case TimeZoneType.Custom:
                    tsiTimeZone.Flag = TSI_TIMEZONE_FLAG.TZUSER;
                    tsiTimeZone.TimeZone = requestTimeZone.Code;
                    return;

                default:
                    return;
            }
        }

        protected override TSI_RESULT CloseTSIRequest()
        {
            TSI_ILITE tsiIntf;
            TSI6Module.QueryInterface(out tsiIntf);

            return tsiIntf.Close(_requestId);
        }

        private void SendData(ITimeSeriesUpdateCollection timeSeriesUpdate)
        {
            SendData(new TimeSeriesDataLoadEventArgs(timeSeriesUpdate));
        }

        private void SendData(ITimeSeriesChunk currentChunk)
        {
            SendData(new TimeSeriesDataLoadEventArgs(currentChunk));
        }

        /// <summary>
        /// Dispatches the native messages for this request. The requestID and tag arguments are not
        /// examined here.
        /// </summary>
        protected override void OnTSICallbackHandler(UInt32 requestID, TSI_MSG msg, TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {
            switch (msg)
            {
                case TSI_MSG.GET_DATA:
                    // A failed GetData outcome goes to the base class's error handling. Success
                    // needs no action here, because loading is signalled by later messages.
                    if (status != TSI_RESULT.OK)
                    {
                        HandleRequestError(status);
                    }
                    break;

                case TSI_MSG.DATA_TSTYPE:
                    int dataType = TSIMarshal.PtrToStructure<int>(ipData);
                    break;

                case TSI_MSG.DATA_LOAD_START:
                    SetState(SubscriptionState.Loading);
                    break;

                case TSI_MSG.DATA_LOAD:
                    HandleDataLoad(ipData);
                    break;

                // Leftover data is sent before the state becomes Connected, so listeners that
                // react to Connected, such as the sorting wrapper, already hold every loaded
                // record.
                case TSI_MSG.DATA_LOAD_END:
                    HandleLoadEnd();
                    SetState(SubscriptionState.Connected);
                    break;

                case TSI_MSG.DATA_UPDATE_LAST:
                    HandleUpdate(ipData, TimeSeriesUpdateType.Update);
                    break;

                case TSI_MSG.DATA_NEW_POINT:
                    HandleUpdate(ipData, TimeSeriesUpdateType.Append);
                    break;

                case TSI_MSG.STATUS_CHANGE:
                    // The status payload is read as a 32-bit integer and cast to the native
                    // request status before the base class handles it.
                    TSI_REQUEST_STATUS tsiStatus = (TSI_REQUEST_STATUS)TSIMarshal.ReadInt32(ipData);
                    HandleStatusChange(tsiStatus);
                    break;

                default:
                    _logger.DebugFormat("received unknown msg={0}", msg);
                    break;
            }
        }

        /// <summary>
        /// Null data pointers are ignored. Otherwise the table reader converts the native table
        /// into completed chunks, which are sent in order, while any unfinished chunk stays in
        /// _currentChunk for the next message.
        /// </summary>
        private void HandleDataLoad(IntPtr ipData)
        {
            if (ipData != IntPtr.Zero)
            {
                TSI_ITABLE tsiData;
                TSI6Module.QueryInterface(out tsiData);

                List<ITimeSeriesChunk> chunks = new List<ITimeSeriesChunk>();
                _tableReader.HandleDataLoad(ipData, tsiData, Request.Facts, ref _currentChunk, ref chunks);

                for (int i = 0; i < chunks.Count; ++i)
                {
                    SendData(chunks[i]);
                }
            }
        }

        private void HandleLoadEnd()
        {
            //Send the left over data
            if (_currentChunk != null && _currentChunk.Count > 0)
            {
                SendData(_currentChunk);
            }

            _currentChunk = null;
        }

        /// <summary>
        /// UPDATE_LAST messages arrive here as Update and NEW_POINT messages as Append. Each
        /// message becomes one update collection built against the request's facts, and a null data
        /// pointer is ignored.
        /// </summary>
        private void HandleUpdate(IntPtr ipData, TimeSeriesUpdateType updateType)
        {
            if (ipData != IntPtr.Zero)
            {
                TSI_ITABLE tsiData;
                TSI6Module.QueryInterface(out tsiData);

                ITimeSeriesUpdateCollection collection = _tableReader.GetUpdates(ipData, tsiData, updateType, Request.Facts);
                SendData(collection);
            }
        }

        protected override string SubscriptionName
        {
            get { return "TimeSeries"; }
        }

        protected override ILogger Logger
        {
            get { return _logger; }
        }
    }
}
