using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface for feed subscription.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("6B8805BD-B272-40AD-9A3B-5FC938BCC5D9")]
    public interface IFeedSubscription
    {

        /// <summary>
        /// Subscribes to fetching the feed for the given feed
        /// </summary>
        void Subscribe();

        /// <summary>
        /// Close the subscription.
        /// </summary>
        void Close();

        /// <summary>
        /// Event fired when the subscription state changes.
        /// </summary>
        event SubscriptionStateChangedHandler StateChanged;

        /// <summary>
        /// Event fired when the instrument data is loaded.
        /// </summary>
        event FeedDataLoadEventHandler DataLoaded;

        /// <summary>
        /// Event fired when the data status changes.
        /// </summary>
        event DataStatusChangedEventHandler DataStatusChanged;
    }
}
