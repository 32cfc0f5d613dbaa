using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// A Quote Item specifies a field and associated value
	/// </summary>
	[Guid("AB14CCEE-806B-43FF-A488-7719E1589698")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteItem {
		/// <summary>
		/// Field name
		/// </summary>
		string Field { get; }

		/// <summary>
		/// Field value type
		/// </summary>
		DataType Type { get; }

		/// <summary>
		/// Field value
		/// </summary>
		object Value { get; }

		/// <summary>
		/// Field value for .Net interop
		/// </summary>
		object ValueInterop { get; }

		/// <summary>
		/// Field Value N/A flag. This flag should be checked before accessing the value.
		/// If the Value is N/A, null is returned.
		/// </summary>
		bool IsNA { get; }
	}
}
