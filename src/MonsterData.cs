/*
 * Loads monster definitions from a flat array of fixed-size records into a dictionary keyed by id,
 * keeping the first record for each id. GetData gives a default struct for unknown ids, so a miss
 * looks the same as an all-default entry.
 */
using System.Collections.Generic;
using FenneVo;

public static class MonsterData
{
  static Dictionary<int, stClientMonsterData> Storage = new Dictionary<int, stClientMonsterData>();

  public static void ReadData()
  {
    Storage.Clear();


    UnityEngine.TextAsset text = AssetManager.Load<UnityEngine.TextAsset>("Data/ClientMonsterData");
    stClientMonsterData[] ReceiveData = LanvatiaConverter.ByteToStruct<stClientMonsterData>(text.bytes);

    for (int i = 0; i < ReceiveData.Length; ++i)
    {
      if (Storage.ContainsKey(ReceiveData[i].nUID)) continue;

      Storage.Add(ReceiveData[i].nUID, ReceiveData[i]);
    }
  }

  public static void GetData(int nUID, out stClientMonsterData Data)
  {
    if (Storage.ContainsKey(nUID))
      Data = Storage[nUID];
    else Data = new stClientMonsterData();
  }
}
