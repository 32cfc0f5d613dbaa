/// <summary>
/// DEFLATE tables and canonical Huffman codes (RFC 1951, 3.2.2 - 3.2.6) used by <see cref="Decompressor"/>.
/// </summary>
internal static class DeflateTables
{
    private static readonly int[] LengthBase = new int[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31, 35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 258 };
    private static readonly int[] LengthExtraBits = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 0 };

    /// <summary>Base distance of distance codes 0..29.</summary>
    internal static readonly int[] DistanceBase = new int[] { 1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129, 193, 257, 385, 513, 769, 1025, 1537, 2049, 3073, 4097, 6145, 8193, 12289, 16385, 24577 };

    /// <summary>Extra bits of distance codes 0..29.</summary>
    internal static readonly int[] DistanceExtraBits = new int[] { 0, 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13 };

    /// <summary>Order in which the code length code lengths are stored.</summary>
    internal static readonly int[] CodeLengthOrder = new int[] { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };

    /// <summary>Trees of the fixed Huffman codes.</summary>
    internal static readonly HuffmanTrees FixedTrees = DeflateTables.BuildFixedTrees();

    /// <summary>Base length and extra bits of length code 257..285.</summary>
    internal static void GetLengthBase(int code, out int baseLength, out int extraBits)
    {
        baseLength = DeflateTables.LengthBase[code - 257];
        extraBits = DeflateTables.LengthExtraBits[code - 257];
    }

    /// <summary>Canonical codes for the given code lengths.</summary>
    internal static HuffmanCode[] CanonicalCodes(int[] lengths)
    {
        HuffmanCode[] codes = new HuffmanCode[lengths.Length];
        for (int i = 0; i < lengths.Length; i++)
        {
            codes[i].Length = lengths[i];
        }
        DeflateTables.AssignCanonicalCodes(codes);
        return codes;
    }

    /// <summary>Assigns the canonical codes from the lengths.</summary>
    internal static void AssignCanonicalCodes(HuffmanCode[] codes)
    {
        int[] count = new int[16];
        for (int i = 0; i < codes.Length; i++)
        {
            count[codes[i].Length]++;
        }
        count[0] = 0;
        int[] next = new int[16];
        int code = 0;
        for (int bits = 1; bits < 16; bits++)
        {
            code = (code + count[bits - 1]) << 1;
            next[bits] = code;
        }
        for (int i = 0; i < codes.Length; i++)
        {
            if (codes[i].Length != 0)
            {
                codes[i].Code = next[codes[i].Length]++;
            }
        }
    }

    /// <summary>Decoding tree of the codes; the first bit read is the code's most significant bit.</summary>
    internal static HuffmanNode BuildTree(HuffmanCode[] codes)
    {
        HuffmanNode root = new HuffmanNode();
        for (int i = 0; i < codes.Length; i++)
        {
            if (codes[i].Length == 0)
            {
                continue;
            }
            HuffmanNode node = root;
            for (int bit = codes[i].Length - 1; bit >= 0; bit--)
            {
                if (((codes[i].Code >> bit) & 1) != 0)
                {
                    node = node.One ?? (node.One = new HuffmanNode());
                }
                else
                {
                    node = node.Zero ?? (node.Zero = new HuffmanNode());
                }
            }
            node.IsLeaf = true;
            node.Symbol = (ushort)i;
        }
        return root;
    }

    /// <summary>Literal/length and distance trees of a block.</summary>
    internal static HuffmanTrees BuildTrees(HuffmanCode[] literals, HuffmanCode[] distances)
    {
        HuffmanTrees trees = new HuffmanTrees();
        trees.Literals = DeflateTables.BuildTree(literals);
        trees.Distances = DeflateTables.BuildTree(distances);
        return trees;
    }

    private static HuffmanTrees BuildFixedTrees()
    {
        int[] literals = new int[288];
        for (int i = 0; i < literals.Length; i++)
        {
            literals[i] = i < 144 ? 8 : i < 256 ? 9 : i < 280 ? 7 : 8;
        }
        int[] distances = new int[32];
        for (int i = 0; i < distances.Length; i++)
        {
            distances[i] = 5;
        }
        return DeflateTables.BuildTrees(DeflateTables.CanonicalCodes(literals), DeflateTables.CanonicalCodes(distances));
    }
}
