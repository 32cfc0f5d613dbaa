namespace CyvaVio.EikonBus.Transport
{
    /// <summary>
    /// Whether a <see cref="Call"/> is a request or a response.
    /// </summary>
    internal enum Type
    {
        CtNone,
        CtRequest,
        CtResponse
    }
}
