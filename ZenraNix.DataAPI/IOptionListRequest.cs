using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent Option list Request.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("9E7BB574-4895-4D7F-A228-2E784F46B6AB")]
    public interface IOptionListRequest
    {
        /// <summary>
        /// Gets or sets the instrument Symbol.
        /// </summary>
        string Symbol { get; set; }

        /// <summary>
        /// Gets or sets the start datetime for option expiration date.
        /// If listing all options, the value should be DateTime.MinValue.
        /// </summary>
        DateTime ExpiryStart { get; set; }

        /// <summary>
        /// Gets or sets the end datetime for option expiration date.
        /// If listing all options, the value should be DateTime.MaxValue.
        /// </summary>
        DateTime ExpiryEnd { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of records to be returned.
        /// </summary>
        int Top { get; set; }


        /// <summary>
        /// Gets the maximum value allowed for Top.
        /// </summary>
        int MAX_TOP_VALUE { get;}


        /// <summary>
        /// Gets or sets the number of preceding records to skip.
        /// </summary>
        int Skip { get; set; }

        /// <summary>
        /// Gets the maximum number of records that are allowed in the response.
        /// </summary>
        int MAX_RECORDS { get; }

        /// <summary>
        /// Gets or sets the IOptionListRequestContext
        /// </summary>
        IOptionListRequestContext RequestContext { get; set; }

        /// <summary>
        /// Clone the IOptionListRequest object.
        /// </summary>
        /// <returns></returns>
        IOptionListRequest Clone();
    }
}
