using CyvaVio.EikonBus.Transport;

namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// The payload of a <see cref="Call"/>.
    /// </summary>
    internal abstract class Message
    {
        public abstract Content Content { get; }
    }
}
