/*
 * Network availability states; Initial is 0, so it is an unset field's value.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    [ComVisible(true), Guid("E9E4F4FD-4305-4704-BBEE-62743643AB78")]
    public enum DataManagerNetworkState
    {
        Initial,
        Available,
        Unavailable
    }
}
