namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [DataContract]
    [Guid("D1CBA97C-C3E7-4967-958A-3C9ABA87869D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.DisplayUnit")]
    public class DisplayUnit : IDisplayUnit
    {
        internal DisplayUnit(DisplayUnitType type, double value)
        {
            this.Type = type;
            this.Value = value;
        }

        [DataMember]
        public DisplayUnitType Type { get; private set; }

        [DataMember]
        public double Value { get; private set; }
    }
}
