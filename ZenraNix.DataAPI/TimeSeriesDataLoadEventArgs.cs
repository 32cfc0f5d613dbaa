namespace ZenraNix.DataAPI
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [Guid("1B111E7D-BB4D-4CF5-AFF5-21D23E49C7E9")]
    [ProgId("ZenraNixDataAPI.TimeSeriesDataLoadEventArgs")]
    [ClassInterface(ClassInterfaceType.None)]
    [DataContract]
    [KnownType(typeof(TimeSeriesChunk))]
    [KnownType(typeof(TimeSeriesUpdateCollection))]
    public class TimeSeriesDataLoadEventArgs : EventArgs, ITimeSeriesDataLoadEventArgs
    {
        [DataMember]
        public TimeSeriesDataLoadEventType EventType { get; private set; }

        internal TimeSeriesDataLoadEventArgs(ITimeSeriesChunk chunk)
        {
            Data = chunk;
            EventType = TimeSeriesDataLoadEventType.DataLoad;
        }

        internal TimeSeriesDataLoadEventArgs(ITimeSeriesUpdateCollection updates)
        {
            Updates = updates;
            EventType = TimeSeriesDataLoadEventType.Updates;
        }

        [DataMember]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Interface is ok")]
        public ITimeSeriesChunk Data { get; private set; }

        [DataMember]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Interface is ok")]
        public ITimeSeriesUpdateCollection Updates { get; private set; }
    }
}
