using System.Collections.Generic;

using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para type="Purpose">Manages the outstanding requests for a particular data provider</para>
    /// 
    /// <para type="Detailed">
    /// At most MAX_CONCURRENT_REQUESTS requests may be outstanding at any time.  Further
    /// requests are queued and made as outstanding subscriptions complete.
    /// </para>
    /// </summary>
    internal class ThrottleManager
    {
        #region Constants

        /// <summary>
        /// Specifies the maximum number of concurrent requests.
        /// </summary>
        private readonly int MAX_CONCURRENT_REQUESTS = 45;

        #endregion

        #region Fields

        /// <summary>
        /// Keeps a track of the current queue of requests.  If the number of outstanding requets
        /// is at the limit then we enqueue the request until a subscription completes.
        /// </summary>
        private Queue<IThrottleData> _throttleQueue = new Queue<IThrottleData>();

        /// <summary>
        /// Used to synchroize access to _throttleQueue.
        /// </summary>
        private object _queueLock = new object();

        /// <summary>
        /// Keeps a track of the number of outstanding requests.
        /// </summary>
        private int _outstandingRequests = 0;

        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(ThrottleManager));

        #endregion

        #region Internal Methods

        /// <summary>
        /// Indicates whether the subscription can continue with it's subscribe operation.
        /// </summary>
        /// <returns>True if the subscription can continue, false otherwise.</returns>
        internal bool CanSubscribe()
        {
            return (_outstandingRequests < MAX_CONCURRENT_REQUESTS);
        }

        /// <summary>
        /// Queues an individual subscription request.
        /// </summary>
        /// <param name="throttleData">Data relating to an individual request.</param>
        internal void QueueRequest(IThrottleData throttleData)
        {
            QueueRequests(new List<IThrottleData>() { throttleData });
            ProcessQueue();
        }

        /// <summary>
        /// Decrements the number of outstanding requests and processes the queue.
        /// </summary>
        internal void SubscriptionComplete()
        {
            --_outstandingRequests;
            ProcessQueue();
        }

        internal void SubscriptionSubscribed()
        {
            ++_outstandingRequests;
        }

        #endregion

        #region Private Methods

        private void ProcessQueue()
        {
            uint queueNumber;
            lock (_queueLock)
            {
                queueNumber = (uint)_throttleQueue.Count;
            }

            uint processed = 0;
            while (CanSubscribe() && processed < queueNumber)
            {
                ProcessRequest();
                ++processed;
            }
        }

        /// <summary>
        /// Attempt to process a request and in doing so dequeue a request if we are using less than the maximum
        /// amount of connections.
        /// </summary>
        private void ProcessRequest()
        {
            IThrottleData throttleData = DequeueRequest();
            if (throttleData != null)
            {
                throttleData.MakeRequest();
            }
        }

        /// <summary>
        /// Dequeues an <see cref="IThrottleData"/>
        /// </summary>
        private IThrottleData DequeueRequest()
        {
            lock(_queueLock)
            {
                return (_throttleQueue.Count > 0) ? _throttleQueue.Dequeue() : null;
            }
        }

        /// <summary>
        /// Enqueue some requests at the back of the throttle queue.
        /// </summary>
        /// <param name="requests">The requests to be enqueued.</param>
        private void QueueRequests(IList<IThrottleData> requests)
        {
            lock(_queueLock)
            {
                foreach (IThrottleData throttleData in requests)
                {
                    _throttleQueue.Enqueue(throttleData);
                }
            }
        }

        #endregion
    }
}
