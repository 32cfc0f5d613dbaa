using System;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
    /// <summary>
    /// Subscriptions are obtained only through the three Create methods, one for each kind:
    /// regular, chain and QoS. Connect and Close manage the session's link, while ServiceInfo and
    /// SessionInfo report changes. Name, Type and Id are read-only, so they are fixed for the life
    /// of the object.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// Get name of the session
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Get type of the session
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Event triggered when an update to ServiceInfo is received
        /// </summary>
        event EventHandler<ServiceInfoEventArgs> ServiceInfo;

        /// <summary>
        /// Event triggered when there is an update to this session
        /// </summary>
        event EventHandler<SessionInfoEventArgs> SessionInfo;        

        /// <summary>
        /// Gets the internal id of this session. It is also passed
        /// in the event args for datasets.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Connects the defined session
        /// </summary>
        void Connect();

        /// <summary>
        /// Closes the defined session
        /// </summary>
        void Close();

        /// <summary>
        /// Creates a regular subscription
        /// </summary>
        /// <returns>ISubscription object</returns>
        ISubscription CreateSubscription();

        /// <summary>
        /// Creates a chain subscription
        /// </summary>
        /// <returns>chain subscription</returns>
        IChainSubscription CreateChainSubscription();

        /// <summary>
        /// Creates an instance of QoSSubscription                
        /// </summary>
        /// <returns>QoSSubscription instance</returns>
        IQoSSubscription CreateQoSSubscription();        
    }
}
