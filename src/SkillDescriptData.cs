/*
 * Loads skill description records from a flat array of fixed-size records into a dictionary keyed
 * by id, keeping the first record for each id. GetData reports a miss with a default struct and
 * false, and GetDescript reports one with an empty string.
 */
using System.Collections.Generic;
using FenneVo;

public static class SkillDescriptData
{
  static Dictionary<int, stClientSkillDescriptData> Storage = new Dictionary<int, stClientSkillDescriptData>();

  public static void ReadData()
  {
    Storage.Clear();

    UnityEngine.TextAsset text = AssetManager.Load<UnityEngine.TextAsset>("Data/ClientSkillDescriptData");

    stClientSkillDescriptData[] ReceiveData = LanvatiaConverter.ByteToStruct<stClientSkillDescriptData>(text.bytes);

    for (int i = 0; i < ReceiveData.Length; ++i)
    {
      if (Storage.ContainsKey(ReceiveData[i].nUID)) continue;

      Storage.Add(ReceiveData[i].nUID, ReceiveData[i]);
    }
  }

  public static bool GetData(int nUID, out stClientSkillDescriptData Data)
  {
    if (Storage.ContainsKey(nUID))
    {
      Data = Storage[nUID];
      return true;
    }
    else Data = new stClientSkillDescriptData(); return false;
  }

  public static string GetDescript(int nUID)
  {
    if (Storage.ContainsKey(nUID))
    {
      return Storage[nUID].szDescript;
    }

    return string.Empty;
  }
}
