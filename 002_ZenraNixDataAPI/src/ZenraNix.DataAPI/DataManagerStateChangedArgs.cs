using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0E3C6A57-8B0A-4E55-9C1E-3F5A2D7C9B21")]
    public class DataManagerStateChangedArgs : IDataManagerStateChangedArgs
    {
        internal DataManagerStateChangedArgs(DataManagerState state, IDataAccessException exception = null)
        {
            State = state;
            Exception = exception;
        }

        public DataManagerState State { get; private set; }

        public IDataAccessException Exception { get; private set; }
    }
}
