using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent Option list Response.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("342595D2-4B57-461E-BF7D-246BCEC29C79")]
    public interface IOptionListResponse
    {
        /// <summary>
        /// Gets the IOptionItemCollection.
        /// </summary>
        IOptionItemCollection OptionList { get; }

        /// <summary>
        /// Gets the TotalRecords in the database for the Underlying symbol.
        /// </summary>
        int TotalRecords { get; }
    }
}
