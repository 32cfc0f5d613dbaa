namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [DataContract]
    [Guid("6E44C86F-A161-4FB9-BA92-2DA4783C93D7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.EconomicAgency")]
    public class EconomicAgency : IEconomicAgency
    {
        internal EconomicAgency(bool isPreliminary, int preliminaryId, string name)
        {
            this.IsPreliminary = isPreliminary;
            this.PreliminaryId = preliminaryId;
            this.Name = name;
        }

        [DataMember]
        public bool IsPreliminary { get; private set; }

        [DataMember]
        public int PreliminaryId { get; private set; }

        [DataMember]
        public string Name { get; private set; }
    }
}
