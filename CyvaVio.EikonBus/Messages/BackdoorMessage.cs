namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// A copy of a data message for the monitor ("|*") pipes, naming the channel it was sent on.
    /// </summary>
    internal class BackdoorMessage : DataMessage
    {
        public string ChannelName { get; set; }
    }
}
