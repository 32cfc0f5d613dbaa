using System;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    /// <summary>
    /// This interface defines the specified instrument data response handling.
    /// </summary>
    internal interface IInstrumentSubscriptionCallbackWithSender
    {
        /// <summary>
        /// Processes the data load event according to the arguments.
        /// </summary>
        /// <param name="sender">This object is TSI User where the event is being moved.</param>
        /// <param name="e">Event arguments regarding the data load event.</param>
        void OnDataLoad(Object sender, IInstrumentDataLoadEventArgs e);

        /// <summary>
        /// Processes a notification for the state change of a request.
        /// </summary>
        /// <param name="sender">SessionTSI object where the event is being moved.</param>
        /// <param name="e">Event arguments regarding state of the subscription.</param>
        void OnSubscriptionStateChanged(Object sender, SubscriptionStateChangedEventArgs e);

        /// <summary>
        /// Processes a notification for the status change of a feed.
        /// </summary>
        /// <param name="sender">SessionTSI object where the event is being moved.</param>
        /// <param name="e">Event arguments regarding data status.</param>
        void OnDataStatusChanged(Object sender, IDataStatusChangedEventArgs e);

    }
}
