using System.IO;
using System.Text;

namespace CyvaVio.EikonBus.Tools
{
    /// <summary>
    /// Writes and reads a wide string: its int32 length in chars, then its UTF-16LE chars.
    /// </summary>
    internal static class WStringIo
    {
        public static void WriteWString(Stream stream, string value)
        {
            var bytes = Encoding.Unicode.GetBytes(value ?? string.Empty);
            new BinaryWriter(stream).Write(bytes.Length / 2);
            stream.Write(bytes, 0, bytes.Length);
        }

        public static string ReadWString(Stream stream)
        {
            var bytes = new byte[new BinaryReader(stream).ReadInt32() * 2];
            stream.ReadExactly(bytes, 0, bytes.Length);
            return Encoding.Unicode.GetString(bytes);
        }
    }
}
