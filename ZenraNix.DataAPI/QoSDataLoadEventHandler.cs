namespace ZenraNix.DataAPI
{
	/// <summary>
	/// A delegate type for handling the QoS data load event.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="IQoSDataLoadEventArgs"/> that contains the event data.</param>
	/// <remarks>
	/// This delegate is used by the <see cref="IQoSSubscription"></see> to provide the method signature
	/// that an subscription handler implements in order to receive notifications that data is available for quality of service metrics.
	/// </remarks>
	internal delegate void QoSDataLoadEventHandler(object sender, IQoSDataLoadEventArgs e);
}
