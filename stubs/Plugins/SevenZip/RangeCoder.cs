// Stand-in for the LZMA SDK's range decoder (SevenZip.Compression.RangeCoder Decoder and BitDecoder) that src/SevenZip calls.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
    /// <summary>
    /// Keeps the interval [Code within 0..Range) of the arithmetic-coded stream. Range is kept at
    /// 2^24 or more by shifting in one byte of input at a time.
    /// </summary>
    public class Decoder
    {
        public const uint kTopValue = 1 << 24;

        public uint Range;
        public uint Code;
        public Stream Stream;

        /// <summary>
        /// The stream starts with five bytes: a zero the encoder always writes first, then the
        /// first 32 bits of the code.
        /// </summary>
        public void Init(Stream stream)
        {
            Stream = stream;
            Code = 0;
            Range = 0xFFFFFFFF;
            for (int i = 0; i < 5; i++)
                Code = (Code << 8) | (byte)Stream.ReadByte();
        }

        public void Normalize()
        {
            while (Range < kTopValue)
            {
                Code = (Code << 8) | (byte)Stream.ReadByte();
                Range <<= 8;
            }
        }
    }

    /// <summary>
    /// One adaptive binary model: Prob is the chance of a 0 bit in 1/2048ths, moved 1/32 of the
    /// way towards each bit it decodes.
    /// </summary>
    public struct BitDecoder
    {
        public const int kNumBitModelTotalBits = 11;
        public const uint kBitModelTotal = 1 << kNumBitModelTotalBits;
        const int kNumMoveBits = 5;

        uint Prob;

        public void Init()
        {
            Prob = kBitModelTotal >> 1;
        }

        public uint Decode(Decoder rangeDecoder)
        {
            // The part of the range below bound stands for a 0 bit, the rest for a 1 bit.
            uint bound = (rangeDecoder.Range >> kNumBitModelTotalBits) * Prob;
            uint bit;
            if (rangeDecoder.Code < bound)
            {
                rangeDecoder.Range = bound;
                Prob += (kBitModelTotal - Prob) >> kNumMoveBits;
                bit = 0;
            }
            else
            {
                rangeDecoder.Range -= bound;
                rangeDecoder.Code -= bound;
                Prob -= Prob >> kNumMoveBits;
                bit = 1;
            }
            rangeDecoder.Normalize();
            return bit;
        }
    }
}
