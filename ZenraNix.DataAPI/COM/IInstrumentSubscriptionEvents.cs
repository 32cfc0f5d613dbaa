/*
 * Late-bound COM callback set for an instrument subscription, reporting state changes, loaded
 * instrument data and data status changes, with the raising object as sender.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{
    [ComVisible(true)]
    [Guid("C50B3D15-8924-43D5-BE7C-8ADCBB34C2E8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IInstrumentSubscriptionEvents
    {
        /// <summary>
        /// Dispatch ids are fixed per method, so the members can be reordered without changing how
        /// clients reach them.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void StateChanged([In] object sender, [In] ISubscriptionStateChangedEventArgs e);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataLoaded([In] object sender, [In] IInstrumentDataLoadEventArgs e);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataStatusChanged([In] object sender, [In] IDataStatusChangedEventArgs e);
    }
}
