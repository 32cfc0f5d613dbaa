namespace ZenraNix.DataAPI
{
    using System.Runtime.Serialization;

    [DataContract]
    [KnownType(typeof(ExchangeCollection))]
    internal class ExchangeDataLoadEventArgs : IExchangeDataLoadEventArgs
    {
        internal ExchangeDataLoadEventArgs(IExchangeCollection data)
        {
            this.Data = data;
        }

        [DataMember]
        public IExchangeCollection Data { get; private set; }
    }
}
