using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface for an instrument subscription.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("D594B7E9-2A9B-4111-A977-DB7101068214")]
    public interface IInstrumentSubscription
    {
        /// <summary>
        /// Subscribes to fetching the instruments for the given symbol.
        /// </summary>
        void Subscribe(IInstrumentRequest request);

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
        event InstrumentDataLoadEventHandler DataLoaded;

        /// <summary>
        /// Event fired when the data status changes.
        /// </summary>
        event DataStatusChangedEventHandler DataStatusChanged;
    }
}
