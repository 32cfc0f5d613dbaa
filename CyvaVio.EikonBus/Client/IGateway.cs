using System.Collections.Generic;
using CyvaVio.EikonBus.Messages;

namespace CyvaVio.EikonBus.Client
{
    // What a gateway does for its channels

    internal interface IGateway
    {
        bool Connect(Channel channel, int timeoutMs);

        void Disconnect(Channel channel);

        bool IsConnectedToServer(string serverName);

        void Subscribe(Channel channel);

        void Unsubscribe(Channel channel);

        List<string> GetChannelsList(string serverName);

        void PostDataMessage(Channel channel, DataMessage message);

        bool SendDataMessage(Channel channel, DataMessage message, out byte[] response, int timeoutMs);
    }
}
