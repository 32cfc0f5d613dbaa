namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	using System;

	/// <summary>
	/// Status of a subscription (level 1, chain or QoS) as PIXL reports it.
	/// </summary>
	public class SubscriptionStatusEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the internal id of the subscription.
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Gets the status of the subscription data.
		/// </summary>
		public SubscriptionStatus Status { get; private set; }

		/// <summary>
		/// Gets the reason for a non-OK status.
		/// </summary>
		public SubscriptionStatusInfo StatusInfo { get; private set; }

		/// <summary>
		/// Gets the text of the status.
		/// </summary>
		public string StatusText { get; private set; }

		public SubscriptionStatusEventArgs(int id, SubscriptionStatus status, SubscriptionStatusInfo statusInfo, string statusText)
		{
			Id = id;
			Status = status;
			StatusInfo = statusInfo;
			StatusText = statusText;
		}
	}
}
