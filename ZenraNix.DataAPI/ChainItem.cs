using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.ChainItem")]
	[Guid("837C1189-1CE1-4572-A695-BE8439B72EA4")]
	[DataContract]
	public class ChainItem : IChainItem
	{
		internal ChainItem(string symbol, int index)
		{
			Symbol = symbol;
			Index = index;
		}

		[DataMember]
		public string Symbol { get; private set; }

		[DataMember]
		public int Index { get; private set; }
	}
}
