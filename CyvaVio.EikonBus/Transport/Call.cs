using System;
using System.IO;
using CyvaVio.EikonBus.Messages;
using CyvaVio.EikonBus.Tools;

namespace CyvaVio.EikonBus.Transport
{
    internal class Call : ICloneable
    {
        private static int callIdGenerator;

        public Call()
        {
            ChannelName = string.Empty;
            Synchronicity = Synchronicity.CsNone;
            Type = Type.CtNone;
            Content = Content.CcNone;
        }

        public string ServerName { get; set; }
        public string ChannelName { get; set; }
        public Content Content { get; set; }
        public Type Type { get; set; }
        public int DstGatewayId { get; set; }
        public int DstEndPointId { get; set; }
        public int SrcGatewayId { get; set; }
        public int SrcEndPointId { get; set; }
        public int CallId { get; set; }
        public Synchronicity Synchronicity { get; set; }
        public Message Message { get; set; }

        public static int GetNextCallId()
        {
            return System.Threading.Interlocked.Increment(ref callIdGenerator);
        }

        public void SwapSrcDstIds()
        {
            var tmpGwId = DstGatewayId;
            DstGatewayId = SrcGatewayId;
            SrcGatewayId = tmpGwId;

            var tmpEpId = DstEndPointId;
            DstEndPointId = SrcEndPointId;
            SrcEndPointId = tmpEpId;
        }

        public byte[] Serialize()
        {
            var outputStream = new MemoryStream();
            Serialize(outputStream);
            return outputStream.ToArray();
        }


        public void Serialize(Stream outputStream)
        {
            var binaryWriter = new BinaryWriter(outputStream);

            WStringIo.WriteWString(outputStream, ChannelName);
            binaryWriter.Write((int)Content);
            binaryWriter.Write((int)Type);
            binaryWriter.Write(DstGatewayId);
            binaryWriter.Write(DstEndPointId);
            binaryWriter.Write(SrcGatewayId);
            binaryWriter.Write(SrcEndPointId);
            binaryWriter.Write(CallId);
            binaryWriter.Write((int)Synchronicity);
            binaryWriter.Write(Message);
        }

        public bool Deserialize(byte[] fromBuffer)
        {
            return Deserialize(new MemoryStream(fromBuffer));
        }


        public bool Deserialize(Stream inputStream)
        {
            bool retVal = true;

            try
            {
                ChannelName = WStringIo.ReadWString(inputStream);

                var binaryReader = new BinaryReader(inputStream);
                Content = (Content)binaryReader.ReadInt32();
                Type = (Type) binaryReader.ReadInt32();
                DstGatewayId = binaryReader.ReadInt32();
                DstEndPointId = binaryReader.ReadInt32();
                SrcGatewayId = binaryReader.ReadInt32();
                SrcEndPointId = binaryReader.ReadInt32();
                CallId = binaryReader.ReadInt32();
                Synchronicity = (Synchronicity)binaryReader.ReadInt32();

                Message = binaryReader.ReadMessage(Content);
            }
            catch (Exception)
            {
                retVal = false;
            }

            return retVal;
        }

        public override string ToString()
        {
            return
                string.Format("Call {{\n\tServerName: {0}\n\tChannelName: {1}\n\tContent: {2}\n\tType: {3}\n\tDstGatewayId: {4}\n\tDstEndPointId: {5}\n\tSrcGatewayId: {6}\n\tSrcEndPointId: {7}\n\tCallId: {8}\n\tSynchronicity: {9}\n{10}\n}}",
                              ServerName,
                              ChannelName,
                              Content,
                              Type,
                              DstGatewayId,
                              DstEndPointId,
                              SrcGatewayId,
                              SrcEndPointId,
                              CallId,
                              Synchronicity,
                              Message);
        }

        public object Clone()
        {
            return new Call
                       {
                           CallId = System.Threading.Interlocked.Increment(ref callIdGenerator), 
                           ChannelName = ChannelName, 
                           Content = Content, 
                           DstEndPointId = DstEndPointId, 
                           DstGatewayId = DstGatewayId, 
                           Message = Message, 
                           ServerName = ServerName, 
                           SrcEndPointId = SrcEndPointId, 
                           SrcGatewayId = SrcGatewayId,
                           Synchronicity = Synchronicity,
                           Type = Type
                       };
        }
    }
}
