using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    /// <summary>
	/// Sets the option type: call or put.
    /// </summary>
    [ComVisible(true)]
    [Guid("96425404-D55C-4318-B0C8-D40569709205")]
    [DataContract]
    public enum OptionType
    {
        /// <summary>
        /// Put is 0, so an unset OptionType field defaults to Put.
        /// </summary>
        [EnumMember]
        Put = 0,
        [EnumMember]
        Call = 1
    }
}
