using System;

namespace CyvaVio.EikonBus.Exceptions
{
    /// <summary>
    /// Thrown when a gateway cannot keep its channel tables.
    /// </summary>
    internal class GatewayException : Exception
    {
        public GatewayException(string message) : base(message)
        {
        }
    }
}
