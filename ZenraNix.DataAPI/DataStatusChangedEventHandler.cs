namespace ZenraNix.DataAPI
{
    /// <summary>
    /// The status changed event handler.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    public delegate void DataStatusChangedEventHandler(object sender, IDataStatusChangedEventArgs e);
}
