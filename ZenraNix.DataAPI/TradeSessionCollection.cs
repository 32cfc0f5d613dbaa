using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("2E0BB48E-CBF5-4C1F-9371-BD2018DEBF3A"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.TradeSessionCollection"), ComVisible(true)]
	[DataContract]
	public class TradeSessionCollection : ReadOnlyCollection<ITradeSession>, ITradeSessionCollection
	{
		internal TradeSessionCollection(ITradeSession[] items) : base(items)
		{
		}
	}
}
