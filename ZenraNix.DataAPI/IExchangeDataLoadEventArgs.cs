namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents arguments for exchange load event.
    /// </summary>
    internal interface IExchangeDataLoadEventArgs
    {
        /// <summary>
        /// Gets the data that has been loaded.
        /// </summary>
        IExchangeCollection Data { get; }
    }
}
