using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("A6AB4A99-1FCD-4679-916A-3DD239B07489"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.HolidayCollection"), ComVisible(true)]
	[DataContract, KnownType(typeof(Holiday))]
	public class HolidayCollection : ReadOnlyCollection<IHoliday>, IHolidayCollection
	{
		internal HolidayCollection(IHoliday[] items) : base(items)
		{
		}
	}
}
