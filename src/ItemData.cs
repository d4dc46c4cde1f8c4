/*
 * Holds item definitions in static memory, loaded from a packed binary asset and looked up by item
 * id. ReadData also builds the per-level experience tables and the list of monster-piece ids, so
 * it has to run before the lookups, the exp queries and the monster-piece calls. The two
 * MixClientData overloads merge a server message with the stored definition into an in-game item
 * struct. ClassificationData copies a generic content message into an item message. Fixed id
 * ranges classify items by number alone.
 */
using System.Collections.Generic;
using UnityEngine;
using FenneVo;
using OneMessage = com.zalronix.p2.OneMessage;

public static class ItemData
{
  /// <summary>
  /// The range checks below exclude the min value and include the max: 10000 is not a card, while
  /// 10001 through 19999 are.
  /// </summary>
  public const int minCardId = 10000;
  public const int maxCardId = 19999;
  public const int minMPId = 40000;
  public const int maxMPId = 49999;
  public const int minCostumeId = 50000;
  public const int maxCostumeId = 58000;
  public const int minRuneId = 60000;
  public const int maxRuneId = 60099;
  /// <summary>
  /// This id lies inside the costume range, so IsCostume returns true for it.
  /// </summary>
  public const int id_CardRandom = 51011;

  public const int id_TicketRevival = 59994;
  public const int id_TicketClear = 59995;
  public const int id_FrendShipPoint = 59996;
  public const int id_Gold = 59997;
  public const int id_Soul = 59998;
  public const int id_Gem = 59999;
  public const int id_BossCombatPoint = 58002;
  public const int id_RadePoint = 58004;
  public const int id_StaminaPoint = 59924;

  const string ItemDataPath = "Data/ClientItemData";

  static Dictionary<int, stClientItemData> Storage = new Dictionary<int, stClientItemData>();
  static List<IngameMPData> MonsterPieces = new List<IngameMPData>();

  /// <summary>
  /// Both tables are indexed by rating * 5 + level, giving five ratings of five levels each.
  /// ExpTable holds the cost of each step, and CumulativeExpTable holds the running total up to and
  /// including that index.
  /// </summary>
  static int[] CumulativeExpTable = new int[25];
  static int[] ExpTable = new int[25];

  public static void ReadData()
  {
    Storage.Clear();

    int nAddNum = 0;
    for (int nIndex = 0; nIndex < 25; nIndex++)
    {
      int nSuLevel = nIndex % 5;
      int nChulsoLevel = (nIndex / 5) * 5;

      if (nChulsoLevel <= 0) nChulsoLevel = 1;

      // The level L is (index / 5) * 5 + index % 5, with the base raised to 1 for the first row,
      // and the cost is (L*L + L) * 25. Index 0 has L = 1 and costs 50, index 1 has L = 2 and
      // costs 150, and indexes 4 and 5 both have L = 5 and cost 750.
      ExpTable[nIndex] = ((nChulsoLevel + nSuLevel) * (nChulsoLevel + nSuLevel) + (nChulsoLevel + nSuLevel)) * 25;

      nAddNum += ExpTable[nIndex];
      CumulativeExpTable[nIndex] = nAddNum;
    }

    Storage.Clear();

    TextAsset text = AssetManager.Load<TextAsset>(ItemDataPath);
    // The asset is a flat array of fixed-size records; a trailing fragment shorter than one record
    // is ignored.
    stClientItemData[] ReceiveData = LanvatiaConverter.ByteToStruct<stClientItemData>(text.bytes);

    for (int i = 0; i < ReceiveData.Length; ++i)
    {
      // The first record for an id wins. Later duplicates are skipped before the kind check, so
      // each id is added to MonsterPieces at most once per load.
      if (Storage.ContainsKey(ReceiveData[i].nUID)) continue;

      Storage.Add(ReceiveData[i].nUID, ReceiveData[i]);

      if (ReceiveData[i].eKind == E_Item_Kind.MONSTERPIECE)
      {
        MonsterPieces.Add(new IngameMPData(ReceiveData[i].nUID, 0));
      }
    }
  }

  public static bool GetData(int nUID, out stClientItemData Data)
  {
    if (Storage.TryGetValue(nUID, out Data) == false) return false;
    return true;
  }

