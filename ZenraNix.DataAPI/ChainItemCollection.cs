using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.ChainItemCollection")]
	[Guid("E46D47CA-967C-44C4-96B8-989C21810FC2")]
	public class ChainItemCollection : ReadOnlyCollection<IChainItem>, IChainItemCollection
	{
		internal ChainItemCollection(IChainItem[] items) : base(items) { }
	}
}
