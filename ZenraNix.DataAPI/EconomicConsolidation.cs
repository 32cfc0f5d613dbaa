using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Enumeration of economic data consolidation options
    /// </summary>
    [Guid("820437CA-58E0-49A3-8705-2E522EF5548F")]
    [ComVisible(true)]
    [DataContract]
    public enum EconomicConsolidation
    {
        /// <summary>
        /// No constolidation
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// Last value only.
        /// </summary>
        [EnumMember]
        Last,

        /// <summary>
        /// Summation of data
        /// </summary>
        [EnumMember]
        Sum,
    }
}
