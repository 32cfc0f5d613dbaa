/*
 * Read-only collection of trading session segments, exposed to COM and to data-contract
 * serialization; the KnownType entry lets the serializer handle TradeSessionSegment items held
 * behind the ITradeSessionSegment interface.
 */
namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using ZenraNix.DataAPI;

    /// <summary>
    /// Defines a collection of <see cref="ZenraNix.DataAPI.ITradeSessionSegment">trading sessions</see>.
    /// </summary>
    [ComVisible(true)]
    [DataContract]
    [KnownType(typeof(TradeSessionSegment))]
    [Guid("731E0942-CD80-4066-8232-147E06A2F7D4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.TradeSessionSegmentCollection")]
    public class TradeSessionSegmentCollection : ReadOnlyCollection<ITradeSessionSegment>, ITradeSessionSegmentCollection
    {
        /// <summary>
        /// Hands the array to the ReadOnlyCollection base; the constructor is internal, so
        /// instances are created by code in this library.
        /// </summary>
        internal TradeSessionSegmentCollection(ITradeSessionSegment[] items)
            : base(items)
        {
        }
    }
}
