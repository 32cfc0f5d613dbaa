namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [DataContract]
    [KnownType(typeof(EconomicAgencyCollection))]
    [Guid("DFCE86DC-6949-4A86-903B-28818320DC18")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.EconomicData")]
    public class EconomicData : IEconomicData
    {
        internal EconomicData(int baseYear, EconomicPeriodicity period, EconomicConsolidation consolidation, IEconomicAgencyCollection agencies)
        {
            this.BaseYear = baseYear;
            this.Period = period;
            this.Consolidation = consolidation;
            this.Agencies = agencies;
        }

        [DataMember]
        public int BaseYear { get; private set; }

        [DataMember]
        public EconomicPeriodicity Period { get; private set; }

        [DataMember]
        public EconomicConsolidation Consolidation { get; private set; }

        [DataMember]
        public IEconomicAgencyCollection Agencies { get; private set; }
    }
}
