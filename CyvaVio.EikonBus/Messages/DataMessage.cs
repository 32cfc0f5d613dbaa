using CyvaVio.EikonBus.Transport;

namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// Application data sent on a channel.
    /// </summary>
    internal class DataMessage : Message
    {
        public override Content Content
        {
            get { return Content.CcData; }
        }

        public byte[] Data { get; set; }
    }
}
