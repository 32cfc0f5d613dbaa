/*
 * Serializable COM enum that classifies a trading session as normal, pre-market or post-market,
 * with Undefined as the zero default.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    [ComVisible(true)]
    [Guid("6E12AA56-5343-4781-932C-A335E88262B4")]
    [DataContract]
    public enum SessionClassification
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Normal = 1,
        [EnumMember]
        PreMarket = 2,
        [EnumMember]
        PostMarket = 3
    }
}
