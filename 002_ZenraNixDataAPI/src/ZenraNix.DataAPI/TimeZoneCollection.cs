namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [DataContract]
    [KnownType(typeof(TimeZoneInfo))]
    [Guid("07A3A55F-B948-409D-B091-789D2F6299F1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.TimeZoneCollection")]
    public class TimeZoneCollection : ReadOnlyCollection<ITimeZoneInfo>, ITimeZoneCollection
    {
        internal TimeZoneCollection(ITimeZoneInfo[] items)
            : base(items)
        {
        }
    }
}
