using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// The chart variable data type.
    /// </summary>
    [Guid("D0E4BBB0-371A-48A8-82DD-A259FE5C9C1E")]
    [ComVisible(true)]
    [DataContract]
    public enum DataType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        [EnumMember]
        Unknown,
        
        /// <summary>
        /// Date/ Time type
        /// </summary>
        [EnumMember]
        DateTime,
        
        /// <summary>
        /// Double type
        /// </summary>
        [EnumMember]
        Double,
        
        /// <summary>
        /// String type
        /// </summary>
        [EnumMember]
        String,
        
        /// <summary>
        /// Integer type
        /// </summary>
        [EnumMember]
        Integer,
        
        /// <summary>
        /// Long type
        /// </summary>
        [EnumMember]
        Long,
        
        /// <summary>
        /// Time span type
        /// </summary>
        [EnumMember]
        TimeSpan,
    }
}
