/*
 * Three kinds of chain change (add, update, remove), visible to COM and serializable as data
 * contract members.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    [ComVisible(true), Guid("FA84F205-F6C5-4840-8AD1-B3C02A6E433F"), DataContract]
    public enum ChainUpdateType
    {
        [EnumMember]
        Add,
        [EnumMember]
        Update,
        [EnumMember]
        Remove
    }
}
