namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// Asks the server for this gateway's id.
    /// </summary>
    internal class GetGatewayIdRequest : ControlMessage
    {
        public GetGatewayIdRequest() : base(ControlMessageType.CmtGetGatewayIdRequest)
        {
        }
    }
}
