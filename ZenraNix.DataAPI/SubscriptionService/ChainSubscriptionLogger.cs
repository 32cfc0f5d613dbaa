/*
 * Logging layer around another chain subscription, built like the other wrappers: Subscribe and
 * Close pass through to the inner subscription, its events feed handlers inherited from the base
 * class, and loaded data is raised again with this object as sender. The base class gets its
 * logger through the Logger property.
 */
using System;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class ChainSubscriptionLogger : SubscriptionLoggerBase<IChainRequest, IChainDataLoadEventArgs>, IChainSubscription
    {
        /// <summary>
        /// One logger, created once for the type, is shared by every ChainSubscriptionLogger
        /// instance.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(ChainSubscriptionLogger));
        private IChainSubscription _subscriptionInner;

        public ChainSubscriptionLogger(IChainSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_DataStatusChanged;
        }

        protected override void OnSubscribe(IChainRequest request)
        {
            _subscriptionInner.Subscribe(request);
        }

        protected override void OnClose()
        {
            _subscriptionInner.Close();
        }

        protected override void OnDataLoaded(IChainDataLoadEventArgs e)
        {
            DataLoaded?.Invoke(this, e);
        }

        public event ChainDataLoadEventHandler DataLoaded;

        protected override ILogger Logger
        {
            get { return _logger; }
        }
    }
}
