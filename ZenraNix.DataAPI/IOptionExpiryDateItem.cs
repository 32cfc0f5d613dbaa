using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent the option expiration date.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("ACBAF78E-4142-4795-87C1-966EE97F1147")]
    public interface IOptionExpiryDateItem
    {
        /// <summary>
        /// The Expiration Date on which the option will expire.
        /// </summary>
        DateTime ExpiryDate { get; }

        /// <summary>
        /// Gets the number of option items in the collection.
        /// </summary>
        int Count { get; }
    }

}
