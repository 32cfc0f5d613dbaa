/*
 * Wraps another time series subscription and registers itself as that subscription's callback, so
 * every event passes through here before it reaches the caller's callback. Data chunks from the
 * initial load are held back in a list. When the inner subscription reports Connected, the
 * buffered chunks are forwarded in ascending date order, rebuilt record by record if they arrived
 * newest first, before the state change itself is passed on. Other load event types, state changes
 * and status changes are forwarded immediately. SetCallback must be called before data arrives,
 * because events received while no callback is set are not buffered.
 */
using System;
using System.Collections.Generic;
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class TimeSeriesSubscriptionSort : ITimeSeriesSubscriptionDataProvider, ISubscriptionCallback<ITimeSeriesDataLoadEventArgs>
    {
        ITimeSeriesSubscriptionDataProvider _innerSubscription;
        ISubscriptionCallback<ITimeSeriesDataLoadEventArgs> _callback = null;
        /// <summary>
        /// Holds the chunks received during loading, in arrival order. The list is cleared after
        /// each flush in SendSortedData.
        /// </summary>
        List<ITimeSeriesChunk> _chunkList = new List<ITimeSeriesChunk>();

        public TimeSeriesSubscriptionSort(ITimeSeriesSubscriptionDataProvider innerSubscription)
        {
            _innerSubscription = innerSubscription;
            // Registering in the constructor means the inner subscription reports to this wrapper,
            // never directly to the caller's callback.
            _innerSubscription.SetCallback(this);
        }

        public void Subscribe(ITimeSeriesRequest request)
        {
            _innerSubscription.Subscribe(request);
        }

        public void Close()
        {
            _innerSubscription.Close();
        }

        // Summary:
        //     Sets a subscription callback.
        public void SetCallback(ISubscriptionCallback<ITimeSeriesDataLoadEventArgs> callback)
        {
            _callback = callback;
        }

        public SubscriptionState State
        {
            get { return _innerSubscription.State; }
        }

        // Summary:
        //     Gets the current request
        public ITimeSeriesRequest Request
        {
            get { return _innerSubscription.Request; }
        }


        void ISubscriptionCallback<ITimeSeriesDataLoadEventArgs>.OnDataLoad(ITimeSeriesDataLoadEventArgs e)
        {
            if (_callback != null)
            {
                // Only DataLoad events are buffered. Other event types are passed straight
                // through, so they can reach the caller before the buffered load data.
                if (e.EventType == TimeSeriesDataLoadEventType.DataLoad)
                {
                    _chunkList.Add(e.Data);
                }
                else
                {
                    _callback.OnDataLoad(e);
                }
            }
        }

        void ISubscriptionCallback<ITimeSeriesDataLoadEventArgs>.OnSubscriptionStateChanged(SubscriptionStateChangedEventArgs e)
        {
            // Flushing before the state change is forwarded means the caller receives all loaded
            // data before it sees Connected.
            if (e.State == SubscriptionState.Connected)
            {
                SendSortedData();
            }

            if (_callback != null)
            {
                _callback.OnSubscriptionStateChanged(e);
            }
        }

        void ISubscriptionCallback<ITimeSeriesDataLoadEventArgs>.OnDataStatusChanged(IDataStatusChangedEventArgs e)
        {
            if (_callback != null)
            {
                _callback.OnDataStatusChanged(e);
            }
        }


        /// <summary>
        /// Direction is judged only by comparing the first date of the first chunk with the last
        /// date of the last chunk. If the last date is earlier, the data is treated as descending.
        /// For example, a first chunk starting at 10:05 and a last chunk ending at 10:00 is
        /// descending. An empty list or an empty first chunk counts as ascending.
        /// </summary>
        private void SendSortedData()
        {
            bool ascending = true;
            if (_chunkList.Count > 0)
            {
                ITimeSeriesChunk firstChunk = _chunkList[0];
                ITimeSeriesChunk lastChunk = _chunkList[_chunkList.Count - 1];
                if (firstChunk.Count > 0)
                {
                    DateTime firstChunkDate = firstChunk.Date[0];
                    if (lastChunk.Date[lastChunk.Count - 1] < firstChunkDate)
                    {
                        ascending = false;
                    }
                }
            }

            if (ascending)
            {
                SendDataAscending();
            }
            else
            {
                SendDataDescending();
            }

            // Clearing the list means a later Connected transition flushes only the chunks
            // received after this one.
            _chunkList.Clear();
        }

        private void SendDataAscending()
        {
            for (int chunkIdx = 0; chunkIdx < _chunkList.Count; ++chunkIdx)
            {
                SendData(_chunkList[chunkIdx]);
            }
        }

        /// <summary>
        /// Walks the chunks, and the records within each chunk, from last to first, and appends
        /// each record to a fresh chunk created with the request's facts. When ApplyUpdate returns
        /// true, the current chunk is treated as complete and sent, and the chunk it returns
        /// continues the accumulation. Any records still left are sent at the end.
        /// </summary>
        private void SendDataDescending()
        {
            ITimeSeriesChunk currentChunk = new TimeSeriesChunk(Request.Facts);

            for (int chunkIdx = _chunkList.Count - 1; chunkIdx >= 0; --chunkIdx)
            {
                ITimeSeriesChunk readChunk = _chunkList[chunkIdx];
                for (int i = readChunk.Count - 1; i >= 0; --i)
                {
                    TimeSeriesRecord record = readChunk.GetRecord(i);
                    // Only the date, open, high, low, last and volume values are carried into each
                    // rebuilt record.
                    TimeSeriesUpdate updt = new TimeSeriesUpdate(TimeSeriesUpdateType.Append, 
                        record.Date, record.Open, record.High, record.Low, record.Last, record.Volume);

                    ITimeSeriesChunk newCurrentChunk;
                    if (currentChunk.ApplyUpdate(updt, out newCurrentChunk))
                    {
                        SendData(currentChunk);
                        currentChunk = newCurrentChunk;
                    }
                }
            }

            if (currentChunk != null && currentChunk.Count > 0)
            {
                SendData(currentChunk);
            }
        }

        private void SendData(ITimeSeriesChunk chunk)
        {
            if (_callback != null)
            {
                _callback.OnDataLoad(new TimeSeriesDataLoadEventArgs(chunk));
            }
        }
    }
}
