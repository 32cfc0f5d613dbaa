using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("07A3A55F-B948-409D-B091-789D2F6299F1"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.TimeZoneCollection"), ComVisible(true)]
	[DataContract, KnownType(typeof(TimeZoneInfo))]
	public class TimeZoneCollection : ReadOnlyCollection<ITimeZoneInfo>, ITimeZoneCollection
	{
		internal TimeZoneCollection(ITimeZoneInfo[] items) : base(items)
		{
		}
	}
}
