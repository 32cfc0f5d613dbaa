using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Quote item which value is of type <see cref="System.DateTime"/>
	/// </summary>
	[Guid("A80FA4A2-B1DE-45D5-9DCD-B5B75C1A2502")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteItemDateTime {
		/// <summary>
		/// Field name
		/// </summary>
		string Field { get; }

		/// <summary>
		/// Field value type
		/// </summary>
		DataType Type { get; }

		/// <summary>
		/// Field value as System.DateTime
		/// </summary>
		DateTime Value { get; }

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
