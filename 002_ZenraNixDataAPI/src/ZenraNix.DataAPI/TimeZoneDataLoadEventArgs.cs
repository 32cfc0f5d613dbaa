namespace ZenraNix.DataAPI
{
    using System.Runtime.Serialization;

    [DataContract]
    [KnownType(typeof(TimeZoneCollection))]
    internal class TimeZoneDataLoadEventArgs : ITimeZoneDataLoadEventArgs
    {
        internal TimeZoneDataLoadEventArgs(ITimeZoneCollection data)
        {
            this.Data = data;
        }

        [DataMember]
        public ITimeZoneCollection Data { get; private set; }
    }
}
