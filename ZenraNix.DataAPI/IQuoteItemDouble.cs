using System;
using System.Runtime.InteropServices;


namespace ZenraNix.DataAPI {
	/// <summary>
	/// Quote item which value is of type <see cref="System.Double"/>
	/// </summary>
	[Guid("BD52093B-03B5-4C52-8DF4-AD164ADB84DE")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteItemDouble {
		/// <summary>
		/// Field name
		/// </summary>
		string Field { get; }

		/// <summary>
		/// Field value type
		/// </summary>
		DataType Type { get; }

		/// <summary>
		/// Field value as System.Double
		/// </summary>
		double Value { get; }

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
