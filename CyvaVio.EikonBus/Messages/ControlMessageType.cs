namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// The kinds of <see cref="ControlMessage"/>.
    /// </summary>
    internal enum ControlMessageType
    {
        CmtControlMessage,
        CmtGetGatewayIdRequest,
        CmtGetGatewayIdResponse,
        CmtSubscribeGatewayRequest,
        CmtSubscribeGatewayResponse,
        CmtUnsubscribeGatewayRequest,
        CmtUnsubscribeGatewayResponse,
        CmtGetChannelsListRequest,
        CmtGetChannelsListResponse
    }
}
