using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.ChainDataLoadEventArgs")]
	[Guid("8413B401-2F23-45E7-8566-3141F8B0771F")]
	[DataContract]
	[KnownType(typeof(ChainItem))]
	public class ChainDataLoadEventArgs : IChainDataLoadEventArgs
	{
		internal ChainDataLoadEventArgs(IChainItem chainItem, ChainUpdateType updateType)
		{
			Data = chainItem;
			UpdateType = updateType;
		}

		[DataMember]
		public IChainItem Data { get; private set; }

		[DataMember]
		public ChainUpdateType UpdateType { get; private set; }
	}
}
