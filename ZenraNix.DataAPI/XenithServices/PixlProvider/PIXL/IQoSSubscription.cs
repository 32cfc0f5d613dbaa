using System;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
    /// <summary>
    /// IsSubscribed is documented as true while Paused as well as Subscribed, so it does not tell a
    /// caller whether data is flowing. After Pause, Resume sends a fresh image before any further
    /// updates, so handlers should expect a full image after every Resume.
    /// </summary>
    public interface IQoSSubscription
    {
        /// <summary>
        /// Event for subscription data
        /// </summary>
        event EventHandler<QoSDataEventArgs> SubscriptionData;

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
        void Subscribe(QoSRequest request); 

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
}
