using System;
using System.Runtime.InteropServices;


namespace ZenraNix.DataAPI {
	/// <summary>
	/// Quote item which value is of type <see cref="System.String"/>
	/// </summary>
	[Guid("A2FCFE9D-1E50-4087-BC00-5FFDF41A8701")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteItemString {
		/// <summary>
		/// Field name
		/// </summary>
		string Field { get; }

		/// <summary>
		/// Field value type
		/// </summary>
		DataType Type { get; }

		/// <summary>
		/// Field value as System.String
		/// </summary>
		string Value { get; }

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
