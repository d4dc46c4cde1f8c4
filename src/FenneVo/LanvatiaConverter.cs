/*
 * Converts between managed values and raw byte buffers for the data-table loaders, using Marshal
 * to copy structs through unmanaged memory that each call allocates and frees. The readers and
 * writers that take an offset advance a cursor the caller owns by the marshalled size, so
 * successive calls walk through consecutive records in one buffer. It also writes an object's
 * fields to text by reflection and formats byte counts as readable sizes. It hashes path segments
 * with HMAC-SHA1 and runs Rijndael CBC encryption and decryption, deriving both the key and the IV
 * from one string.
 */
using System.Runtime.InteropServices;
using System;
using System.Text;

using System.Security.Cryptography;

namespace FenneVo
{
  public class LanvatiaConverter
  {
    public LanvatiaConverter() { }

    /// <summary>
    /// Recursively appends each public and non-public instance field of subject as a "name : value"
    /// line inside braces, indented by dep tabs. Interface-typed fields are skipped. A generic
    /// field whose runtime value is an ICollection, and any array field, lists its elements on one
    /// line. Elements that are classes recurse one level deeper, and any other element is written
    /// with its ToString value. A generic field holding a non-collection value falls back to a
    /// plain name : value line.
    /// </summary>
    public static void MakeFieldInfo(ref StringBuilder strBuilder, object subject, ref int dep)
    {
      System.Reflection.FieldInfo[] fInfos = subject.GetType().GetFields(
                  System.Reflection.BindingFlags.NonPublic |
                  System.Reflection.BindingFlags.Instance |
                  System.Reflection.BindingFlags.Public);

      string tab = string.Empty;
      // For dep = 2 the prefix is two tab characters, and nested objects get one more.
      for (int i = 0; i < dep; i++) { tab += "\t"; }

      strBuilder.Append("\r\n" + "{\r\n");

      foreach (System.Reflection.FieldInfo fi in fInfos)
      {
        if (fi.FieldType.IsInterface) continue;

        if (fi.FieldType.IsGenericType)
        {
          if (typeof(System.Collections.ICollection).IsAssignableFrom(fi.GetValue(subject).GetType()))
          {
            strBuilder.AppendFormat("{0}{1} : ", tab, fi.Name);
            foreach (object obj in (System.Collections.ICollection)fi.GetValue(subject))
            {
              if (obj.GetType().IsClass)
              {
                // dep is a ref shared by the whole recursion, so it is raised before the nested
                // call and lowered after it; without the decrement, later sibling fields would
                // print with the deeper indentation.
                dep += 1;
                MakeFieldInfo(ref strBuilder, obj, ref dep);
                dep -= 1;
              }
              else strBuilder.AppendFormat("{0}{1}, ", tab, obj);
            }
            strBuilder.Append("\r\n");
          }
          else strBuilder.AppendFormat("{0}{1} : {2}\r\n", tab, fi.Name, fi.GetValue(subject));
        }
        else if (fi.FieldType.IsArray)
        {
          strBuilder.AppendFormat("{0}{1} : ", tab, fi.Name);
          foreach (object obj in (System.Array)fi.GetValue(subject))
          {
            if (obj.GetType().IsClass)
            {
              dep += 1;
              MakeFieldInfo(ref strBuilder, obj, ref dep);
              dep -= 1;
            }
            else strBuilder.AppendFormat("{0}, ", obj);
          }
          strBuilder.Append("\r\n");
        }
        else
          strBuilder.AppendFormat("{0}{1} : {2}\r\n", tab, fi.Name, fi.GetValue(subject));
      }
      strBuilder.Append("}");
    }

    /// <summary>
    /// Marshals obj into a new array of exactly Marshal.SizeOf(obj) bytes, staging it in freshly
    /// allocated unmanaged memory. Passing false for fDeleteOld is right here because that memory
    /// holds no earlier structure.
    /// </summary>
    public static byte[] StructureToByte(object obj)
    {
      int size = Marshal.SizeOf(obj);
      IntPtr buffer = Marshal.AllocHGlobal(size);
      Marshal.StructureToPtr(obj, buffer, false);

      byte[] bytes = new byte[size];
      Marshal.Copy(buffer, bytes, 0, size);

      Marshal.FreeHGlobal(buffer);

      return bytes;
    }

