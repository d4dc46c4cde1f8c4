/*
 * Holds character base stats and per-level play point costs, loaded from two binary assets into
 * static tables. ReadData fills the per-character table and the shared common record.
 * CalculateState starts from a character's base record and adds fixed per-level increments, and
 * ReadPlaypointData fills the table that GetNeedPlaypoint reads. Each reader must run before the
 * query that uses its table.
 */
using UnityEngine;
using System.Collections.Generic;
using FenneVo;

public static class CharacterData
{
    static Dictionary<int, stClientCharacterData> Storage = new Dictionary<int, stClientCharacterData>();
    /// <summary>
    /// Replaced by ReadData; until then it holds a newly constructed record.
    /// </summary>
    public static stClientCharacterCommonData StorageCommon = new stClientCharacterCommonData();

	static Dictionary<int, stNeedPlayPoint> StoragePlaypoint = new Dictionary<int, stNeedPlayPoint>();


    public static long[] levelupExp = new long[]{ 6, 17, 35, 89, 165, 465, 1020, 2096, 3572, 5512, 7980, 12812, 20787, 31698, 46884, 67481, 93262, 140798, 204257, 286732, 391578, 561424, 781510, 1060886, 1494360, 2076142, 2999362, 4381345, 6124553, 8954678, 11955815, 15570178, 19875581, 25767983, 32847696};

    public static void ReadData()
    {
        Storage.Clear();
        TextAsset textAsset = AssetManager.Load<TextAsset>("Data/ClientCharacterData");
        int offset = 0;
        
        // The common record comes first in the asset and is read as a single struct. The shared
        // offset then points at the per-character records, which are read with a length argument
        // of 0.
        stClientCharacterCommonData[] datas = LanvatiaConverter.ByteToStruct<stClientCharacterCommonData>(textAsset.bytes, ref offset, 1);
        StorageCommon = datas[0];

        stClientCharacterData[] Data = LanvatiaConverter.ByteToStruct<stClientCharacterData>(textAsset.bytes, ref offset, 0);
        for (int i = 0; i < Data.Length; i++)
        {
            // Only the first record for each nUID is kept.
            if (Storage.ContainsKey(Data[i].nUID) == false)
                Storage.Add(Data[i].nUID, Data[i]);
        }
    }

    /// <summary>
    /// Level 1 adds nothing because the level is reduced by one before scaling. For example, UID 1
    /// at level 5 gets 4 × 130 = 520 added to fAttack and 4 × 904 = 3616 added to nMaxHp. UIDs
    /// other than 1 to 3 get their stored record with nothing added, and an unknown UID gets a
    /// newly constructed record.
    /// </summary>
    public static void CalculateState(int nUID, int nLevel, out stClientCharacterData Data)
    {
        if (Storage.ContainsKey(nUID) == false)
        {
            Data = new stClientCharacterData();
            return;
        }

        Data = Storage[nUID];
        nLevel--;
        switch (nUID)
        {
            case 1:
                Data.fAttack        += nLevel * 130;
                Data.nMaxHp         += nLevel * 904;
                Data.fDefence       += nLevel * 67;
                Data.fStrikeChance  += nLevel * 0.0029f;
                Data.fStrikeResistance += nLevel * 0.0008f;
                break;
            case 2:
                Data.fAttack        += nLevel * 135;
                Data.nMaxHp         += nLevel * 873;
                Data.fDefence       += nLevel * 50;
                Data.fStrikeChance  += nLevel * 0.0058f;
                Data.fStrikeResistance += nLevel * 0.0015f;
                break;
            case 3:
                Data.fAttack        += nLevel * 120;
                Data.nMaxHp         += nLevel * 842;
                Data.fDefence       += nLevel * 50;
                Data.fStrikeChance  += nLevel * 0.0043f;
                Data.fStrikeResistance += nLevel * 0.0008f;
                break;
            default:
                break;
        }
    }
    public static void ReadPlaypointData()
    {
        StoragePlaypoint.Clear();
        TextAsset textAsset = AssetManager.Load<TextAsset>("Data/NeedPlayPointData");
        int offset = 0;

        stNeedPlayPoint[] Data = LanvatiaConverter.ByteToStruct<stNeedPlayPoint>(textAsset.bytes, ref offset, 0);
        for (int i = 0; i < Data.Length; i++)
        {
            // Keys are array positions, not a value from the record, so entry i holds level i + 1.
            if (StoragePlaypoint.ContainsKey(i) == false)
            {
                StoragePlaypoint.Add(i, Data[i]);
            }
        }
    }

    /// <summary>
    /// Level 1 reads entry 0; a level with no entry throws KeyNotFoundException from the dictionary
    /// indexer.
    /// </summary>
    public static int GetNeedPlaypoint(int nLevel)
    {
        return StoragePlaypoint[nLevel - 1].nNeedPlayPoint;
    }

}
