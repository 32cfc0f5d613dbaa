/*
 * Flag enum that selects which bar fields apply; each field has its own bit, so fields combine
 * with OR.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    [ComVisible(true)]
    [Guid("AE3BC999-27CD-4254-858C-E6E5040EDB03")]
    [Flags]
    [DataContract]
    public enum TimeSeriesFact
	{
        [EnumMember]
		Open = 0x01,
        [EnumMember]
		High = 0x02,
        [EnumMember]
		Low = 0x04,
        [EnumMember]
		Last = 0x08,
        [EnumMember]
		Volume = 0x10,
        /// <summary>
        /// All is 0x1F (1+2+4+8+16 = 31), with every field set.
        /// </summary>
        [EnumMember]
		All = Open|High|Low|Last|Volume
	};
}
