using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("412C79C4-EEFA-4FF5-B5B5-FE0A6A844BDE"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.CurrencyCollection"), ComVisible(true)]
	[DataContract, KnownType(typeof(Currency))]
	public class CurrencyCollection : ReadOnlyCollection<ICurrency>, ICurrencyCollection
	{
		internal CurrencyCollection(ICurrency[] items) : base(items)
		{
		}
	}
}
