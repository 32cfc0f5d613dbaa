/*
 * Serializable COM enum naming what a numeric value measures: Unknown is 0 and the rest follow
 * implicitly, from Discount = 1 to Yield = 7. Inside this namespace, an unqualified ValueType
 * resolves to this enum rather than System.ValueType.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI {
    [ComVisible(true)]
    [Guid("F2CB6108-0511-46BF-ACA0-FF77F7705EC7")]
    [DataContract]
    public enum ValueType {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Discount,
        [EnumMember]
        OpenInterest,
        [EnumMember]
        Price,
        [EnumMember]
        Rate,
        [EnumMember]
        Turnover,
        [EnumMember]
        Volume,
        [EnumMember]
        Yield
    }
}
