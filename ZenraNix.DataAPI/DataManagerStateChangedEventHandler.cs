namespace ZenraNix.DataAPI
{
    public delegate void DataManagerStateChangedEventHandler(object sender, IDataManagerStateChangedArgs e);
}
