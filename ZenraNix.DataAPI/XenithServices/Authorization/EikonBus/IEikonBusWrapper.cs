namespace ZenraNix.DataAPI.XenithServices.Authorization.EikonBus
{
	using System;

	using ZenraNix.DataAPI.DataProvider;

	using CyvaVio.EikonBus.Client;

	/// <summary>
	/// A class interface that wrappers all the skipper calls.
	/// </summary>
	internal interface IEikonBusWrapper : IDisposable, IProviderService
	{
		/// <summary>
		/// Gets a value indicating whether the  channels are open.
		/// </summary>
		/// <value>
		///   <c>true</c> if the  channels are open; otherwise, <c>false</c>.
		/// </value>
		bool AreChannelsOpen { get; }

		/// <summary>
		/// Opens subscription to the specified service identifier.
		/// </summary>
		/// <param name="serverID">The server identifier.</param>
		/// <param name="asyncCallback">The asynchronous callback.</param>
		/// <returns><see langword="true"/> if the operation was successful; otherwise <see langword="false"/>.</returns>
		bool OpenAndSubscribeToChannels(string serverID, EventHandler<AsyncMessageEventArgs> asyncCallback = null);

		/// <summary>
		/// Unsubscribes this instance.
		/// </summary>
		/// <returns><see langword="true"/> if the operation was successful; otherwise <see langword="false"/>.</returns>
		bool Unsubscribe();

		/// <summary>
		/// Posts the message.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <returns><see langword="true"/> if the operation was successful; otherwise <see langword="false"/>.</returns>
		bool PostMessage(string message);

		/// <summary>
		/// Sends the message.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="reponse">The response.</param>
		/// <returns><see langword="true"/> if the operation was successful; otherwise <see langword="false"/>.</returns>
		bool SendMessage(string message, out string reponse);
	}

	/// <summary>
	/// Callback used by the consumer when a notification message is received.
	/// </summary>
	/// <param name="message">The message.</param>
	/// <returns><see langword="true"/> if handled; otherwise, <see langword="false"/>.</returns>
	public delegate bool NotificationReceived(string message);

	/// <summary>
	/// Callback used by the consumer when a response message is received.
	/// </summary>
	/// <param name="message">The message.</param>
	/// <returns><see langword="true"/> if handled; otherwise, <see langword="false"/>.</returns>
	public delegate bool ResponseReceived(string message);
}
