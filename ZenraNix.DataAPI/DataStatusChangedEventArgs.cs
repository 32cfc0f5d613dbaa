using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[Guid("9A1D5E33-6C2B-4F7A-8E4D-2B6C8F0A1D35"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	public class DataStatusChangedEventArgs : IDataStatusChangedEventArgs
	{
		public DataStatus Status
		{
			get;
			private set;
		}

		internal DataStatusChangedEventArgs(DataStatus status)
		{
			this.Status = status;
		}
	}
}
