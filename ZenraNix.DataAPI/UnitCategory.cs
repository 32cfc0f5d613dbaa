/*
 * Serializable COM enum that groups measurement units by category, with explicit values from None
 * = 0 through Unit = 9, where None is the zero default.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    [ComVisible(true)]
    [Guid("1AA447DC-3B33-487A-81F7-9F472A0FF443")]
    [DataContract]
    public enum UnitCategory
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Volume = 1,
        [EnumMember]
        Weight = 2,
        [EnumMember]
        Length = 3,
        [EnumMember]
        Energy = 4,
        /// <summary>
        /// CubicMeterPerDay is a flow rate, listed here as its own category alongside plain Volume.
        /// </summary>
        [EnumMember]
        CubicMeterPerDay = 5,
        [EnumMember]
        Index = 6,
        [EnumMember]
        Time = 7,
        [EnumMember]
        Percent = 8,
        [EnumMember]
        Unit = 9
    }
}
