namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent arguments for OptionList load event.
    /// </summary>
    internal interface IOptionListDataLoadEventArgs
    {
        /// <summary>
        /// Gets the Response received for the Option list request.
        /// </summary>
        IOptionListResponse Data { get; }
    }

}
