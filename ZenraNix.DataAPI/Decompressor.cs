/*
 * Decompresses a block-structured, Huffman-coded stream from one Stream into another. Decompress
 * pulls 4096-byte chunks from an Inflater, which reads block headers and decodes stored,
 * fixed-tree and dynamic-tree blocks through a BitReader that takes input bits least-significant
 * first. Every output byte is also written to a SlidingWindow, so later length/distance matches
 * can copy from recent output. Inflater keeps block type, remaining stored bytes and any
 * half-copied match in fields, so Read can stop when the caller's buffer is full and resume
 * exactly there on the next call.
 */
using System;
using System.IO;

internal sealed class Decompressor
{
    public static void Decompress(Stream input, Stream output)
    {
        byte[] buffer = new byte[4096];
        Decompressor.Inflater inflater = new Decompressor.Inflater(input);
        while (true)
        {
            // Read returns 0 only after the last block is fully decoded, so a short but nonzero
            // result just means more rounds.
            int read = inflater.Read(buffer, 0, buffer.Length);
            if (read <= 0)
            {
                break;
            }
            output.Write(buffer, 0, read);
        }
    }

    /// <summary>
    /// Pull-style decoder: each Read fills as much of the caller's buffer as the input allows and
    /// keeps its block and match state between calls.
    /// </summary>
    public sealed class Inflater
    {
        private const int FixedBlock = 2;
        private const int StoredBlock = 5;
        private const int DynamicBlock = 6;

