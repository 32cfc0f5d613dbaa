namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [DataContract]
    [Guid("1134FF21-6DEE-4D52-B283-9B50FBF5DCF2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.Holiday")]
    public class Holiday : IHoliday
    {
        internal Holiday(DateTime start, DateTime end, bool isFullDay)
        {
            this.Start = start;
            this.End = end;
            this.IsFullDay = isFullDay;
        }

        [DataMember]
        public DateTime Start { get; private set; }

        [DataMember]
        public DateTime End { get; private set; }

        [DataMember]
        public bool IsFullDay { get; private set; }
    }
}