  public static string GetName(int nUID)
  {
    stClientItemData Data;
    if (Storage.TryGetValue(nUID, out Data) == false) return string.Empty;
    return Data.szName;
  }

  /// <summary>
  /// Replaces the caller's list with new entries for each known monster-piece id, passing 0 as the
  /// second argument, so callers get their own objects rather than the shared ones.
  /// </summary>
  public static void GetMPBaseData(List<IngameMPData> MPData)
  {
    MPData.Clear();

    for (int c = 0; c < MonsterPieces.Count; c += 1)
    {
      MPData.Add(new IngameMPData(MonsterPieces[c].id, 0));
    }
  }

  /// <summary>
  /// Returns true as soon as any monster piece's IsMakeAble accepts the card id.
  /// </summary>
  public static bool IsCardMakeAble(int cardID)
  {
    for (int c = 0; c < MonsterPieces.Count; c += 1)
    {
      if (MonsterPieces[c].IsMakeAble(cardID))
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Ids missing from the table return the default E_Item_Kind value.
  /// </summary>
  public static E_Item_Kind GetKind(int nUID)
  {
    if (Storage.ContainsKey(nUID))
    {
      return Storage[nUID].eKind;
    }

    else if (ItemData.IsMonsterCard(nUID))
    {
      return default(E_Item_Kind);
    }
    else return default(E_Item_Kind);
  }

  public static bool IsMonsterCard(int nUID)
  {
    return nUID > ItemData.minCardId && nUID <= ItemData.maxCardId;
  }

  public static bool IsCostume(int nUID)
  {
    return nUID > ItemData.minCostumeId && nUID <= ItemData.maxCostumeId;
  }

  public static bool IsRune(int nUID)
  {
    return nUID > ItemData.minRuneId && nUID <= ItemData.maxRuneId;
  }

  public static bool IsPiece(int nUID)
  {
    return nUID > ItemData.minMPId && nUID <= ItemData.maxMPId;
  }

  public static byte GetChapter(int nUID)
  {
    if (Storage.ContainsKey(nUID))
    {
      return Storage[nUID].byChapter;
    }

    return 0;
  }

  /// <summary>
  /// For example, rating 1 at level 2 gives index 7, where L = 7 and the cost is 1400. Any index
  /// above 24 returns 0.
  /// </summary>
  public static int GetItemNeedExp(E_Rating eRating, int nLevel)
  {
    int Index = ((byte)eRating * 5 + nLevel);

    if (Index > 24) return 0;

    return ExpTable[Index];
  }

  /// <summary>
  /// Uses level - 1, so level n returns the total up to step n. Rating 0 at level 2 gives index 1,
  /// which is 50 + 150 = 200. The total runs from index 0 across ratings, so rating 1 at level 0
  /// already returns the sum of rating 0's whole row.
  /// </summary>
  public static int GetItemCumulativeExp(E_Rating eRating, int nLevel)
  {
    int Index = ((byte)eRating * 5 + nLevel - 1);

    if (Index < 0) return 0;

    return CumulativeExpTable[Index];
  }

  /// <summary>
  /// An id missing from the table yields a default struct with nothing filled in. Otherwise the
  /// server fields are combined with the stored name, job, chapter and kind. Rings and necklaces
  /// get enchant level -1. Costume weapons and armor get one fixed move-speed option of 0.05,
  /// whatever options the message carries. Other kinds copy addType[i] and addValue[i] pairwise
  /// into the three-slot option array.
  /// </summary>
  public static stIngameItemData MixClientData(OneMessage.Item _ReceiveData)
  {
    stIngameItemData Data = new stIngameItemData();

    int nUID = _ReceiveData.id;

    if (Storage.ContainsKey(nUID))
    {
      Data.LIndex1 = _ReceiveData.uid1;
      Data.LIndex2 = _ReceiveData.uid2;
      Data.eRating = (E_Rating)(byte)_ReceiveData.@class;
      Data.nItemEnchantLevel = _ReceiveData.lv;
      Data.nItemEnchantEXP = _ReceiveData.exp;

      Data.nBundleCnt = _ReceiveData.number;
      Data.BasicAbility = _ReceiveData.baseValue;
      Data.eQuality = (E_Quality)(byte)_ReceiveData.quality;

      Data.szName = Storage[nUID].szName;
      Data.nUID = Storage[nUID].nUID;

      Data.byJob = Storage[nUID].byJob;
      Data.byChapter = Storage[nUID].byChapter;
      Data.eKind = Storage[nUID].eKind;

      if (Storage[nUID].eKind == E_Item_Kind.RING || Storage[nUID].eKind == E_Item_Kind.NECKLACE)
      {
        Data.nItemEnchantLevel = -1;
      }

      int nLength = _ReceiveData.addType.Count;

      Data.stOption = new stItemOption[3];

      if (Storage[nUID].eKind == E_Item_Kind.COSTUME_WEAPON ||
      Storage[nUID].eKind == E_Item_Kind.COSTUME_ARMOR)
      {
        Data.stOption[0].eOptionType = OneMessage.ItemType.MOVE_SPDUP;
        Data.stOption[0].fOptionValue = 0.05f;
      }
      else
      {
        for (int i = 0; i < nLength; i++)
        {
          Data.stOption[i].eOptionType = (OneMessage.ItemType)_ReceiveData.addType[i];
          Data.stOption[i].fOptionValue = _ReceiveData.addValue[i];
        }
      }
    }

    return Data;
  }

  /// <summary>
  /// Works like the Item overload, except that the level is fixed at 0 and the exp is the
  /// cumulative exp for that rating at level 0. value becomes the bundle count for runes and the
  /// base ability for everything else, and there is no costume special case.
  /// </summary>
  public static stIngameItemData MixClientData(OneMessage.CommenContent _ReceiveData)
  {
    stIngameItemData Data = new stIngameItemData();

    int nUID = _ReceiveData.id;
    int nLevel = 0;
    if (Storage.ContainsKey(nUID))
    {
      Data.LIndex1 = _ReceiveData.uid1;
      Data.LIndex2 = _ReceiveData.uid2;
      Data.eRating = (E_Rating)(byte)_ReceiveData.@class;
      Data.nItemEnchantLevel = nLevel;
      Data.nItemEnchantEXP = ItemData.GetItemCumulativeExp((E_Rating)(byte)_ReceiveData.@class, nLevel);

      if (IsRune(nUID))
      {
        Data.nBundleCnt = _ReceiveData.value;
      }
      else Data.BasicAbility = _ReceiveData.value;
      Data.eQuality = (E_Quality)(byte)_ReceiveData.quality;

      Data.szName = Storage[nUID].szName;
      Data.nUID = Storage[nUID].nUID;

      Data.byJob = Storage[nUID].byJob;
      Data.byChapter = Storage[nUID].byChapter;
      Data.eKind = Storage[nUID].eKind;

      if (Storage[nUID].eKind == E_Item_Kind.RING || Storage[nUID].eKind == E_Item_Kind.NECKLACE)
      {
        Data.nItemEnchantLevel = -1;
      }

      int nLength = _ReceiveData.addType.Count;

      Data.stOption = new stItemOption[3];

      for (int i = 0; i < nLength; i++)
      {
        Data.stOption[i].eOptionType = (OneMessage.ItemType)_ReceiveData.addType[i];
        Data.stOption[i].fOptionValue = _ReceiveData.addValue[i];
      }
    }

    return Data;
  }

  /// <summary>
  /// Builds a level-0 item from a content message, with exp and value routed the same way as in
  /// MixClientData. The option lists are appended to, not replaced, so Item should start with empty
  /// addType and addValue lists.
  /// </summary>
  public static void ClassificationData(ref OneMessage.Item Item, OneMessage.CommenContent baseContent)
  {
    Item.uid1 = baseContent.uid1;
    Item.uid2 = baseContent.uid2;
    Item.id = baseContent.id;
    Item.@class = baseContent.@class;
    Item.quality = baseContent.quality;
    Item.lv = 0;
    Item.exp = ItemData.GetItemCumulativeExp(
      (E_Rating)(byte)Item.@class, Item.lv);

    if (IsRune(Item.id))
    {
      Item.number = baseContent.value;
    }
    else Item.baseValue = baseContent.value;

    for (int i = 0; i < baseContent.addType.Count; i++)
    {
      Item.addType.Add(baseContent.addType[i]);
    }

    for (int i = 0; i < baseContent.addValue.Count; i++)
    {
      Item.addValue.Add(baseContent.addValue[i]);
    }
  }
}