    /// <summary>
    /// Same marshalling as the overload above, but copies into buffer starting at nOffset and then
    /// advances nOffset by the size, so chained calls pack structs back to back. Buffer needs at
    /// least size bytes free from nOffset, or Marshal.Copy throws.
    /// </summary>
    public static void StructureToByte(object obj, byte[] buffer, ref int nOffset)
    {
      int size = Marshal.SizeOf(obj);
      IntPtr BytePtr = Marshal.AllocHGlobal(size);
      Marshal.StructureToPtr(obj, BytePtr, false);

      Marshal.Copy(BytePtr, buffer, nOffset, size);

      Marshal.FreeHGlobal(BytePtr);

      nOffset += size;
    }

    /// <summary>
    /// Reads one T at _nPos and advances _nPos by Marshal.SizeOf(T). For T = int that is 4 bytes in
    /// machine byte order, which is how the loaders read counts. The new T() instance is replaced
    /// by the marshalled result.
    /// </summary>
    public static T ByteToValue<T>(byte[] buffer, ref int _nPos) where T : new()
    {
      int size = Marshal.SizeOf(typeof(T));

      T obj = new T();
      IntPtr BytePtr = Marshal.AllocHGlobal(size);
      Marshal.Copy(buffer, _nPos, BytePtr, size);

      obj = (T)Marshal.PtrToStructure(BytePtr, typeof(T));
      Marshal.FreeHGlobal(BytePtr);

      _nPos += size;

      return obj;
    }

    /// <summary>
    /// Reads an array of T starting at nOffset and leaves nOffset just past the last record read.
    /// With nMaxCount 0 the count is the number of whole records remaining: 100 bytes left and a
    /// 12-byte struct give 8 records, and the last 4 bytes stay unread. A positive nMaxCount reads
    /// exactly that many records, and Marshal.Copy throws if the buffer is too short.
    /// </summary>
    public static T[] ByteToStruct<T>(byte[] buffer, ref int nOffset, int nMaxCount = 0)
    {
      int nStructCount = (buffer.Length - nOffset);

      int size = Marshal.SizeOf(typeof(T));

      if (nMaxCount == 0)
      {
        nMaxCount = nStructCount / size;
      }

      int nReadCount = 0;

      T[] obj = new T[nMaxCount];

      while (nReadCount < nMaxCount)
      {
        IntPtr BytePtr = Marshal.AllocHGlobal(size);
        Marshal.Copy(buffer, nOffset, BytePtr, size);
        obj[nReadCount++] = (T)Marshal.PtrToStructure(BytePtr, typeof(T));
        Marshal.FreeHGlobal(BytePtr);

        nOffset += (size);
      }

      return obj;
    }

    /// <summary>
    /// Reads as many whole T records as fit, starting from offset 0. Trailing bytes shorter than
    /// one record are dropped, and an empty buffer gives an empty array.
    /// </summary>
    public static T[] ByteToStruct<T>(byte[] buffer)
    {
      int size = Marshal.SizeOf(typeof(T));

      int nOffset = 0;

      int nStructCount = (buffer.Length - nOffset);

      int nMaxCount = nStructCount / size;

      int nReadCount = 0;

      T[] obj = new T[nMaxCount];

      while (nReadCount < nMaxCount)
      {
        IntPtr BytePtr = Marshal.AllocHGlobal(size);
        Marshal.Copy(buffer, nOffset, BytePtr, size);
        obj[nReadCount++] = (T)Marshal.PtrToStructure(BytePtr, typeof(T));
        Marshal.FreeHGlobal(BytePtr);

        nOffset += (size);
      }

      return obj;
    }

    /// <summary>
    /// Reads a 4-byte int in machine byte order and moves the cursor forward by 4.
    /// </summary>
    public static int ToInt(byte[] bytes, ref int nOffset)
    {
      int n = BitConverter.ToInt32(bytes, nOffset); nOffset += 4; return n;
    }

    /// <summary>
    /// Decodes exactly size bytes as UTF-8 and advances the cursor by size. Zero padding in a
    /// fixed-width field comes back as '\0' characters and is not trimmed.
    /// </summary>
    public static string ToString(byte[] bytes, ref int nOffset, int size)
    {
      string str = Encoding.UTF8.GetString(bytes, nOffset, size);
      nOffset += size;

      return str;
    }

    /// <summary>
    /// Array.Resize pads with zero bytes or cuts off the end, so the result is always exactly
    /// fixsize bytes, matching the fixed width that ToString above reads back.
    /// </summary>
    public static byte[] StringToByte(string str, int fixsize)
    {
      byte[] bytes = Encoding.UTF8.GetBytes(str);

      Array.Resize<byte>(ref bytes, fixsize);

      return bytes;
    }

