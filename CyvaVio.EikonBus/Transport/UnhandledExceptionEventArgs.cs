using System;

namespace CyvaVio.EikonBus.Transport
{
    /// <summary>
    /// Carries an exception thrown while a <see cref="Pipe"/> handled a received call.
    /// </summary>
    internal class UnhandledExceptionEventArgs : EventArgs
    {
        public UnhandledExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
