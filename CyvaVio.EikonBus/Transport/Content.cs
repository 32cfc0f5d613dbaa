namespace CyvaVio.EikonBus.Transport
{
    /// <summary>
    /// What a <see cref="Call"/> carries.
    /// </summary>
    internal enum Content
    {
        CcNone,
        CcData,
        CcControl
    }
}
