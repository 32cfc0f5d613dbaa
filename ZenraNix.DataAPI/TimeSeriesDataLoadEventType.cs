using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Specifies the data load event reason for a time series subscription.
    /// See the remarks below for more details.
    /// </summary>
    [ComVisible(true)]
    [Guid("F158E748-C0DF-4E83-9900-10BA84615272")]
    [DataContract]
    public enum TimeSeriesDataLoadEventType
    {
        /// <summary>
        /// Specifies that the reason was a data load.
        /// </summary>
        [EnumMember]
        DataLoad,

        ///<summary>
        /// Specifies that the reason was an update to already-loaded data.
        /// </summary>
        [EnumMember]
        Updates
    }
}
