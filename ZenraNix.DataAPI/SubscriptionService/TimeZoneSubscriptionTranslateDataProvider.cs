using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Passess on responses from subscription to the provider using TimeZoneSubscriptionDataProvider to represent one.</para>
    /// </summary>
    internal class TimeZoneSubscriptionTranslateDataProvider : SubscriptionTranslateDataProviderBase<ITimeZoneSubscriptionDataProvider, object, ITimeZoneDataLoadEventArgs, TimeZoneSubscriptionTranslateDataProvider>, ITimeZoneSubscription
    {
        private TimeZoneDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// <param name="parent">Parent service.</param>
        /// </summary>
        public TimeZoneSubscriptionTranslateDataProvider(ISubscriptionParent<TimeZoneSubscriptionTranslateDataProvider> parent)
            : base(parent)
        {
        }
        #endregion

        #region ITimeZoneSubscription Members

        /// <summary>
        /// Subscribes without a request.
        /// </summary>
        public void Subscribe()
        {
            Subscribe(null);
        }
        #endregion

        protected override void OnDataLoaded(ITimeZoneDataLoadEventArgs e)
        {
            if (_dataLoaded != null)
                _dataLoaded(this, e);
        }

        #region ITimeZoneSubscription Members

        /// <summary>
        /// Raised when data has been loaded.
        /// </summary>
        public event TimeZoneDataLoadEventHandler DataLoaded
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
