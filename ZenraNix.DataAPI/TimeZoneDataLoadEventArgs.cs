using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("0368E0DB-B4B8-4DE4-B48A-FB8393597E2E"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.TimeZoneDataLoadEventArgs"), ComVisible(true)]
	[DataContract, KnownType(typeof(TimeZoneCollection))]
	public class TimeZoneDataLoadEventArgs : ITimeZoneDataLoadEventArgs
	{
		[DataMember]
		public ITimeZoneCollection Data
		{
			get;
			private set;
		}

		internal TimeZoneDataLoadEventArgs(ITimeZoneCollection data)
		{
			this.Data = data;
		}
	}
}
