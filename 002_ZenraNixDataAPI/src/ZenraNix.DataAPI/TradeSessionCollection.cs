namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [DataContract]
    [Guid("2E0BB48E-CBF5-4C1F-9371-BD2018DEBF3A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.TradeSessionCollection")]
    public class TradeSessionCollection : ReadOnlyCollection<ITradeSession>, ITradeSessionCollection
    {
        internal TradeSessionCollection(ITradeSession[] items)
            : base(items)
        {
        }
    }
}
