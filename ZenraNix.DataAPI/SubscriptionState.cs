using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI 
{

	/// <summary>
	/// This enumeration indicates Subscription state in COM.
	/// </summary>
	/// <remarks>
	/// This enumeration defines the states that are possible in the general transition of a subscription.
    /// The dataObject.Status and subscription.State is affected by this enumeration.
    /// </remarks>
	[Guid("0E184D88-EB22-4C5C-B838-852279A93EF0")]
	[ComVisible(true)]
	public enum SubscriptionState {
		/// <summary>
		/// Represents the initial state at the time of subscription creation.
		/// </summary>
		Initial,
		/// <summary>
		/// Represents the overall request state until the request is submitted.
		/// </summary>
		Pending,
		/// <summary>
		/// Represents the overall request state after the request has been submitted and 
		/// the response has not yet been received.
		/// </summary>
		Requesting,
		/// <summary>
		/// Represents the data loading state after response received. 
		/// </summary>
		Loading,
		/// <summary>
		/// Represents the subscription connected state after response received
		/// and all data has been loaded.
		/// </summary>
		Connected,
		/// <summary>
		/// Represents the subscription closed state after all data is closed. 
        /// </summary>
        Closed,
		/// <summary>
		/// Represents the error state if there is error in data load.
		/// </summary>
		Error,
		Ready,
		Pause,
		Resume
	};
}
