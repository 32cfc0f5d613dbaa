using System.IO;
using CyvaVio.EikonBus.Tools;

namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// Asks the server to subscribe this gateway to a channel: WString ChannelName.
    /// </summary>
    internal class SubscribeGatewayRequest : ControlMessage
    {
        public SubscribeGatewayRequest() : base(ControlMessageType.CmtSubscribeGatewayRequest)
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
