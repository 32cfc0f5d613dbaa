using System;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class ChainSubscriptionLogger : SubscriptionLoggerBase<IChainRequest, IChainDataLoadEventArgs>, IChainSubscription
    {
        private static readonly ILogger _logger = ZenraNix.DataAPI.Logging.Logger.Get(typeof(ChainSubscriptionLogger));
        private IChainSubscription _subscriptionInner;

        public ChainSubscriptionLogger(IChainSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;
            _subscriptionInner.StateChanged += (s, e) => OnStateChanged(e);
            _subscriptionInner.DataLoaded += (s, e) => OnDataLoaded(e);
            _subscriptionInner.DataStatusChanged += (s, e) => OnDataStatusChanged(e);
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
            OnDataLoadedHandler(DataLoaded, e);
        }

        public event ChainDataLoadEventHandler DataLoaded;

        protected override ILogger Logger
        {
            get { return _logger; }
        }
    }
}
