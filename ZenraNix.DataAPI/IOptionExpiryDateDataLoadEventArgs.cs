namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents arguments for OptionList load event.
    /// </summary>
    internal interface IOptionExpiryDateDataLoadEventArgs
    {
        /// <summary>
        /// Gets the data that has been loaded.
        /// </summary>
        IOptionExpiryDateCollection Data { get; }
    }
}
