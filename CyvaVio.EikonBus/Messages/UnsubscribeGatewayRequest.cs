using System.IO;
using CyvaVio.EikonBus.Tools;

namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// Asks the server to unsubscribe this gateway from a channel: WString ChannelName.
    /// </summary>
    internal class UnsubscribeGatewayRequest : ControlMessage
    {
        public UnsubscribeGatewayRequest() : base(ControlMessageType.CmtUnsubscribeGatewayRequest)
        {
        }

        public string ChannelName { get; set; }

        protected override void SerializeFields(Stream outputStream)
        {
            WStringIo.WriteWString(outputStream, ChannelName);
        }

        protected override void DeserializeFields(Stream inputStream)
        {
            ChannelName = WStringIo.ReadWString(inputStream);
        }
    }
}
