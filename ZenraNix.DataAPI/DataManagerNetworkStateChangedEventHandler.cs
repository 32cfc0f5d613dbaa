namespace ZenraNix.DataAPI
{
    public delegate void DataManagerNetworkStateChangedEventHandler(object sender, IDataManagerNetworkStateChangedArgs e);
}
