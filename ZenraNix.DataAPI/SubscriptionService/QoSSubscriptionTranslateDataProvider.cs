/*
 * Presents a QoS subscription data provider as an IQoSSubscription on top of
 * SubscriptionTranslateDataProviderBase, which handles subscribing and closing. This class only
 * adds the typed DataLoaded event and raises it with itself as sender.
 */
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class QoSSubscriptionTranslateDataProvider : 
		SubscriptionTranslateDataProviderBase<IQoSSubscriptionDataProvider, IQoSRequest, IQoSDataLoadEventArgs, QoSSubscriptionTranslateDataProvider>,
		IQoSSubscription
	{
		private QoSDataLoadEventHandler _dataLoaded;

		/// <summary>
		/// Instances are created by QoSSubscriptionService.CreateSubscription, which passes the
		/// service as parent.
		/// </summary>
		public QoSSubscriptionTranslateDataProvider(ISubscriptionParent<QoSSubscriptionTranslateDataProvider> parent)
			: base(parent)
		{ }

		protected override void OnDataLoaded(IQoSDataLoadEventArgs e)
		{
			// The local copy keeps a concurrent unsubscribe from causing a null invocation.
			QoSDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		public event QoSDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}
	}
}
