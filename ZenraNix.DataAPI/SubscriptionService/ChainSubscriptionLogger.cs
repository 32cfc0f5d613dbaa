using System;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class ChainSubscriptionLogger : SubscriptionLoggerBase<IChainRequest, IChainDataLoadEventArgs>, IChainSubscription
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(ChainSubscriptionLogger));
        private IChainSubscription _subscriptionInner;

        public ChainSubscriptionLogger(IChainSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;
            _subscriptionInner.StateChanged += (s, e) => _subscriptionInner_StateChanged(s, e);
            _subscriptionInner.DataLoaded += (s, e) => _subscriptionInner_DataLoaded(s, e);
            _subscriptionInner.DataStatusChanged += (s, e) => _subscriptionInner_DataStatusChanged(s, e);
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
