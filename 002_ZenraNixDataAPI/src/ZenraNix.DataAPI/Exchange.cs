namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [DataContract]
    [Guid("1D8E1AAD-AD8E-4DCD-A989-15519D18CC36")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.Exchange")]
    public class Exchange : IExchange
    {
        internal Exchange(string shortName, string longName, string suffix)
        {
            this.ShortName = shortName;
            this.LongName = longName;
            this.Suffix = suffix;
        }

        [DataMember]
        public string ShortName { get; private set; }

        [DataMember]
        public string LongName { get; private set; }

        [DataMember]
        public string Suffix { get; private set; }
    }
}
