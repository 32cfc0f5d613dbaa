using System.IO;
using CyvaVio.EikonBus.Messages;
using CyvaVio.EikonBus.Transport;

namespace CyvaVio.EikonBus.Tools
{
    internal static class BinaryExtension
    {
        public static void Write(this BinaryWriter bw, Message message)
        {
            switch(message.Content)
            {
                case Content.CcData:
                    if(message.GetType() == typeof(BackdoorMessage))
                    {
                        WStringIo.WriteWString(bw.BaseStream, ((BackdoorMessage) message).ChannelName);
                    }
                    bw.Write(((DataMessage)message).Data);
                    break;
                case Content.CcControl:
                    ((ControlMessage)message).Serialize(bw.BaseStream);
                    break;
            }
        }

        public static Message ReadMessage(this BinaryReader br, Content content)
        {
            Message message = null;
            switch (content)
            {
                case Content.CcControl:
                    message = ControlMessage.Factory(br.BaseStream);
                    break;
                case Content.CcData:
                    var stream = br.BaseStream;
                    var dataMessage = new DataMessage();
                    dataMessage.Data = new byte[stream.Length - stream.Position];
                    stream.Read(dataMessage.Data, 0, dataMessage.Data.Length);
                    message = dataMessage;
                    break;
            }

            return message;
        }
    }
}
