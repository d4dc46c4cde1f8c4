/*
 * Loads skill definitions from an encrypted asset. The whole asset is decrypted with a fixed key
 * string and then split into fixed-size stClientSkillData records keyed by id, keeping the first
 * record for each id. GetData returns the result of Clone on the stored entry. GetCoolTime and
 * IsAngerIgnore read fields directly and return 0 or false for unknown ids.
 */
using System.Collections.Generic;
using FenneVo;

public static class SkillData
{
  static Dictionary<int, stClientSkillData> Storage = new Dictionary<int, stClientSkillData>();

  public static void ReadData()
  {
    Storage.Clear();

    UnityEngine.TextAsset text = AssetManager.Load<UnityEngine.TextAsset>("Data/ClientSkillData");

    FenneVo.LanvatiaConverter converter = new FenneVo.LanvatiaConverter();
    // This must be the same key the asset was encrypted with. Per AESDecrypt256, its first 16
    // characters also serve as the IV.
    byte[] decbuffer = converter.AESDecrypt256(text.bytes, 0, text.bytes.Length, "REPLACE_WITH_32_CHAR_AES_KEY_000");

    stClientSkillData[] ReceiveData = LanvatiaConverter.ByteToStruct<stClientSkillData>(decbuffer);

    for (int i = 0; i < ReceiveData.Length; ++i)
    {
      if (Storage.ContainsKey(ReceiveData[i].nUID)) continue;

      Storage.Add(ReceiveData[i].nUID, ReceiveData[i]);
    }
  }

  public static bool GetData(int nUID, out stClientSkillData Data)
  {
    if (Storage.TryGetValue(nUID, out Data) == false)
    {
      Data = new stClientSkillData();
      return false;
    }

    Data = Storage[nUID].Clone();
    return true;
  }

  public static float GetCoolTime(int nUID)
  {
    stClientSkillData Data;
    if (Storage.TryGetValue(nUID, out Data) == false)
      return 0;

    return Data.fCoolTime;
  }

  public static bool IsAngerIgnore(int nUID)
  {
    stClientSkillData Data;
    if (Storage.TryGetValue(nUID, out Data) == false)
      return false;

    return Data.bAngerIgnore;
  }
}
