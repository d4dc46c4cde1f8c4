/*
 * Checks that LanvatiaConverter packs values and structs into byte buffers and reads them back in
 * the same order, pads and cuts fixed-width strings, hashes every path segment with HMAC-SHA1, and
 * seals data with AES-256-CBC. Each test builds its own converter or calls the static members, so
 * no state is shared between tests. The last two tests rebuild the expected output with the .NET
 * crypto classes, which pins the converter to those exact schemes.
 */
using System.Security.Cryptography;
using System.Text;
using FenneVo;
using Xunit;

public class LanvatiaConverterTests
{
    /// <summary>
    /// Every character is ASCII, so UTF-8 yields exactly 32 bytes, the length Aes needs for a
    /// 256-bit key; its first 16 characters also serve as the IV.
    /// </summary>
    const string Key = "libtests-own-key-0123456789abcde"; // 32 characters, AES-256

    [Fact]
    public void PacksRecordsAndReadsThemBack()
    {
        // A table as the readers take it: a row count, then packed rows.
        var rows = new[] { new stClientItemData { nUID = 7, szName = "Sword", byJob = 1, byChapter = 2, eKind = E_Item_Kind.WEAPON },
                           new stClientItemData { nUID = 8, szName = "Helm", byJob = 3, byChapter = 4, eKind = E_Item_Kind.HELMET } };
        // Marshal.SizeOf gives the unmanaged size of one row, which is what each StructureToByte
        // call must advance the offset by for the final length check to hold.
        int size = System.Runtime.InteropServices.Marshal.SizeOf<stClientItemData>();
        // Four bytes for the int row count, then room for exactly two rows.
        byte[] buffer = new byte[4 + 2 * size];
        int offset = 0;
        // The count is written first, so readers have to take it before any row.
        LanvatiaConverter.StructureToByte(rows.Length, buffer, ref offset);
        foreach (var row in rows)
            LanvatiaConverter.StructureToByte(row, buffer, ref offset);
        // Offset landing exactly on the end shows that every write moved it by its marshalled
        // size, with no gaps and no overrun.
        Assert.Equal(buffer.Length, offset);

        int pos = 0;
        int count = LanvatiaConverter.ByteToValue<int>(buffer, ref pos);
        // This overload reads exactly count rows starting at pos, in the same order the writes
        // used.
        var back = LanvatiaConverter.ByteToStruct<stClientItemData>(buffer, ref pos, count);
        Assert.Equal(rows, back);
        // Slicing off the 4-byte count lets the overload without a position start at byte 0 of the
        // rows; its second element must equal the second row written.
        Assert.Equal(rows[1], LanvatiaConverter.ByteToStruct<stClientItemData>(buffer[4..])[1]);
    }

    [Fact]
    public void FixedStringsPadAndCut()
    {
        // Widths are byte counts: "영웅" is 6 UTF-8 bytes (3 per Hangul syllable), so it is padded
        // with 2 zero bytes to 8, while "abcdef" is cut to 4.
        byte[] bytes = [.. LanvatiaConverter.StringToByte("영웅", 8), .. LanvatiaConverter.StringToByte("abcdef", 4)];
        Assert.Equal(12, bytes.Length);
        int offset = 0;
        // The padding comes back as two NUL characters, so ToString does not trim the zero bytes.
        Assert.Equal("영웅\0\0", LanvatiaConverter.ToString(bytes, ref offset, 8));
        Assert.Equal("abcd", LanvatiaConverter.ToString(bytes, ref offset, 4));
        // Each read advances the shared offset by its width, 8 + 4 = 12.
        Assert.Equal(12, offset);
    }

    [Fact]
    public void HashesEachPathSegmentWithTheKey()
    {
        // Reference result: HMAC-SHA1 keyed with the UTF-8 key, written as lowercase hex.
        string Hmac(string s) => Convert.ToHexString(HMACSHA1.HashData(Encoding.UTF8.GetBytes(Key), Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
        var converter = new LanvatiaConverter();

        // Each '/'-separated segment is hashed on its own and the separator is kept, so the path
        // depth survives.
        string hashed = converter.GetEncryptPathName("data/itemdata", Key);
        Assert.Equal(Hmac("data") + "/" + Hmac("itemdata"), hashed);
        // A fresh instance gives the same result, so the output depends only on the path and the
        // key.
        Assert.Equal(hashed, new LanvatiaConverter().GetEncryptPathName("data/itemdata", Key));
        // The key is case sensitive: upper-casing it changes the HMAC key bytes and therefore
        // every segment.
        Assert.NotEqual(hashed, converter.GetEncryptPathName("data/itemdata", Key.ToUpperInvariant()));
    }

    [Fact]
    public void AesRoundTripsWithTheKeyAndItsFirst16CharsAsIv()
    {
        var converter = new LanvatiaConverter();
        byte[] plain = Encoding.UTF8.GetBytes("a table that the game keeps sealed");

        // The asserted length leaves no room for a prepended IV, so the output is ciphertext only.
        byte[] sealedBytes = converter.AESEncrypt256(plain, Key);
        Assert.Equal(48, sealedBytes.Length); // 34 bytes padded to whole 16-byte blocks
        // Decryption takes an offset and a length, so a sealed block can be opened inside a larger
        // buffer; here it spans the whole array.
        Assert.Equal(plain, converter.AESDecrypt256(sealedBytes, 0, sealedBytes.Length, Key));

        // An independent check: plain .NET AES-CBC with its default PKCS7 padding and an IV made
        // from the UTF-8 bytes of the key's first 16 characters must open what the converter
        // sealed.
        using var aes = Aes.Create();
        aes.Key = Encoding.UTF8.GetBytes(Key);
        Assert.Equal(plain, aes.DecryptCbc(sealedBytes, Encoding.UTF8.GetBytes(Key[..16])));
    }
}
