using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Enumeration of days of the week
    /// </summary>
    [ComVisible(true)]
    [DataContract]
    [Guid("C79F1FF1-9FB1-4CCA-9766-993C9F7F3821")]
    public enum DayOfWeek
    {
        /// <summary>
        /// Saturday
        /// </summary>
        [EnumMember]
        Saturday,
        
        /// <summary>
        /// Sunday
        /// </summary>
        [EnumMember]
        Sunday,
        
        /// <summary>
        /// Monday
        /// </summary>
        [EnumMember]
        Monday,
        
        /// <summary>
        /// Tuesday
        /// </summary>
        [EnumMember]
        Tuesday,
        
        /// <summary>
        /// Wednesday
        /// </summary>
        [EnumMember]
        Wednesday,
        
        /// <summary>
        /// Thursday
        /// </summary>
        [EnumMember]
        Thursday,
        
        /// <summary>
        /// Friday
        /// </summary>
        [EnumMember]
        Friday,
    }
}
