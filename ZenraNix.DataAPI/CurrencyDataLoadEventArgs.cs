using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("7C699CC9-5133-4B94-A7C1-753A4F5B1FB4"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.CurrencyDataLoadEventArgs"), ComVisible(true)]
	[DataContract, KnownType(typeof(CurrencyCollection))]
	public class CurrencyDataLoadEventArgs : ICurrencyDataLoadEventArgs
	{
		[DataMember]
		public ICurrencyCollection Data
		{
			get;
			private set;
		}

		internal CurrencyDataLoadEventArgs(ICurrencyCollection data)
		{
			this.Data = data;
		}
	}
}
