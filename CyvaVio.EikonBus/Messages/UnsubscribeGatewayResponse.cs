namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// The server's acknowledgement of a <see cref="UnsubscribeGatewayRequest"/>.
    /// </summary>
    internal class UnsubscribeGatewayResponse : ControlMessage
    {
        public UnsubscribeGatewayResponse() : base(ControlMessageType.CmtUnsubscribeGatewayResponse)
        {
        }
    }
}
