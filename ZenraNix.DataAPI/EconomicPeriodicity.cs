using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Enumeration of Economic data periodicity
    /// </summary>
    [DataContract]
    [ComVisible(true)]
    [Guid("D955AF31-C61E-4BA2-9A9E-75BD0299F6DA")]
    public enum EconomicPeriodicity
    {
        /// <summary>
        /// No periodicity
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// Weekly data
        /// </summary>
        [EnumMember]
        Weekly,

        /// <summary>
        /// Monthly data
        /// </summary>
        [EnumMember]
        Monthly,
        
        /// <summary>
        /// Quarterly data
        /// </summary>
        [EnumMember]
        Quarterly,

        /// <summary>
        /// Yearly data
        /// </summary>
        [EnumMember]
        Yearly,
    }
}
