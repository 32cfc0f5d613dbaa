using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.DataManagerNetworkStateChangedArgs")]
	[Guid("6128DB54-80A9-4C58-A66D-1543B54C5C1C")]
	public class DataManagerNetworkStateChangedArgs : IDataManagerNetworkStateChangedArgs
	{
		internal DataManagerNetworkStateChangedArgs(DataManagerNetworkState state)
		{
			NetworkState = state;
		}

		public DataManagerNetworkState NetworkState { get; private set; }
	}
}
