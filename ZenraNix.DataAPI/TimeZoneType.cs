/*
 * Serializable COM enum that chooses UTC (0, the default), the local zone or a custom zone.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>Time Zone options</summary>
    [ComVisible(true)]
    [Guid("4E05AC80-F358-477F-963E-C4C47C8E256E")]
    [DataContract]
    public enum TimeZoneType
    {
        [EnumMember]
        UTC = 0,
        [EnumMember]
        Local = 1,
        [EnumMember]
        Custom = 2
    }
}
