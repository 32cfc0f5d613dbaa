using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("39B11DF3-F29B-43D6-8A6E-BBF4BD731771"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.ExchangeDataLoadEventArgs"), ComVisible(true)]
	[DataContract, KnownType(typeof(ExchangeCollection))]
	public class ExchangeDataLoadEventArgs : IExchangeDataLoadEventArgs
	{
		[DataMember]
		public IExchangeCollection Data
		{
			get;
			private set;
		}

		internal ExchangeDataLoadEventArgs(IExchangeCollection data)
		{
			this.Data = data;
		}
	}
}
