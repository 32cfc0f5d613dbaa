namespace ZenraNix.DataAPI
{
    internal delegate void CurrencyDataLoadEventHandler(object sender, ICurrencyDataLoadEventArgs e);
}
