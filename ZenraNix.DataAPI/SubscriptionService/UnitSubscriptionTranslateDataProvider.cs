using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Passess on responses from subscription to the provider using UnitSubscriptionDataProvider to represent one.</para>
    /// </summary>
    internal class UnitSubscriptionTranslateDataProvider : SubscriptionTranslateDataProviderBase<IUnitSubscriptionDataProvider, object, IUnitDataLoadEventArgs, UnitSubscriptionTranslateDataProvider>, IUnitSubscription
    {
        private UnitDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// <param name="parent">Parent service.</param>
        /// </summary>
        public UnitSubscriptionTranslateDataProvider(ISubscriptionParent<UnitSubscriptionTranslateDataProvider> parent)
            : base(parent)
        {
        }
        #endregion
        #region IUnitSubscription Members

        /// <summary>
        /// Subscribes without a request.
        /// </summary>
        public void Subscribe()
        {
            Subscribe(null);
        }

        protected override void OnDataLoaded(IUnitDataLoadEventArgs e)
        {
            if (_dataLoaded != null)
                _dataLoaded(this, e);
        }

        #endregion

        #region ISubscription Members

        /// <summary>
        /// Raised when data has been loaded.
        /// </summary>
        public event UnitDataLoadEventHandler DataLoaded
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
