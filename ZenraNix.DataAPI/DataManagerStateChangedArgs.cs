using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[Guid("0E3C6A57-8B0A-4E55-9C1E-3F5A2D7C9B21"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	public class DataManagerStateChangedArgs : IDataManagerStateChangedArgs
	{
		public DataManagerState State
		{
			get;
			private set;
		}

		public IDataAccessException Exception
		{
			get;
			private set;
		}

		internal DataManagerStateChangedArgs(DataManagerState state, IDataAccessException exception = null)
		{
			this.State = state;
			this.Exception = exception;
		}
	}
}
