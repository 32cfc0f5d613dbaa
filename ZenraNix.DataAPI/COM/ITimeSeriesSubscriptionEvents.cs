/*
 * COM dispatch interface through which a time series subscription reports its state, loaded data
 * and data status, each call carrying the sender and an args interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{
    [ComVisible(true)]
    [Guid("8BBBBFB6-38D4-446F-A0B1-B8FBBF4A4E00")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITimeSeriesSubscriptionEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void StateChanged([In] object sender, [In] ISubscriptionStateChangedEventArgs e);
        /// <summary>
        /// Loaded data arrives as ITimeSeriesDataLoadEventArgs; only this argument type differs
        /// from the other subscription event interfaces.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataLoaded([In] object sender, [In] ITimeSeriesDataLoadEventArgs e);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataStatusChanged([In] object sender, [In] IDataStatusChangedEventArgs e);
    }
}
