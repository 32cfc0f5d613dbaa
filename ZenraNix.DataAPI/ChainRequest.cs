using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using ZenraNix.DataAPI.COM;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.ChainRequest")]
	[Guid("E6AE24F5-3356-4930-BBFD-FC89AB123363")]
	[DataContract]
	public class ChainRequest : ObjectSafety, IChainRequest
	{
		[DataMember]
		public string Symbol { get; set; }
	}
}
