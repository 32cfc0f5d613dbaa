using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Passess on responses from subscription to the provider using ExchangeSubscriptionDataProvider to represent one.</para>
    /// </summary>
    internal class ExchangeSubscriptionTranslateDataProvider : SubscriptionTranslateDataProviderBase<IExchangeSubscriptionDataProvider, object, IExchangeDataLoadEventArgs, ExchangeSubscriptionTranslateDataProvider>, IExchangeSubscription
    {
        private ExchangeDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// <param name="parent">Parent service.</param>
        /// </summary>
        public ExchangeSubscriptionTranslateDataProvider(ISubscriptionParent<ExchangeSubscriptionTranslateDataProvider> parent)
            : base(parent)
        {
        }
        #endregion

        #region IExchangeSubscription Members

        /// <summary>
        /// Subscribes without a request.
        /// </summary>
        public void Subscribe()
        {
            Subscribe(null);
        }
        #endregion

        protected override void OnDataLoaded(IExchangeDataLoadEventArgs e)
        {
            if (_dataLoaded != null)
                _dataLoaded(this, e);
        }

        #region IExchangeSubscription Members

        /// <summary>
        /// Raised when data has been loaded.
        /// </summary>
        public event ExchangeDataLoadEventHandler DataLoaded
        {
            add
            {
                _dataLoaded += value;
            }
            remove
            {
                _dataLoaded -= value;
            }
        }

        #endregion

    }
}
