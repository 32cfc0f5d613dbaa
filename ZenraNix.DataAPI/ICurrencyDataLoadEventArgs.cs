namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents arguments for currency load event.
    /// </summary>
    internal interface ICurrencyDataLoadEventArgs
    {
        /// <summary>
        /// Gets the data that has been loaded.
        /// </summary>
        ICurrencyCollection Data { get; }
    }
}
