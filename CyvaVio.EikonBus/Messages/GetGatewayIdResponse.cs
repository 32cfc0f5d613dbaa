using System.IO;

namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// The gateway id the server gave: int32 GatewayId.
    /// </summary>
    internal class GetGatewayIdResponse : ControlMessage
    {
        public GetGatewayIdResponse() : base(ControlMessageType.CmtGetGatewayIdResponse)
        {
        }

        public int GatewayId { get; set; }

        protected override void SerializeFields(Stream outputStream)
        {
            new BinaryWriter(outputStream).Write(GatewayId);
        }

        protected override void DeserializeFields(Stream inputStream)
        {
            GatewayId = new BinaryReader(inputStream).ReadInt32();
        }
    }
}
