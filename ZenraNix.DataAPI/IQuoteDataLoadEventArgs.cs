using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// IQuoteDataLoadEventArgs interface that defines expected behavior when responding to a quote subscription
	/// </summary>
	[Guid("8D0656A0-A3C1-4136-85D5-9E3AFA6CE541")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteDataLoadEventArgs {
		/// <summary>
		/// The IQuoteResponse passed back this quote subscription
		/// </summary>
		IQuoteResponse Data { get; }
	}
}
