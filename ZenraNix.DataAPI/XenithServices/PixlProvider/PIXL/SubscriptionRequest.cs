namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	/// <summary>
	/// A level 1 subscription request: the item of a service, how it is delivered and from which data model.
	/// </summary>
	public class SubscriptionRequest
	{
		/// <summary>
		/// Gets the id of the request (the sender's).
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		/// Gets or sets the item.
		/// </summary>
		public string Symbol { get; set; }

		/// <summary>
		/// Gets the session the request is made in.
		/// </summary>
		public ISession Session { get; private set; }

		/// <summary>
		/// Gets or sets the name of the service.
		/// </summary>
		public string Service { get; set; }

		/// <summary>
		/// Gets or sets how the item is delivered.
		/// </summary>
		public SubscriptionMode Mode { get; set; }

		/// <summary>
		/// Gets or sets the data model the item comes from.
		/// </summary>
		public SubscriptionDataModel DataModel { get; set; }

		public SubscriptionRequest(string id, string symbol, ISession session)
		{
			Id = id;
			Symbol = symbol;
			Session = session;
			Service = Constants.SERVICE_NAME;
			Mode = SubscriptionMode.ImageAndUpdates;
			DataModel = SubscriptionDataModel.Combined;
		}
	}

	/// <summary>
	/// The request of a quote: the image of the item, then its updates.
	/// </summary>
	public class QuoteSubscriptionRequest : SubscriptionRequest
	{
		public QuoteSubscriptionRequest(string id, string ric, ISession session)
			: base(id, ric, session)
		{
		}
	}

	/// <summary>
	/// The request of a chain.
	/// </summary>
	public class ChainSubscriptionRequest : SubscriptionRequest, IChainRequest
	{
		public ChainSubscriptionRequest(string id, string ric, ISession session)
			: base(id, ric, session)
		{
		}
	}

	/// <summary>
	/// The request of the quality of service of an item.
	/// </summary>
	public class QoSSubscriptionRequest : QoSRequest
	{
		public QoSSubscriptionRequest(string id, string ric, ISession session)
		{
			Symbol = ric;
		}
	}
}
