namespace ZenraNix.DataAPI
{
    /// <summary>
    /// The exchange data load event handler.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    internal delegate void ExchangeDataLoadEventHandler(object sender, IExchangeDataLoadEventArgs e);
}
