namespace CyvaVio.EikonBus.Messages
{
    internal class GetChannelsListRequest : ControlMessage
    {
        /// <summary>
        /// No payload; the message type alone identifies this request.
        /// </summary>
        public GetChannelsListRequest() : base(ControlMessageType.CmtGetChannelsListRequest)
        {
        }

		/// <summary>
		/// Returns a readable representation of this message.
		/// </summary>
		/// <returns>GetChannelsListRequest representation as text.</returns>
		public override string ToString() {
			// Doubled braces escape string.Format, so this prints a literal empty "{}" body.
			return string.Format("{0}\tGetChannelsListRequest {{}}", base.ToString());
		}
	}
}
