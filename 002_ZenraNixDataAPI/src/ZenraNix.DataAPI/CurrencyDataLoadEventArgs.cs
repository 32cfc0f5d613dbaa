namespace ZenraNix.DataAPI
{
    using System.Runtime.Serialization;

    [DataContract]
    [KnownType(typeof(CurrencyCollection))]
    internal class CurrencyDataLoadEventArgs : ICurrencyDataLoadEventArgs
    {
        internal CurrencyDataLoadEventArgs(ICurrencyCollection data)
        {
            this.Data = data;
        }

        [DataMember]
        public ICurrencyCollection Data { get; private set; }
    }
}
