using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface for chain subscription.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("46ED6F97-B635-481D-8F9E-34594759416B")]
    public interface IChainSubscription
    {
        /// <summary>
        /// Subscribes to fetching the chain data for the given request.
        /// </summary>
        /// <param name="request">The request containing information about what needs to be fetched.</param>
        void Subscribe(IChainRequest request);

        /// <summary>
        /// Close the subscription.
        /// </summary>
        void Close();

        /// <summary>
        /// Event fired when the subscription state changes.
        /// </summary>
        event SubscriptionStateChangedHandler StateChanged;

        /// <summary>
        /// Event fired when the chain data is loaded.
        /// </summary>
        event ChainDataLoadEventHandler DataLoaded;

        /// <summary>
        /// Event fired when the data status changes.
        /// </summary>
        event DataStatusChangedEventHandler DataStatusChanged;
    }
}
