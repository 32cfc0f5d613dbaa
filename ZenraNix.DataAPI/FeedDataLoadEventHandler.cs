namespace ZenraNix.DataAPI
{
    /// <summary>
    /// The event handler for feed data load event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    public delegate void FeedDataLoadEventHandler(object sender, IFeedDataLoadEventArgs e);
}