    /// <summary>
    /// Picks the largest binary unit the count reaches and shows one decimal place, with the
    /// separator following the current culture. For example, 1536 gives "1.5 KB" and 3221225472
    /// gives "3.0 GB". Anything under 1024 is printed as the raw number followed by " Bytes".
    /// </summary>
    public static string GetFileSize(double byteCount)
    {
      string returnStr;
      if (byteCount >= 1073741824.0)
        returnStr = String.Format("{0:F1} GB", byteCount / 1073741824.0);
      else if (byteCount >= 1048576.0)
        returnStr = String.Format("{0:F1} MB", byteCount / 1048576.0);
      else if (byteCount >= 1024.0)
        returnStr = String.Format("{0:F1} KB", byteCount / 1024.0);
      else
        returnStr = byteCount.ToString() + " Bytes";

      return returnStr;
    }

    //// 암호화 알고리즘

    // pathName 을 SHA 암호화해서 변환해주는 함수
    // pathName : 원본 url 주소
    public string GetEncryptPathName(string pathName, string encryptionkey)
    {
      // Each '/'-separated segment is hashed on its own and the slashes are kept, so "a/b" becomes
      // two 40-character digests joined by '/'. Empty segments, such as the one before a leading
      // slash, are hashed as well rather than dropped.
      StringBuilder builder = new StringBuilder();

      string[] TempPathNames = pathName.Split('/');
      for (int i = 0; i < TempPathNames.Length; ++i)
      {
        builder.Append(SHA1Encrypt(TempPathNames[i], encryptionkey));

        if (i < TempPathNames.Length - 1)
          builder.Append("/");
      }

      return builder.ToString();
    }

    /// <summary>
    /// Computes HMAC-SHA1 keyed with the UTF-8 bytes of encryptionkey and writes the 20-byte result
    /// as 40 lowercase hex characters, so the same source and key always give the same string.
    /// </summary>
    public string SHA1Encrypt(string source, string encryptionkey)
    {
      var sha = new HMACSHA1(Encoding.UTF8.GetBytes(encryptionkey));
      byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(source));
      var sb = new StringBuilder();
      foreach (byte b in hash)
        sb.AppendFormat("{0:x2}", b);
      return sb.ToString();
    }

    /// <summary>
    /// Encrypts the whole array in one TransformFinalBlock call with PKCS7 padding. The output is
    /// the input rounded up to a multiple of 16, plus a full block when the input is already
    /// aligned: 32 bytes in give 48 out. The UTF-8 key bytes must be 16, 24 or 32 long for the Key
    /// setter to accept them. The IV is the first 16 characters of the same string, which must
    /// encode to 16 bytes.
    /// </summary>
    public byte[] AESEncrypt256(byte[] arrbytes, string encryptionkey)
    {
      byte[] encrypted = null;
      try
      {
        //RijndaelManaged object used to encrypt the data.
        RijndaelManaged aesAlg = new RijndaelManaged();
        aesAlg.KeySize = 256;
        aesAlg.BlockSize = 128;

        aesAlg.Mode = CipherMode.CBC;
        aesAlg.Padding = PaddingMode.PKCS7;
        aesAlg.Key = Encoding.UTF8.GetBytes(encryptionkey);
        aesAlg.IV = Encoding.UTF8.GetBytes(encryptionkey.Substring(0, 16));

        //Create a encryptor to perform the stream transform.
        ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

        encrypted = encryptor.TransformFinalBlock(arrbytes, 0, arrbytes.Length);
      }
      catch (Exception E)
      {
        throw E;
      }

      return encrypted;
    }

    /// <summary>
    /// Reverses AESEncrypt256 over length bytes from offset, using the same key and IV derivation,
    /// and strips the padding so the result is shorter than the input. A wrong key or truncated
    /// data normally fails the padding check with a CryptographicException, which is rethrown.
    /// </summary>
    public byte[] AESDecrypt256(byte[] arrbytes, int offset, int length, string encryptionkey)
    {
      byte[] retByte;
      try
      {

        // RijndaelManaged object used to decrypt the data.
        RijndaelManaged aesAlg = new RijndaelManaged();
        aesAlg.KeySize = 256;
        aesAlg.BlockSize = 128;
        aesAlg.Mode = CipherMode.CBC;
        aesAlg.Padding = PaddingMode.PKCS7;
        aesAlg.Key = Encoding.UTF8.GetBytes(encryptionkey);
        aesAlg.IV = Encoding.UTF8.GetBytes(encryptionkey.Substring(0, 16));

        // Create a decrytor to perform the stream transform.
        ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

        retByte = decryptor.TransformFinalBlock(arrbytes, offset, length);
      }
      catch (Exception E)
      {
        throw E;
      }

      return retByte;
    }
  }
}
