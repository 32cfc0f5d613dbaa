using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Specifies the way in which a Time Series was updated.
    /// See the remarks below for more details.
    /// </summary>
    [ComVisible(true)]
    [Guid("46E632C1-3929-42FC-9454-9E2A199D48D6")]
    [DataContract]
    public enum TimeSeriesUpdateType
    {
        /// <summary>
        /// Specifies that the Time Series was updated.
        /// </summary>
        [EnumMember]
        Update,

        /// <summary>
        /// Specifies that the Time Series was appended with new data.
        /// </summary>
        [EnumMember]
        Append
    }
}
