using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// IQuoteRequest interface which defines an snapshot quote request
	/// </summary>
	[Guid("E38FC3B9-9F5A-404D-961D-10F0B9BB16DD")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteRequest {
		/// <summary>
		/// Symbol
		/// </summary>
		string Symbol { get; set; }

		/// <summary>
		/// Fields
		/// </summary>
		string[] Fields { get; set; }

		/// <summary>
		/// SetFields in variant array form
		/// </summary>
		/// <param name="fieldArray">Variant field array</param>
		void SetFields([MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]object[] fieldArray);

		/// <summary>
		/// Make a copy of this request.
		/// </summary>
		/// <returns>Cloned IQuoteRequest</returns>
		IQuoteRequest Clone();
	}
}