        private Decompressor.BitReader input;
        private HuffmanTrees trees;
        private bool lastBlock;
        private int storedRemaining;
        /// <summary>
        /// Bit positions in the input: at the start of the current header, and after the latest
        /// header or decode step.
        /// </summary>
        private long blockStart;
        private long blockEnd;
        private bool finished;
        /// <summary>
        /// Match bytes not yet emitted because the caller's buffer filled first; InflateBlock
        /// finishes them before decoding new symbols.
        /// </summary>
        private int pendingLength;
        /// <summary>
        /// Set when symbol 256 is decoded, and set from the start for stored blocks so InflateBlock
        /// skips the Huffman path.
        /// </summary>
        private bool endOfBlock;
        private Decompressor.SlidingWindow window = new Decompressor.SlidingWindow(32769);
        /// <summary>
        /// -1 means no block is active, so Read must parse a new header before decoding.
        /// </summary>
        private int blockType = -1;
        private int pendingDistance = -1;
        public Inflater(Stream stream)
        {
            this.input = new Decompressor.BitReader(stream);
        }
        /// <summary>
        /// Works block by block until count bytes exist or the data ends; e.g. asking for 10 when
        /// the block holds 4 gives those 4, then the drained block returns 0, blockType resets to
        /// -1, and the next header supplies the other 6.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            if (count == 0 || this.finished)
            {
                return 0;
            }
            int total = 0;
            while (total < count)
            {
                while (this.blockType < 0 && !this.finished)
                {
                    this.finished = !this.ReadBlockHeader();
                }
                if (this.finished)
                {
                    break;
                }
                int read = this.InflateBlock(buffer, offset + total, count - total);
                if (read > 0)
                {
                    total += read;
                }
                else
                {
                    this.blockType = -1;
                }
            }
            return total;
        }
        /// <summary>
        /// Reads a 1-bit last-block flag and a 3-bit type, then that type's setup; once the last
        /// block's header has been read it returns false without reading, which Read treats as end
        /// of data.
        /// </summary>
        private bool ReadBlockHeader()
        {
            if (this.lastBlock)
            {
                return false;
            }
            this.blockStart = this.input.Position;
            this.lastBlock = this.input.ReadBits(1) > 0;
            this.blockType = this.input.ReadBits(3);
            if (this.blockType == StoredBlock)
            {
                // The length and the stored bytes are read from a byte boundary, so leftover bits
                // of the current byte are dropped first; the 16-bit field is XORed with a fixed
                // constant to give the byte count.
                this.input.AlignToByte();
                int length = this.input.ReadBits(16) ^ 51073;
                this.storedRemaining = length;
                this.trees = null;
                this.endOfBlock = true;
            }
            else if (this.blockType == FixedBlock)
            {
                this.storedRemaining = 0;
                this.trees = DeflateTables.FixedTrees;
                this.endOfBlock = false;
            }
            else if (this.blockType == DynamicBlock)
            {
                HuffmanCode[] literalCodes;
                HuffmanCode[] distanceCodes;
                this.ReadDynamicCodes(this.input, out literalCodes, out distanceCodes);
                this.storedRemaining = 0;
                this.trees = DeflateTables.BuildTrees(literalCodes, distanceCodes);
                this.endOfBlock = false;
            }
            this.blockEnd = this.input.Position;
            return true;
        }
        /// <summary>
        /// Returns how many bytes it wrote at offset; 0 tells Read the block is done (stored bytes
        /// used up, or end-of-block already seen).
        /// </summary>
        private int InflateBlock(byte[] buffer, int offset, int count)
        {
            int start = offset;
            if (this.blockType == StoredBlock)
            {
                if (this.storedRemaining > 0)
                {
                    int copied = Math.Min(count, this.storedRemaining);
                    this.input.ReadBytes(buffer, offset, copied);
                    this.window.Write(buffer, offset, copied);
                    offset += copied;
                    this.storedRemaining -= copied;
                    count -= copied;
                }
            }
            else if (!this.endOfBlock)
            {
                if (this.pendingLength > 0)
                {
                    this.CopyMatch(buffer, ref offset, ref count);
                }
                while (count > 0)
                {
                    int symbol = Decompressor.Inflater.DecodeSymbol(this.input, this.trees.Literals);
                    this.endOfBlock = symbol == 256;
                    if (this.endOfBlock)
                    {
                        break;
                    }
                    // Symbols below 256 are literal bytes; 257 to 285 are match lengths followed
                    // by a distance code.
                    if (symbol < 256)
                    {
                        buffer[offset++] = (byte)symbol;
                        this.window.WriteByte((byte)symbol);
                        count--;
                    }
                    else if (symbol <= 285)
                    {
                        int length = Decompressor.Inflater.ReadLength(this.input, symbol);
                        this.pendingDistance = Decompressor.Inflater.ReadDistance(this.input, this.trees.Distances);
                        // Kept in fields so CopyMatch can stop when the buffer fills and continue
                        // on the next call.
                        this.pendingLength = length;
                        this.CopyMatch(buffer, ref offset, ref count);
                    }
                }
            }
            this.blockEnd = this.input.Position;
            return offset - start;
        }
        /// <summary>
        /// Fetches min(length, distance) bytes from the window and repeats them, which reproduces
        /// overlapping matches: over output ending in ab, distance 2 and length 5 fetch ab and
        /// write ab, ab, a, giving ababa.
        /// </summary>
        private void CopyMatch(byte[] buffer, ref int offset, ref int count)
        {
            int length = Math.Min(this.pendingLength, count);
            byte[] match = this.window.GetBytes(this.pendingDistance, Math.Min(length, this.pendingDistance));
            // Counters drop up front; whatever stays in pendingLength is emitted on the next
            // InflateBlock call.
            count -= length;
            this.pendingLength -= length;
            while (length > match.Length)
            {
                Array.Copy(match, 0, buffer, offset, match.Length);
                offset += match.Length;
                length -= match.Length;
                // Each chunk goes into the window as it is emitted, so later matches see the bytes
                // in order.
                this.window.Write(match, 0, match.Length);
            }
            Array.Copy(match, 0, buffer, offset, length);
            offset += length;
            this.window.Write(match, 0, length);
        }
        /// <summary>
        /// Decodes and discards count bytes in steps of at most 1024; returns false if the data
        /// ended before count bytes were skipped.
        /// </summary>
        public bool Skip(int count)
        {
            byte[] buffer = new byte[1024];
            while (count > 0)
            {
                int read = this.Read(buffer, 0, Math.Min(1024, count));
                if (read <= 0)
                {
                    break;
                }
                count -= read;
            }
            return count <= 0;
        }
        public void SkipToEnd()
        {
            byte[] buffer = new byte[1024];
            while (this.Read(buffer, 0, 1024) > 0)
            {
            }
        }
        /// <summary>
        /// Follows One on a 1 bit and Zero on a 0 bit until a leaf, whose symbol is the result.
        /// </summary>
        private static int DecodeSymbol(Decompressor.BitReader reader, HuffmanNode node)
        {
            while (node != null && !node.IsLeaf)
            {
                if (reader.ReadBits(1) > 0)
                {
                    node = node.One;
                }
                else
                {
                    node = node.Zero;
                }
            }
            return node.Symbol;
        }
        /// <summary>
        /// Length is the symbol's base from DeflateTables plus its extra bits read as an unsigned
        /// number.
        /// </summary>
        private static int ReadLength(Decompressor.BitReader reader, int symbol)
        {
            int baseLength;
            int extraBits;
            DeflateTables.GetLengthBase(symbol, out baseLength, out extraBits);
            if (extraBits > 0)
            {
                return baseLength + reader.ReadBits(extraBits);
            }
            return baseLength;
        }
        private static int ReadDistance(Decompressor.BitReader reader, HuffmanNode tree)
        {
            int symbol = Decompressor.Inflater.DecodeSymbol(reader, tree);
            int baseDistance = DeflateTables.DistanceBase[symbol];
            int extraBits = DeflateTables.DistanceExtraBits[symbol];
            if (extraBits > 0)
            {
                return baseDistance + reader.ReadBits(extraBits);
            }
            return baseDistance;
        }
        /// <summary>
        /// Header counts are 5 bits + 257 literal/length codes, 5 bits + 1 distance codes and 4
        /// bits + 4 code-length codes; e.g. fields 29, 29 and 15 give 286, 30 and 19.
        /// </summary>
        private void ReadDynamicCodes(Decompressor.BitReader reader, out HuffmanCode[] literalCodes, out HuffmanCode[] distanceCodes)
        {
            int literalCount = reader.ReadBits(5) + 257;
            int distanceCount = reader.ReadBits(5) + 1;
            int codeLengthCount = reader.ReadBits(4) + 4;
            int[] order = DeflateTables.CodeLengthOrder;
            int[] codeLengths = new int[19];
            // Code-length lengths come 3 bits each in CodeLengthOrder; entries past
            // codeLengthCount stay 0, meaning unused.
            for (int i = 0; i < codeLengthCount; i++)
            {
                codeLengths[order[i]] = reader.ReadBits(3);
            }
            HuffmanNode codeLengthTree = DeflateTables.BuildTree(DeflateTables.CanonicalCodes(codeLengths));
            // Both alphabets' lengths are read as one sequence, so a repeat run may cross from
            // literal into distance lengths before the split at literalCount.
            int[] lengths = Decompressor.Inflater.ReadCodeLengths(reader, codeLengthTree, literalCount + distanceCount);
            literalCodes = new HuffmanCode[literalCount];
            for (int i = 0; i < literalCount; i++)
            {
                literalCodes[i].Length = lengths[i];
            }
            DeflateTables.AssignCanonicalCodes(literalCodes);
            distanceCodes = new HuffmanCode[distanceCount];
            for (int i = 0; i < distanceCount; i++)
            {
                distanceCodes[i].Length = lengths[i + literalCount];
            }
            DeflateTables.AssignCanonicalCodes(distanceCodes);
        }
        /// <summary>
        /// Symbols 0 to 15 are lengths; 16 repeats the previous length 3 to 6 times, 17 gives 3 to
        /// 10 zeros and 18 gives 11 to 138 zeros.
        /// </summary>
        private static int[] ReadCodeLengths(Decompressor.BitReader reader, HuffmanNode tree, int count)
        {
            int[] result = new int[count];
            int index = 0;
            while (index < count)
            {
                int symbol = Decompressor.Inflater.DecodeSymbol(reader, tree);
                if (symbol < 16)
                {
                    result[index] = symbol;
                }
                else if (symbol == 16)
                {
                    int repeat = reader.ReadBits(2) + 3;
                    for (int i = 0; i < repeat; i++)
                    {
                        result[index + i] = result[index - 1];
                    }
                    index += repeat - 1;
                }
                else if (symbol == 17)
                {
                    int zeros = reader.ReadBits(3) + 3;
                    // Zero runs only move index, relying on the new array being zero-filled; with
                    // the final index++, a 17 with extra bits 2 skips exactly 5 entries.
                    index += zeros - 1;
                }
                else if (symbol == 18)
                {
                    int zeros = reader.ReadBits(7) + 11;
                    index += zeros - 1;
                }
                index++;
            }
            return result;
        }
    }
    /// <summary>
    /// Consumed bits are counted in Position, which blockStart and blockEnd record.
    /// </summary>
    private sealed class BitReader
    {
        private uint bitBuffer;
        private int bitsUsed;
        private int bitsLoaded;
        private Stream stream;
        internal long Position;
        internal BitReader(Stream stream)
        {
            this.stream = stream;
        }
        /// <summary>
        /// Loads only the bytes a request needs, so fewer than eight unread bits remain; e.g. with
        /// 3 bits left and count 5, one byte loads at bit 8, the result is bits 5 to 9, and the
        /// buffer shifts right by 10, leaving 6.
        /// </summary>
        internal int ReadBits(int count)
        {
            this.Position += count;
            int needed = count - (this.bitsLoaded - this.bitsUsed);
            while (needed > 0)
            {
                // ReadByte gives -1 at end of stream and the checked cast then throws
                // OverflowException, so truncated input stops decoding with that exception.
                this.bitBuffer |= checked((uint)this.stream.ReadByte()) << this.bitsLoaded;
                this.bitsLoaded += 8;
                needed -= 8;
            }
            int result = (int)(this.bitBuffer >> this.bitsUsed) & ((1 << count) - 1);
            this.bitsUsed += count;
            if (this.bitsLoaded == this.bitsUsed)
            {
                this.bitsLoaded = this.bitsUsed = 0;
                this.bitBuffer = 0u;
                return result;
            }
            // Shifting out consumed bits keeps unread bits at the bottom of the 32-bit buffer for
            // the next load.
            if (this.bitsUsed >= 8)
            {
                this.bitBuffer >>= this.bitsUsed;
                this.bitsLoaded -= this.bitsUsed;
                this.bitsUsed = 0;
            }
            return result;
        }
        /// <summary>
        /// Drops the unread rest of the current byte while still counting it in Position, so
        /// ReadBytes can read the stream directly.
        /// </summary>
        internal void AlignToByte()
        {
            if (this.bitsLoaded != this.bitsUsed)
            {
                this.Position += this.bitsLoaded - this.bitsUsed;
            }
            this.bitsLoaded = this.bitsUsed = 0;
            this.bitBuffer = 0u;
        }
        /// <summary>
        /// Bypasses the bit buffer, so it belongs right after AlignToByte; Position grows by 8 bits
        /// per byte the stream actually returned.
        /// </summary>
        internal void ReadBytes(byte[] buffer, int offset, int count)
        {
            int read = this.stream.Read(buffer, offset, count);
            this.Position += read << 3;
        }
    }
    /// <summary>
    /// Circular record of recent output; position is where the next byte goes, and match distances
    /// count back from it.
    /// </summary>
    private sealed class SlidingWindow
    {
        private byte[] buffer;
        private int position;
        internal int Size;
        internal long TotalWritten;
        internal SlidingWindow(int size)
        {
            this.Size = size;
            this.buffer = new byte[size];
        }
        internal void WriteByte(byte value)
        {
            this.buffer[this.position++] = value;
            if (this.position >= this.Size)
            {
                this.position = 0;
            }
            this.TotalWritten++;
        }
        internal void Write(byte[] buffer, int offset, int count)
        {
            this.TotalWritten += count;
            // A write at least Size long keeps only its last Size bytes, in order from index 0,
            // with position 0, so the newest byte sits at the array's end.
            if (count >= this.Size)
            {
                Array.Copy(buffer, offset + count - this.Size, this.buffer, 0, this.Size);
                this.position = 0;
                return;
            }
            // A write crossing the end is split: Size 10, position 8 and count 5 put 2 bytes at 8
            // and 9 and 3 at 0 to 2, leaving position 3.
            if (this.position + count > this.Size)
            {
                int first = this.Size - this.position;
                int second = this.position + count - this.Size;
                Array.Copy(buffer, offset, this.buffer, this.position, first);
                Array.Copy(buffer, offset + first, this.buffer, 0, second);
                this.position = second;
                return;
            }
            Array.Copy(buffer, offset, this.buffer, this.position, count);
            this.position += count;
            if (this.position == this.Size)
            {
                this.position = 0;
            }
        }
        /// <summary>
        /// When distance exceeds position the start lies near the array end: position 3, distance 5
        /// and length 4 copy indices Size-2 and Size-1, then 0 and 1.
        /// </summary>
        internal byte[] GetBytes(int distance, int length)
        {
            byte[] result = new byte[length];
            if (this.position < distance)
            {
                int wrapped = distance - this.position;
                if (wrapped < length)
                {
                    Array.Copy(this.buffer, this.Size - wrapped, result, 0, wrapped);
                    Array.Copy(this.buffer, 0, result, wrapped, length - wrapped);
                }
                else
                {
                    Array.Copy(this.buffer, this.Size - wrapped, result, 0, length);
                }
                return result;
            }
            Array.Copy(this.buffer, this.position - distance, result, 0, length);
            return result;
        }
    }
}
