using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Data Unit.
	/// </summary>
	[Guid("13097D07-986B-46E8-956F-5F8A9016A1D1")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUnit {
		/// <summary>
		/// Unique ID returned by the services layer. This ID is used for unit conversions.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Unit category.
		/// </summary>
		UnitCategory Category { get; }

		/// <summary>
		/// Long name of the unit (e.g. $ per Lb, Indexed, Cubic Meters).
		/// </summary>
		string LongName { get; }

		/// <summary>
		/// Short name of the unit (e.g. $LB, IND, m3).
		/// </summary>
		string ShortName { get; }

		/// <summary>
		/// Base ID of the base unit this unit can convert to (i.e. if this unit =
		/// 2 Years, and 1 year is the base unit, then the base id will be the id of 1 year).
		/// </summary>
		int BaseId { get; }

		/// <summary>
		/// Base factor to convert the unit to its base type.
		/// </summary>
		double BaseConversionFactor { get; }
	}

}
