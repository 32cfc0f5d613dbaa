using System;
using System.Threading;
using CyvaVio.EikonBus.Transport;
using UnhandledExceptionEventArgs = CyvaVio.EikonBus.Transport.UnhandledExceptionEventArgs;

namespace CyvaVio.EikonBus.Client
{
    // One end point on a server's channel; a gateway carries its calls

    internal class Channel
    {
        private static int idGenerator;

        public Channel(string serverName, string channelName)
        {
            ServerName = serverName;
            ChannelName = channelName;
            Id = Interlocked.Increment(ref idGenerator);
        }

        public string ServerName { get; private set; }
        public string ChannelName { get; private set; }
        public int Id { get; private set; }

        // Answers a request sent on the channel; returns null when this end point has no answer
        public Func<byte[], byte[]> SyncMessageHandler { get; set; }

        public event EventHandler<AsyncMessageEventArgs> AsyncMessageReceived;
        public event EventHandler<PipeClosedEventArgs> Closed;
        public event EventHandler<UnhandledExceptionEventArgs> UnhandledException;

        public void ProcessAsyncMessage(byte[] data)
        {
            var handler = AsyncMessageReceived;
            if (handler != null)
            {
                handler(this, new AsyncMessageEventArgs(data));
            }
        }

        public bool ProcessSyncMessage(byte[] data, out byte[] response)
        {
            var handler = SyncMessageHandler;
            response = handler != null ? handler(data) : null;
            return response != null;
        }

        public void ProcessCloseEvent(string reason)
        {
            var handler = Closed;
            if (handler != null)
            {
                handler(this, new PipeClosedEventArgs(reason));
            }
        }

        public void ProcessUnhandledExceptionEvent(UnhandledExceptionEventArgs args)
        {
            var handler = UnhandledException;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
