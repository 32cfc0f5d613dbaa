using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("1D8E1AAD-AD8E-4DCD-A989-15519D18CC36"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.Exchange"), ComVisible(true)]
	[DataContract]
	public class Exchange : IExchange
	{
		[DataMember]
		public string ShortName
		{
			get;
			private set;
		}

		[DataMember]
		public string LongName
		{
			get;
			private set;
		}

		[DataMember]
		public string Suffix
		{
			get;
			private set;
		}

		internal Exchange(string shortName, string longName, string suffix)
		{
			this.ShortName = shortName;
			this.LongName = longName;
			this.Suffix = suffix;
		}
	}
}
