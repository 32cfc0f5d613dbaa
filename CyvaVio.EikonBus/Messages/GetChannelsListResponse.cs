using System.Collections.Generic;
using System.IO;
using CyvaVio.EikonBus.Tools;

namespace CyvaVio.EikonBus.Messages
{
    /// <summary>
    /// The channels the server routes: int32 count, then a WString per channel.
    /// </summary>
    internal class GetChannelsListResponse : ControlMessage
    {
        public GetChannelsListResponse() : base(ControlMessageType.CmtGetChannelsListResponse)
        {
            Channels = new List<string>();
        }

        public List<string> Channels { get; private set; }

        protected override void SerializeFields(Stream outputStream)
        {
            new BinaryWriter(outputStream).Write(Channels.Count);
            foreach (var channel in Channels)
            {
                WStringIo.WriteWString(outputStream, channel);
            }
        }

        protected override void DeserializeFields(Stream inputStream)
        {
            var count = new BinaryReader(inputStream).ReadInt32();
            for (var i = 0; i < count; i++)
            {
                Channels.Add(WStringIo.ReadWString(inputStream));
            }
        }
    }
}
