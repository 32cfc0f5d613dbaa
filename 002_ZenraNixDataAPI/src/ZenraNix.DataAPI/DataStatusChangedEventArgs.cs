using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9A1D5E33-6C2B-4F7A-8E4D-2B6C8F0A1D35")]
    public class DataStatusChangedEventArgs : IDataStatusChangedEventArgs
    {
        internal DataStatusChangedEventArgs(DataStatus status)
        {
            Status = status;
        }

        public DataStatus Status { get; private set; }
    }
}
