/*
 * Loads shop items for tabs 0 to 6 from a binary asset laid out as seven blocks, each a 4-byte
 * count followed by that many stClientExportShopInfo records. A tab with count 0 gets no entry,
 * and GetData returns an empty array with false for it.
 */
using System.Collections.Generic;
using FenneVo;
using UnityEngine;

public static class ShopData
{
  static Dictionary<int, stClientExportShopInfo[]> Storage = new Dictionary<int, stClientExportShopInfo[]>();

  public static void ReadData()
  {
    Storage.Clear();

    TextAsset text = AssetManager.Load<TextAsset>("Data/ClientShopData");

    stClientExportShopInfo[] ReceiveData;

    int nCount = 0;
    int nStartIdx = 0;
    for (int i = 0; i < 7; i++)
    {
      nCount = FenneVo.LanvatiaConverter.ByteToValue<int>(text.bytes, ref nStartIdx);
      // A zero count has no records after it, so skipping here leaves the cursor on the next tab's
      // count.
      if (nCount == 0) continue;

      ReceiveData = FenneVo.LanvatiaConverter.ByteToStruct<stClientExportShopInfo>
      (text.bytes, ref nStartIdx, nCount);

      if (Storage.ContainsKey(i)) continue;

      Storage.Add(i, ReceiveData);
    }
  }

  public static bool GetData(int nTab, out stClientExportShopInfo[] Data)
  {
    if (Storage.ContainsKey(nTab))
    {
      Data = Storage[nTab];
      return true;
    }

    Data = new stClientExportShopInfo[0];

    return false;
  }
}
