/*
 * Exposes an option-expiry-date data provider as an IOptionExpiryDateSubscription by building on
 * SubscriptionTranslateDataProviderBase, which owns the subscribe and close flow. This class only
 * supplies the typed DataLoaded event and raises it, with itself as sender, when the base reports
 * loaded data.
 */
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class OptionExpiryDateSubscriptionTranslateDataProvider : 
		SubscriptionTranslateDataProviderBase<IOptionExpiryDateSubscriptionDataProvider, IOptionExpiryDateRequest, IOptionExpiryDateDataLoadEventArgs, OptionExpiryDateSubscriptionTranslateDataProvider>,
		IOptionExpiryDateSubscription
	{
		private OptionExpiryDateDataLoadEventHandler _dataLoaded;

		/// <summary>
		/// The parent is handed straight to the base class, which is typed on this class so that
		/// the parent can deal with the concrete subscription type.
		/// </summary>
		public OptionExpiryDateSubscriptionTranslateDataProvider(ISubscriptionParent<OptionExpiryDateSubscriptionTranslateDataProvider> parent)
			: base(parent)
		{ }

		protected override void OnDataLoaded(IOptionExpiryDateDataLoadEventArgs e)
		{
			// Takes a local copy of the delegate so a handler removed on another thread cannot
			// cause a null call.
			OptionExpiryDateDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		public event OptionExpiryDateDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}
	}
}
