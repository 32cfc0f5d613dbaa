namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	using System;

	/// <summary>
	/// Class defining a chain(list of elementary items) in PIXL.
	/// </summary>
	public interface IChainSubscription
	{
		/// <summary>
		/// Initiates a chain request.
		/// </summary>
		/// <param name="service">Name of the service.</param>
		/// <param name="request">The chain request.</param>
		void Subscribe(string service, IChainRequest request);

		/// <summary>
		/// Stops the loading of the items.
		/// </summary>
		void Unsubscribe();

		/// <summary>
		/// Occurs when status of subscription has changed (Subscribed / Unsubscribed).
		/// </summary>
		event EventHandler<SubscriptionStatusEventArgs> SubscriptionStatus;

		/// <summary>
		/// Occurs when subscription fails.
		/// </summary>
		event EventHandler<ChainErrorEventArgs> SubscriptionError;

		/// <summary>
		/// Occurs when the service has finished sending the contents of the chain.
		/// </summary>
		event EventHandler ChainComplete;

		/// <summary>
		/// Occurs when a single chain item has had its status updated.
		/// </summary>
		/// <remarks>
		/// The single chain item has a RIC, status, position number, and optionally a RIC name and some layout data.
		/// The items will be in the chain end order at the end of a chain;it won't necessarily be in the chain end order in response to a refresh.
		/// </remarks>
		event EventHandler<ChainItemEventArgs> ChainItemUpdated;

		/// <summary>
		/// Gets a value indicating whether the subscription is subscribed.
		/// </summary>
		/// <value>
		///   <c>true</c> if subscribed; otherwise, <c>false</c>.
		/// </value>
		bool IsSubscribed { get; }
	}
}
