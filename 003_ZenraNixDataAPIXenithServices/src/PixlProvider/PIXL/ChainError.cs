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
		ContendedAccessNotAvailable = 14
	}
}
