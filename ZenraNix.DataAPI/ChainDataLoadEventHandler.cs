namespace ZenraNix.DataAPI
{
    public delegate void ChainDataLoadEventHandler(object sender, IChainDataLoadEventArgs e);

    internal delegate void CurrencyDataLoadEventHandler(object sender, ICurrencyDataLoadEventArgs e);

    public delegate void DataManagerNetworkStateChangedEventHandler(object sender, IDataManagerNetworkStateChangedArgs e);

    public delegate void DataManagerStateChangedEventHandler(object sender, IDataManagerStateChangedArgs e);
}
