using System;

namespace CyvaVio.EikonBus.Client
{
    // Data posted on a channel

    public class AsyncMessageEventArgs : EventArgs
    {
        public AsyncMessageEventArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }
}
