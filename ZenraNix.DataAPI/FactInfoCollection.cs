using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("7C7BA03B-9B66-4A71-8772-B38F13DDD63E"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.FactInfoCollection"), ComVisible(true)]
	[DataContract, KnownType(typeof(FactInfo))]
	public class FactInfoCollection : ReadOnlyCollection<IFactInfo>, IFactInfoCollection
	{
		internal FactInfoCollection(IFactInfo[] items) : base(items)
		{
		}
	}
}
