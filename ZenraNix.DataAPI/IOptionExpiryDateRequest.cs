using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent option expiry date Request.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("05BE4F1C-C04F-4750-8AA1-C7BB93D018D2")]
    public interface IOptionExpiryDateRequest
    {
        /// <summary>
        /// Gets or sets the instrument Symbol.
        /// </summary>
        string Symbol { get; set; }

        /// <summary>
        /// Clones the IOptionExpiryDateRequest instance.
        /// </summary>
        /// <returns>An instance containing a copy of the option expiry date request information.</returns>
        IOptionExpiryDateRequest Clone();

        /// <summary>
        /// Gets or sets the IOptionListRequestContext required for the request.
        /// </summary>
        IOptionListRequestContext RequestContext { get; set; }
    }
}
