using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("D1CBA97C-C3E7-4967-958A-3C9ABA87869D"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.DisplayUnit"), ComVisible(true)]
	[DataContract]
	public class DisplayUnit : IDisplayUnit
	{
		[DataMember]
		public DisplayUnitType Type
		{
			get;
			private set;
		}

		[DataMember]
		public double Value
		{
			get;
			private set;
		}

		internal DisplayUnit(DisplayUnitType type, double value)
		{
			this.Type = type;
			this.Value = value;
		}
	}
}
