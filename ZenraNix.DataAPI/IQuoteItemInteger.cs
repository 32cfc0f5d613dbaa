using System;
using System.Runtime.InteropServices;


namespace ZenraNix.DataAPI {
	/// <summary>
	/// Quote item which value is of type <see cref="System.Int32"/>
	/// </summary>
	[Guid("4F5CE16C-0009-450C-AA94-57DA47F3B4CA")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteItemInteger {
		/// <summary>
		/// Field name
		/// </summary>
		string Field { get; }

		/// <summary>
		/// Field value type
		/// </summary>
		DataType Type { get; }

		/// <summary>
		/// Field value as System.Int32
		/// </summary>
		int Value { get; }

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
