using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Enumeration of display unit types.
    /// </summary>
    [DataContract]
    [ComVisible(true)]
    [Guid("9B574685-3FBA-4C38-B4DB-AC1DE3924C44")]
    public enum DisplayUnitType
    {        
        /// <summary>
        /// Unkown unit.
        /// </summary>
        [EnumMember]
        Unknown,
        
        /// <summary>
        /// Fractional units as 1/32s, 1/64s etc.
        /// </summary>
        [EnumMember]
        Fraction,
        
        /// <summary>
        /// Decimal units as $, million etc.
        /// </summary>
        [EnumMember]
        Decimal,
    }
}
