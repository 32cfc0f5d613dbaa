using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("D486C813-E776-47B8-B4A7-0799D9610806"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.ExchangeCollection"), ComVisible(true)]
	[DataContract, KnownType(typeof(Exchange))]
	public class ExchangeCollection : ReadOnlyCollection<IExchange>, IExchangeCollection
	{
		internal ExchangeCollection(IExchange[] items) : base(items)
		{
		}
	}
}
