using System.IO;
using CyvaVio.EikonBus.Transport;

namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// A message between a gateway and the server: int32 MessageType, int64 EventHandle, then the fields of the subclass.
    /// </summary>
    internal class ControlMessage : Message
    {
        public ControlMessage(ControlMessageType messageType)
        {
            MessageType = messageType;
        }

        public override Content Content
        {
            get { return Content.CcControl; }
        }

        public ControlMessageType MessageType { get; private set; }

        public long EventHandle { get; set; }

        public void Serialize(Stream outputStream)
        {
            var binaryWriter = new BinaryWriter(outputStream);
            binaryWriter.Write((int)MessageType);
            binaryWriter.Write(EventHandle);
            SerializeFields(outputStream);
        }

        public static ControlMessage Factory(Stream inputStream)
        {
            var binaryReader = new BinaryReader(inputStream);
            var messageType = (ControlMessageType)binaryReader.ReadInt32();
            ControlMessage message;
            switch (messageType)
            {
                case ControlMessageType.CmtGetGatewayIdRequest:
                    message = new GetGatewayIdRequest();
                    break;
                case ControlMessageType.CmtGetGatewayIdResponse:
                    message = new GetGatewayIdResponse();
                    break;
                case ControlMessageType.CmtSubscribeGatewayRequest:
                    message = new SubscribeGatewayRequest();
                    break;
                case ControlMessageType.CmtSubscribeGatewayResponse:
                    message = new SubscribeGatewayResponse();
                    break;
                case ControlMessageType.CmtUnsubscribeGatewayRequest:
                    message = new UnsubscribeGatewayRequest();
                    break;
                case ControlMessageType.CmtUnsubscribeGatewayResponse:
                    message = new UnsubscribeGatewayResponse();
                    break;
                case ControlMessageType.CmtGetChannelsListRequest:
                    message = new GetChannelsListRequest();
                    break;
                case ControlMessageType.CmtGetChannelsListResponse:
                    message = new GetChannelsListResponse();
                    break;
                default:
                    message = new ControlMessage(messageType);
                    break;
            }
            message.EventHandle = binaryReader.ReadInt64();
            message.DeserializeFields(inputStream);
            return message;
        }

        protected virtual void SerializeFields(Stream outputStream)
        {
        }

        protected virtual void DeserializeFields(Stream inputStream)
        {
        }

        /// <summary>
        /// Returns a readable representation of this message.
        /// </summary>
        public override string ToString()
        {
            return string.Format("\tControlMessage {{ MessageType: {0}, EventHandle: {1} }}\n", MessageType, EventHandle);
        }
    }
}
