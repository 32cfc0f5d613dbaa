namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	/// <summary>
	/// Class defining values for the Chain Error property.
	/// </summary>
	/// <remarks>
	/// The management of failures applies differently to each type of request (snapshot and streaming).
	/// For snapshot requests (RT_CONTEXT__REQUEST_TYPE == SNAPSHOT), underlying errors result in failed requests.
	/// The error status may give you an indication of what is going on behind the scene.
	/// For the streaming requests (RT_CONTEXT__REQUEST_TYPE == STREAMING), underlying errors don't
	/// result in failed requests but disabled underlying behind-the-scene subscriptions.
	/// </remarks>
	public enum ChainError
	{
		/// <summary>
		/// Chain was retrieved with no item.
		/// </summary>
		Empty = 0,

		/// <summary>
		/// A chain end wasn't found in the chain data.
		/// </summary>
		EndNotFound = 1,

		/// <summary>
		/// A chain start wasn't found in the chain data.
		/// </summary>
		BeginNotFound = 2,

		/// <summary>
		/// Chain data wasn't of chain record type.
		/// </summary>
		NotAChain = 3,

		/// <summary>
		/// Errors found in one chain's links.
		/// </summary>
		ChainError = 4,

		/// <summary>
		/// Service does not have the required chains.
		/// </summary>
		None = 5,

		/// <summary>
		/// The subscription was disabled as it was interfering with a contribution.
		/// </summary>
		Preempted = 6,

		/// <summary>
		/// There was a format error in the reply that was received.
		/// </summary>
		/// <remarks>
		/// For snapshot requests (RT_CONTEXT__REQUEST_TYPE == SNAPSHOT), the request will fail with this result code.
		/// For the streaming requests (RT_CONTEXT__REQUEST_TYPE == STREAMING), the sub will be disabled.
		/// </remarks>
		BadLine = 7,

		/// <summary>
		/// The request is incorrect.
		/// </summary>
		BadName = 8,

		/// <summary>
		/// The service could not get the necessary resources to complete the request successfully.
		/// </summary>
		NoResources = 9,

		/// <summary>
		/// The user does not have the required permission for this RIC.
		/// </summary>
		NoPermission = 10,

		/// <summary>
		/// The number of failed CHAINEND/CHAINSTART lookups has exceeded the session source limit.
		/// </summary>
		SubscriptionLimitExceeded = 11,

		/// <summary>
		/// The RIC is currently being modified and requires a contribution ID.
		/// </summary>
		ContendedAccessPendingToken = 12,

		/// <summary>
		/// The user does not have the required permission to obtain a contribution token for this RIC.
		/// </summary>
		ContendedAccessNoPermission = 13,

		/// <summary>
		/// The RIC is currently being modified by a different user and the contribution request cannot be safely completed.
		/// </summary>
		ContendedAccessNotAvailable = 14,

		/// <summary>
		/// No error occurred.
		/// </summary>
		NoErrorOccurred = 15,

		/// <summary>
		/// The chain code is wrong.
		/// </summary>
		BadCode = 16,

		/// <summary>
		/// The symbol is not a valid topic.
		/// </summary>
		InvalidSymbolTopic = 17,

		/// <summary>
		/// The user is not authorized for the chain.
		/// </summary>
		Unauthorized = 18,

		/// <summary>
		/// The chain is not in the data model.
		/// </summary>
		NotInDatamodel = 19,

		/// <summary>
		/// A change was received for an item that is not in the list.
		/// </summary>
		ChangeNotInList = 20,

		/// <summary>
		/// A position in the chain is not valid.
		/// </summary>
		InvalidLocation = 21,

		/// <summary>
		/// A link of the chain is not valid.
		/// </summary>
		InvalidLink = 22,

		/// <summary>
		/// The client cancelled the request.
		/// </summary>
		CancelledByClient = 23,

		/// <summary>
		/// A position in the chain is empty.
		/// </summary>
		LocationEmpty = 24,

		/// <summary>
		/// The limit of chain requests was exceeded.
		/// </summary>
		LimitExceeded = 25,

		/// <summary>
		/// The error is not known.
		/// </summary>
		Unknown = 26,

		/// <summary>
		/// The request timed out in the queue of requests.
		/// </summary>
		RequestsQueueTimeout = 27,

		/// <summary>
		/// The data model is off.
		/// </summary>
		DatamodelOff = 28,

		/// <summary>
		/// The data feed is off.
		/// </summary>
		DatafeedOff = 29
	}
}
