namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents arguments for quality of service load event
    /// </summary>
    internal interface IQoSDataLoadEventArgs
    {
        /// <summary>
        /// Gets the data that has been loaded
        /// </summary>
        IQoSResponse Data { get; }
    }
}
