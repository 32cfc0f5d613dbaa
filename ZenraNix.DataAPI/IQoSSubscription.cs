namespace ZenraNix.DataAPI {
    /// <summary>
    /// Internal interface defining expected behavior of a Qos (quality of service) subscription
    /// </summary>
    internal interface IQoSSubscription {
		/// <summary>
		/// Subscribe a QoS request
		/// </summary>
		/// <param name="request">QoS subscription request</param>
		void Subscribe(IQoSRequest request);

		/// <summary>
		/// Close subscription
		/// </summary>
		void Close();

        /// <summary>
        /// Handler to respond to state changes on the QoS subscription
        /// </summary>
        event SubscriptionStateChangedHandler StateChanged;

        /// <summary>
        /// Handler to respond to data loading on the QoS subscription
        /// </summary>
        event QoSDataLoadEventHandler DataLoaded;
    }
}
