/*
 * Dispatch interface that carries a feed subscription's three notifications to COM. It matches the
 * other subscription event interfaces except that DataLoaded takes IFeedDataLoadEventArgs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{
    [ComVisible(true)]
    [Guid("A1EC6B43-DC7E-484F-8272-441ECF1E302B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFeedSubscriptionEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void StateChanged([In] object sender, [In] ISubscriptionStateChangedEventArgs e);
        /// <summary>
        /// DataLoaded sits at dispatch id 2, and a client that binds by id depends on this number.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataLoaded([In] object sender, [In] IFeedDataLoadEventArgs e);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataStatusChanged([In] object sender, [In] IDataStatusChangedEventArgs e);
    }
}
