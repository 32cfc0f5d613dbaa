using System;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
    /// <summary>
    /// Definition of level 1 subscription
    /// </summary>
    public interface ISubscription
    {
        /// <summary>
        /// Event for subscription data
        /// </summary>
        event EventHandler<SubscriptionDataEventArgs> SubscriptionData;

        /// <summary>
        /// Event for subscription status
        /// </summary>
        event EventHandler<SubscriptionStatusEventArgs> SubscriptionStatus;

        /// <summary>
        /// Gets the internal id of this subscription. It is also passed in the event args.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Indicates if this subscription currently in the state Subscribed or Paused
        /// </summary>
        bool IsSubscribed { get; }
        
        /// <summary>
        /// Subscribes the given Request input
        /// </summary>
        /// <param name="request">Request which contains sender ID, session and request content</param>
        void Subscribe(SubscriptionRequest request);

        /// <summary>
        /// Unsubscribes this subscription
        /// </summary>
        void Unsubscribe();

        /// <summary>
        /// Pauses the delivery of subscription data.
        /// <para>All subscription updates will not be sent during the pause state.</para>
        /// <para>Call Resume() to resume the subscription data.</para>
        /// </summary>
        void Pause();

        /// <summary>
        /// Resumes the subscription data.
        /// <para>After resuming, the subscription will receive a fresh image of the requested item and can receive subscription updates</para>
        /// </summary>
        void Resume();

    }

    /// <summary>
    /// Data types supported by level 1 subscription data
    /// </summary>
    /// <seealso cref="ISubscription"/>
    public enum SubscriptionDataModel
    {
        /// <summary>
        /// Level 1 subscription data containing trade, quotes or summary data fields
        /// </summary>
        MarketPrice = 0,

        /// <summary>
        /// Depth of book data
        /// </summary>
        MarketByPrice = 1,

        /// <summary>
        /// Not supported
        /// </summary>
        MarketByOrder = 2,

        /// <summary>
        /// Not supported
        /// </summary>
        MarketMaker = 3,

        /// <summary>
        /// Data from all the data models
        /// </summary>
        Combined = 4,

        /// <summary>
        /// Data from the Calleria data model only
        /// </summary>
        CalleriaOnly = 5,

        /// <summary>
        /// Data from the Collage data model only
        /// </summary>
        CollageOnly = 6,

        /// <summary>
        /// Data from the Tasse data model only
        /// </summary>
        TasseOnly = 7,
    }

    /// <summary>
    /// Subscription modes for level 1 subscription request
    /// </summary>
    /// <seealso cref="ISubscription"/>
    public enum SubscriptionMode
    {
        /// <summary>
        /// Regular subscription
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Non streaming subscription
        /// </summary>
        Snapshot = 1,

        /// <summary>
        /// Not supported
        /// </summary>
        HostRequest = 2,

        /// <summary>
        /// Not supported
        /// </summary>
        TickByTick = 3,

        /// <summary>
        /// Not supported
        /// </summary>
        HostRequestTickByTick = 4,

        /// <summary>
        /// Not supported
        /// </summary>
        SwitchToDelayed = 5,        

        /// <summary>
        /// The image, then the updates and the refreshes
        /// </summary>
        ImageUpdatesAndRefresh = 6,

        /// <summary>
        /// The refreshes only
        /// </summary>
        Refresh = 7,

        /// <summary>
        /// The image, then the updates at their proper schedule
        /// </summary>
        ImageAndProperScheduledUpdates = 8,

        /// <summary>
        /// The image only
        /// </summary>
        ImageOnly = 9,

        /// <summary>
        /// The image, then the updates
        /// </summary>
        ImageAndUpdates = 10,

        /// <summary>
        /// The image, then the updates at a schedule
        /// </summary>
        ImageAndScheduledUpdates = 11,
    }

    /// <summary>
    /// Status of level 1 subscription data
    /// </summary>
    /// <seealso cref="ISubscription"/>
    public enum SubscriptionStatus
    {
        /// <summary>
        /// Request has been sent to source and pending
        /// </summary>
        Pending = 0,

        /// <summary>
        /// Subscription data is OK
        /// </summary>
        Ok = 1,

        /// <summary>
        /// Subscription data is stale
        /// </summary>
        Stale = 2,

        /// <summary>
        /// Subscription data is closed
        /// </summary>
        Closed = 3,

        /// <summary>
        /// Informational object. Does not affect the current state of the subscription.
        /// </summary>
        Info = 4
    }

    /// <summary>
    /// Additional status information to give reason for receiving a non-OK status
    /// </summary>
    /// <seealso cref="ISubscription"/>
    public enum SubscriptionStatusInfo
    {
        /// <summary>
        /// OK, nothing to report.
        /// </summary>
        None = 0,

        /// <summary>
        /// The subscription was preempted by a higher priority source.
        /// Subscription can be resumed by calling Resume() when a higher priority subscriber has unsubscribed
        /// </summary>
        Preempted = 1,

        /// <summary>
        /// Request was invalid
        /// </summary>
        BadLine = 2,

        /// <summary>
        /// Item does not exist.
        /// </summary>
        BadName = 3,

        /// <summary>
        /// Terminating the item stream so no resources are being consumed.
        /// Issuing a new request will cause this item stream to be reopened.
        /// </summary>
        NoResource = 4,


        /// <summary>
        /// Terminating the item stream due to permission issue been detected for the requesting user.
        /// Issuing a new request will cause this item stream to be reopened.
        /// </summary>
        NoPermission = 5,


        /// <summary>
        /// Indicates that licensing limit has been exceeded and this Subscription Request has been blocked.
        /// Please check existing subscribed items licences before sending another subscription request.
        /// </summary>
        OpenedSubscriptionLimitExceeded,


        /// <summary>
        /// Used for contended access entitlement on exchange, specifically for LSE. Indicates that authentication token is pending when the subscription is sent
        /// or subscription data has been resumed after a contended access status information response
        /// </summary>
        ContendedAccessPendingToken,


        /// <summary>
        /// Used for contended access entitlement on exchange, specifically for LSE. Indicates a contended access status due to no permission to the requested exchange
        /// resulting in a closed subscription status when the subscription is sent 
        /// or paused subscription when the subscription has been resumed after a status information response
        /// </summary>
        ContendedAccessNoPermission,


        /// <summary>
        /// Used for contended access entitlement on exchange, specifically for LSE. Indicates a contended access status due to entitlement service failure resulting in a
        /// closed subscription status when the subscription is sent 
        /// or paused subscription when the subscription has been resumed after a status information response
        /// </summary>
        ContendedAccessNotAvailable,
    }
}
