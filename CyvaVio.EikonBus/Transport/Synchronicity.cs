namespace CyvaVio.EikonBus.Transport
{
    /// <summary>
    /// Whether a <see cref="Call"/> is posted or waits for a response.
    /// </summary>
    internal enum Synchronicity
    {
        CsNone,
        CsOneWayAsynchronousCall,
        CsRequestResponseSynchronousCall
    }
}
