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
            int read = inflater.Read(buffer, 0, buffer.Length);
            if (read <= 0)
            {
                break;
            }
            output.Write(buffer, 0, read);
        }
    }

    public sealed class Inflater
    {
        private const int FixedBlock = 2;
        private const int StoredBlock = 5;
        private const int DynamicBlock = 6;

        private Decompressor.BitReader input;
        private HuffmanTrees trees;
        private bool lastBlock;
        private int storedRemaining;
        private long blockStart;
        private long blockEnd;
        private bool finished;
        private int pendingLength;
        private bool endOfBlock;
        private Decompressor.SlidingWindow window = new Decompressor.SlidingWindow(32769);
        private int blockType = -1;
        private int pendingDistance = -1;
        public Inflater(Stream e)
        {
            this.input = new Decompressor.BitReader(e);
        }
        public int Read(byte[] e, int p, int ar)
        {
            if (ar == 0 || this.finished)
            {
                return 0;
            }
            int total = 0;
            while (total < ar)
            {
                while (this.blockType < 0 && !this.finished)
                {
                    this.finished = !this.ReadBlockHeader();
                }
                if (this.finished)
                {
                    break;
                }
                int read = this.InflateBlock(e, p + total, ar - total);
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
        private int InflateBlock(byte[] e, int p, int ar)
        {
            int start = p;
            if (this.blockType == StoredBlock)
            {
                if (this.storedRemaining > 0)
                {
                    int by = Math.Min(ar, this.storedRemaining);
                    this.input.ReadBytes(e, p, by);
                    this.window.Write(e, p, by);
                    p += by;
                    this.storedRemaining -= by;
                    ar -= by;
                }
            }
            else if (!this.endOfBlock)
            {
                if (this.pendingLength > 0)
                {
                    this.CopyMatch(e, ref p, ref ar);
                }
                while (ar > 0)
                {
                    int num = Decompressor.Inflater.DecodeSymbol(this.input, this.trees.Literals);
                    this.endOfBlock = num == 256;
                    if (this.endOfBlock)
                    {
                        break;
                    }
                    if (num < 256)
                    {
                        e[p++] = (byte)num;
                        this.window.WriteByte((byte)num);
                        ar--;
                    }
                    else if (num <= 285)
                    {
                        int length = Decompressor.Inflater.ReadLength(this.input, num);
                        this.pendingDistance = Decompressor.Inflater.ReadDistance(this.input, this.trees.Distances);
                        this.pendingLength = length;
                        this.CopyMatch(e, ref p, ref ar);
                    }
                }
            }
            this.blockEnd = this.input.Position;
            return p - start;
        }
        private void CopyMatch(byte[] e, ref int p, ref int ar)
        {
            int length = Math.Min(this.pendingLength, ar);
            byte[] array = this.window.GetBytes(this.pendingDistance, Math.Min(length, this.pendingDistance));
            ar -= length;
            this.pendingLength -= length;
            while (length > array.Length)
            {
                Array.Copy(array, 0, e, p, array.Length);
                p += array.Length;
                length -= array.Length;
                this.window.Write(array, 0, array.Length);
            }
            Array.Copy(array, 0, e, p, length);
            p += length;
            this.window.Write(array, 0, length);
        }
        public bool Skip(int e)
        {
            byte[] array = new byte[1024];
            while (e > 0)
            {
                int read = this.Read(array, 0, Math.Min(1024, e));
                if (read <= 0)
                {
                    break;
                }
                e -= read;
            }
            return e <= 0;
        }
        public void SkipToEnd()
        {
            byte[] array = new byte[1024];
            while (this.Read(array, 0, 1024) > 0)
            {
            }
        }
        private static int DecodeSymbol(Decompressor.BitReader e, HuffmanNode p)
        {
            while (p != null && !p.IsLeaf)
            {
                if (e.ReadBits(1) > 0)
                {
                    p = p.One;
                }
                else
                {
                    p = p.Zero;
                }
            }
            return (int)p.Symbol;
        }
        private static int ReadLength(Decompressor.BitReader e, int p)
        {
            int baseLength;
            int extraBits;
            DeflateTables.GetLengthBase(p, out baseLength, out extraBits);
            if (extraBits > 0)
            {
                return baseLength + e.ReadBits(extraBits);
            }
            return baseLength;
        }
        private static int ReadDistance(Decompressor.BitReader e, HuffmanNode p)
        {
            int num = Decompressor.Inflater.DecodeSymbol(e, p);
            int baseDistance = DeflateTables.DistanceBase[num];
            int extraBits = DeflateTables.DistanceExtraBits[num];
            if (extraBits > 0)
            {
                return baseDistance + e.ReadBits(extraBits);
            }
            return baseDistance;
        }
        private void ReadDynamicCodes(Decompressor.BitReader e, out HuffmanCode[] p, out HuffmanCode[] ar)
        {
            int literalCount = e.ReadBits(5) + 257;
            int distanceCount = e.ReadBits(5) + 1;
            int codeLengthCount = e.ReadBits(4) + 4;
            int[] order = DeflateTables.CodeLengthOrder;
            int[] codeLengths = new int[19];
            for (int i = 0; i < codeLengthCount; i++)
            {
                codeLengths[order[i]] = e.ReadBits(3);
            }
            HuffmanNode codeLengthTree = DeflateTables.BuildTree(DeflateTables.CanonicalCodes(codeLengths));
            int[] lengths = Decompressor.Inflater.ReadCodeLengths(e, codeLengthTree, literalCount + distanceCount);
            p = new HuffmanCode[literalCount];
            for (int i = 0; i < literalCount; i++)
            {
                p[i].Length = lengths[i];
            }
            DeflateTables.AssignCanonicalCodes(p);
            ar = new HuffmanCode[distanceCount];
            for (int i = 0; i < distanceCount; i++)
            {
                ar[i].Length = lengths[i + literalCount];
            }
            DeflateTables.AssignCanonicalCodes(ar);
        }
        private static int[] ReadCodeLengths(Decompressor.BitReader e, HuffmanNode p, int ar)
        {
            int[] result = new int[ar];
            int index = 0;
            while (index < ar)
            {
                int symbol = Decompressor.Inflater.DecodeSymbol(e, p);
                if (symbol < 16)
                {
                    result[index] = symbol;
                }
                else if (symbol == 16)
                {
                    int repeat = e.ReadBits(2) + 3;
                    for (int i = 0; i < repeat; i++)
                    {
                        result[index + i] = result[index - 1];
                    }
                    index += repeat - 1;
                }
                else if (symbol == 17)
                {
                    int zeros = e.ReadBits(3) + 3;
                    index += zeros - 1;
                }
                else if (symbol == 18)
                {
                    int zeros = e.ReadBits(7) + 11;
                    index += zeros - 1;
                }
                index++;
            }
            return result;
        }
    }
    private sealed class BitReader
    {
        private uint bitBuffer;
        private int bitsUsed;
        private int bitsLoaded;
        private Stream stream;
        internal long Position;
        internal BitReader(Stream e)
        {
            this.stream = e;
        }
        internal int ReadBits(int e)
        {
            this.Position += e;
            int needed = e - (this.bitsLoaded - this.bitsUsed);
            while (needed > 0)
            {
                this.bitBuffer |= checked((uint)this.stream.ReadByte()) << this.bitsLoaded;
                this.bitsLoaded += 8;
                needed -= 8;
            }
            int result = (int)(this.bitBuffer >> this.bitsUsed) & ((1 << e) - 1);
            this.bitsUsed += e;
            if (this.bitsLoaded == this.bitsUsed)
            {
                this.bitsLoaded = this.bitsUsed = 0;
                this.bitBuffer = 0u;
                return result;
            }
            if (this.bitsUsed >= 8)
            {
                this.bitBuffer >>= this.bitsUsed;
                this.bitsLoaded -= this.bitsUsed;
                this.bitsUsed = 0;
            }
            return result;
        }
        internal void AlignToByte()
        {
            if (this.bitsLoaded != this.bitsUsed)
            {
                this.Position += this.bitsLoaded - this.bitsUsed;
            }
            this.bitsLoaded = this.bitsUsed = 0;
            this.bitBuffer = 0u;
        }
        internal void ReadBytes(byte[] e, int p, int ar)
        {
            int read = this.stream.Read(e, p, ar);
            this.Position += read << 3;
        }
    }
    private sealed class SlidingWindow
    {
        private byte[] buffer;
        private int position;
        internal int Size;
        internal long TotalWritten;
        internal SlidingWindow(int e)
        {
            this.Size = e;
            this.buffer = new byte[e];
        }
        internal void WriteByte(byte e)
        {
            this.buffer[this.position++] = e;
            if (this.position >= this.Size)
            {
                this.position = 0;
            }
            this.TotalWritten++;
        }
        internal void Write(byte[] e, int p, int ar)
        {
            this.TotalWritten += ar;
            if (ar >= this.Size)
            {
                Array.Copy(e, p + ar - this.Size, this.buffer, 0, this.Size);
                this.position = 0;
                return;
            }
            if (this.position + ar > this.Size)
            {
                int first = this.Size - this.position;
                int second = this.position + ar - this.Size;
                Array.Copy(e, p, this.buffer, this.position, first);
                Array.Copy(e, p + first, this.buffer, 0, second);
                this.position = second;
                return;
            }
            Array.Copy(e, p, this.buffer, this.position, ar);
            this.position += ar;
            if (this.position == this.Size)
            {
                this.position = 0;
            }
        }
        internal byte[] GetBytes(int e, int p)
        {
            byte[] result = new byte[p];
            if (this.position < e)
            {
                int wrapped = e - this.position;
                if (wrapped < p)
                {
                    Array.Copy(this.buffer, this.Size - wrapped, result, 0, wrapped);
                    Array.Copy(this.buffer, 0, result, wrapped, p - wrapped);
                }
                else
                {
                    Array.Copy(this.buffer, this.Size - wrapped, result, 0, p);
                }
                return result;
            }
            Array.Copy(this.buffer, this.position - e, result, 0, p);
            return result;
        }
    }
}
