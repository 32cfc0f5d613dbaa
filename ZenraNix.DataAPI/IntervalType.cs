/*
 * Serializable, COM-visible enum of bar interval kinds. Its values start at 1, so a
 * zero-initialized IntervalType is not one of the named members.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Defines how Time Series bars are created.
    /// </summary>
    [ComVisible(true)]
    [Guid("656ED58E-07AA-4D35-8E82-BCE855A02AA0")]
    [DataContract]
    public enum IntervalType
    {
        [EnumMember]
        Tick = 1,
        [EnumMember]
        Minute = 2,
        [EnumMember]
        Daily = 3,
        [EnumMember]
        Weekly = 4,
        [EnumMember]
        Monthly = 5,
        [EnumMember]
        Quarterly = 6,
        [EnumMember]
        Yearly = 7
    }
}
