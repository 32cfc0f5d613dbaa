using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Defines a unit conversion object used by UnitConversionCollection.
	/// </summary>
	[Guid("F1DB0AE0-7005-4679-B4D2-B74083C682DE")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUnitConversion {
		/// <summary>
		/// ID of the unit to convert from.
		/// </summary>
		int FromUnitId { get; }

		/// <summary>
		/// ID of the unit to convert to.
		/// </summary>
		int ToUnitId { get; }

		/// <summary>
		/// Conversion factor between the units.
		/// </summary>
		double Factor { get; }
	}
}
