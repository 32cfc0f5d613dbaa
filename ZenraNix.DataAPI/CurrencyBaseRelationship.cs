/*
 * Lists Variable, Fraction and Multiple, exposed to COM under a fixed GUID and serializable
 * through data contracts.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    [Guid("EA9DBFAA-B30E-49AD-BC87-99C45733EA91"), ComVisible(true), DataContract]
    public enum CurrencyBaseRelationship
    {
        [EnumMember]
        Variable,
        [EnumMember]
        Fraction,
        [EnumMember]
        Multiple
    }
}
