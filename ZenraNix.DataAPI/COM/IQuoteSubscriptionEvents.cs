/*
 * IDispatch-based notification interface for a quote subscription, with the same three callbacks
 * as the other subscription event interfaces and IQuoteDataLoadEventArgs for loaded data.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{
    [ComVisible(true)]
    [Guid("1D2D1C52-4B71-4E35-A8C0-9D1B37E4ACBF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IQuoteSubscriptionEvents
    {
        /// <summary>
        /// StateChanged takes the same ISubscriptionStateChangedEventArgs as every other
        /// subscription event interface here.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void StateChanged([In] object sender, [In] ISubscriptionStateChangedEventArgs e);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataLoaded([In] object sender, [In] IQuoteDataLoadEventArgs e);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DataStatusChanged([In] object sender, [In] IDataStatusChangedEventArgs e);
    }
}
