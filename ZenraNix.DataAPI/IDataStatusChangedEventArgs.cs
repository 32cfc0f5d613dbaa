using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents status changed event arguments.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("70574CB6-131C-4FE0-9944-87B8F08C34FF")]
    public interface IDataStatusChangedEventArgs
    {
        /// <summary>
        /// Gets the data status.
        /// </summary>
        DataStatus Status { get; }
    }
}
