/*
 * Encodes bits with the test's own range encoder, then checks that the library's Decoder with
 * BitTreeDecoder gets the same symbols back, both for plain trees (most significant bit first) and
 * reverse trees (least significant bit first). Encoder and decoder must start every probability at
 * 1024 out of 2048 and update them the same way, and both streams must be decoded in the order
 * they were encoded, because they share one coded byte stream.
 */
using System.IO;
using SevenZip.Compression.RangeCoder;
using Xunit;

public class SevenZipTests
{
    // The test's own range encoder: the counterpart of the decoder, with 11-bit probabilities
    // that move 1/32 of the way towards each coded bit.
    class RangeEncoder
    {
        readonly MemoryStream output = new MemoryStream();
        /// <summary>
        /// Kept wider than 32 bits so that a carry out of the top shows up in bit 32.
        /// </summary>
        ulong low;
        uint range = 0xFFFFFFFF;
        /// <summary>
        /// cache holds the last settled top byte, which a later carry may still raise by one.
        /// </summary>
        byte cache;
        /// <summary>
        /// Count of bytes waiting to be written: the cache plus any 0xFF bytes after it. Starting
        /// at 1 makes the first byte written the initial zero cache.
        /// </summary>
        long cacheSize = 1;

        public void Encode(ushort[] probs, int index, uint bit)
        {
            // bound splits the range in proportion to the chance of a 0: with probability 1024 the
            // split falls in the middle.
            uint bound = (range >> 11) * probs[index];
            if (bit == 0)
            {
                range = bound;
                // The probability moves 1/32 of the way toward 2048: 1024 becomes 1024 + 32 =
                // 1056.
                probs[index] += (ushort)((2048 - probs[index]) >> 5);
            }
            else
            {
                low += bound;
                range -= bound;
                // After a 1 it moves down by 1/32: 1024 becomes 992.
                probs[index] -= (ushort)(probs[index] >> 5);
            }
            // Keeping the range at or above 2^24 preserves precision for the 11-bit multiply; each
            // shift pushes one byte out of low.
            for (; range < (1u << 24); range <<= 8)
                ShiftLow();
        }

        void ShiftLow()
        {
            // A top byte below 0xFF cannot take a carry from later bits, and a carry already
            // present in bit 32 settles everything pending; only a 0xFF top byte without a carry
            // has to wait.
            if ((uint)low < 0xFF000000u || (low >> 32) != 0)
            {
                byte carry = (byte)(low >> 32), next = cache;
                // Writes the cache plus any carry, then the pending 0xFF bytes, which a carry
                // turns into 0x00.
                for (; cacheSize != 0; cacheSize--, next = 0xFF)
                    output.WriteByte((byte)(next + carry));
                cache = (byte)((uint)low >> 24);
            }
            cacheSize++;
            // The top byte has been handed to the cache or the pending count, so only the low 24
            // bits stay and are shifted up.
            low = (low & 0x00FFFFFF) << 8;
        }

        public byte[] Finish()
        {
            // Five shifts push out the four bytes of low and the cache, so the decoder has every
            // byte it needs.
            for (int i = 0; i < 5; i++)
                ShiftLow();
            return output.ToArray();
        }
    }

    /// <summary>
    /// 1 &lt;&lt; bits entries for the node indices; index 0 is never used because nodes are
    /// numbered from 1.
    /// </summary>
    static ushort[] Models(int bits) => Enumerable.Repeat((ushort)1024, 1 << bits).ToArray();

    [Fact]
    public void DecodesBitTreeSymbolsTheTestEncoded()
    {
        uint[] symbols = { 5, 0, 7, 5, 2, 5 };
        uint[] reversed = { 6, 1, 3 };
        var encoder = new RangeEncoder();
        ushort[] tree = Models(3), reverseTree = Models(4);
        foreach (uint s in symbols)
            for (int i = 2, m = 1; i >= 0; i--)
            {
                uint bit = (s >> i) & 1;
                encoder.Encode(tree, m, bit);
                m = (m << 1) | (int)bit;
            }
        foreach (uint s in reversed)
            for (int i = 0, m = 1; i < 4; i++)
            {
                uint bit = (s >> i) & 1;
                encoder.Encode(reverseTree, m, bit);
                m = (m << 1) | (int)bit;
            }

        // The decoders start with fresh models, matching the fresh arrays the encoder began with.
        var decoder = new Decoder();
        decoder.Init(new MemoryStream(encoder.Finish()));
        var treeDecoder = new BitTreeDecoder(3);
        var reverseDecoder = new BitTreeDecoder(4);
        treeDecoder.Init();
        reverseDecoder.Init();
        // ToArray runs the lazy Select in order, so symbols are decoded in the sequence they were
        // encoded.
        Assert.Equal(symbols, symbols.Select(_ => treeDecoder.Decode(decoder)).ToArray());
        Assert.Equal(reversed, reversed.Select(_ => reverseDecoder.ReverseDecode(decoder)).ToArray());
    }
}
