using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenneVo;

/// <summary>
/// The monster cards a dungeon building needs per level, read from the table that
/// Export_DungeonsConstructionConsumption writes: an int count, then that many
/// stDungeonsConstructionConsumptionInfo, keyed kind*10000 + detail*100 + level as there.
/// </summary>
public class DungeonsConstructionConsumptionManager
{
    static DungeonsConstructionConsumptionManager instance;

    Dictionary<int, stDungeonsConstructionConsumptionInfo> Dic_DungeonsConstructionConsumption = new Dictionary<int, stDungeonsConstructionConsumptionInfo>();

    public static DungeonsConstructionConsumptionManager GetInstance()
    {
        if (instance == null)
        {
            instance = new DungeonsConstructionConsumptionManager();
        }
        return instance;
    }

    public IEnumerator InitDungeonsConstructionConsumptionData()
    {
        Dic_DungeonsConstructionConsumption.Clear();

        TextAsset txt = AssetManager.Load<TextAsset>("Data/DungeonsConstructionConsumption");
        int nOffset = 0;
        int nCount = LanvatiaConverter.ByteToValue<int>(txt.bytes, ref nOffset);
        if (nCount > 0)
        {
            foreach (stDungeonsConstructionConsumptionInfo info in LanvatiaConverter.ByteToStruct<stDungeonsConstructionConsumptionInfo>(txt.bytes, ref nOffset, nCount))
            {
                int key = info.nDungeonKind * 10000 + info.nDungeonDetailsKind * 100 + info.nDungeonLevel;
                if (!Dic_DungeonsConstructionConsumption.ContainsKey(key))
                    Dic_DungeonsConstructionConsumption.Add(key, info);
            }
        }
        yield return null;
    }

    /// <summary>
    /// Fills the three needed ratings and card UIDs for that building level. A level with no row
    /// needs no monster: every UID is 0.
    /// </summary>
    public void GetConsumptionMonsterCardInfo(E_DUNGEON_KIND eKind, E_DUNGEON_DETAIL_KIND eDetailKind, int nLevel, ref int[] nNeedRating, ref int[] nNeedUID)
    {
        stDungeonsConstructionConsumptionInfo info;
        bool bFind = Dic_DungeonsConstructionConsumption.TryGetValue((int)eKind * 10000 + (int)eDetailKind * 100 + nLevel, out info);
        for (int i = 0; i < nNeedUID.Length; i++)
        {
            nNeedRating[i] = bFind ? info.nNeedMonsterRating[i] : 0;
            nNeedUID[i] = bFind ? info.nNeedMonsterUID[i] : 0;
        }
    }
}
