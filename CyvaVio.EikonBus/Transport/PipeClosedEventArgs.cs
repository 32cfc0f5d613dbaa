using System;

namespace CyvaVio.EikonBus.Transport
{
    /// <summary>
    /// Tells that the peer closed a <see cref="Pipe"/>.
    /// </summary>
    internal class PipeClosedEventArgs : EventArgs
    {
        public PipeClosedEventArgs(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; private set; }
    }
}
