/*
 * COM-visible dispatch interface for a chain subscription's notifications: state change, data load
 * and data status change. Each one receives the sender and a COM event-args interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{
    [ComVisible(true)]
    [Guid("5D3EF2C3-A1F0-42F2-BD1F-BBBF4B5A314C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IChainSubscriptionEvents
    {
        /// <summary>
        /// Late-bound clients call these methods by their DispId numbers, 1 to 3, so renumbering
        /// them breaks existing callers.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void StateChanged([In] object sender, [In] ISubscriptionStateChangedEventArgs e);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataLoaded([In] object sender, [In] IChainDataLoadEventArgs e);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataStatusChanged([In] object sender, [In] IDataStatusChangedEventArgs e);
    }

}
