namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// The server's acknowledgement of a <see cref="SubscribeGatewayRequest"/>.
    /// </summary>
    internal class SubscribeGatewayResponse : ControlMessage
    {
        public SubscribeGatewayResponse() : base(ControlMessageType.CmtSubscribeGatewayResponse)
        {
        }
    }
}
