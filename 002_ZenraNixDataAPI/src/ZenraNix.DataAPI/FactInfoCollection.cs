namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [DataContract]
    [KnownType(typeof(FactInfo))]
    [Guid("7C7BA03B-9B66-4A71-8772-B38F13DDD63E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.FactInfoCollection")]
    public class FactInfoCollection : ReadOnlyCollection<IFactInfo>, IFactInfoCollection
    {
        internal FactInfoCollection(IFactInfo[] items)
            : base(items)
        {
        }
    }
}
