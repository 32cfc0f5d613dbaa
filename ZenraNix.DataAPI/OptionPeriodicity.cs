using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Sets the option expiration periodicity.
    /// </summary>
    [ComVisible(true)]
    [Guid("4FD27599-40C0-4711-B929-34AF1A6CDB5D")]
    [DataContract]
    public enum OptionPeriodicity
    {
        /// <summary>
        /// Unknown option expiration periodicity.
        /// </summary>
        [EnumMember]
        Undefined = 0,
        /// <summary>
        /// Daily expiration date.
        /// </summary>
        [EnumMember]
        Daily = 1,
        /// <summary>
        /// Weekly expiration date.
        /// </summary>
        [EnumMember]
        Weekly = 2,
        /// <summary>
        /// Monthly expiration date.
        /// </summary>
        [EnumMember]
        Monthly = 3,
        /// <summary>
        /// Quarterly expiration date.
        /// </summary>
        [EnumMember]
        Quarterly = 4,
    }
}
