/*
 * Builds the client card table and the experience tables, then turns server card messages into
 * IngameCardData. ReadData fills the dictionaries and the exp arrays, so it must run before any
 * lookup or conversion. The MixClientData overloads and MakeData copy static fields from Storage,
 * compute attack with GetCardAttackCalculate and set experience with GetItemCumulativeExp. The exp
 * tables are indexed as rating times five plus level minus one: five levels for each of five
 * ratings.
 */
using UnityEngine;
using FenneVo;
using com.zalronix.p2;

using System.Collections.Generic;

using CardMixData = System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>;
using SkillData = System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>;
public static class CardData
{
	/// <summary>
	/// UID of the last record added, in file order, which is not necessarily the largest UID.
	/// </summary>
	public static int nEndCardKey = 0;
	private static Dictionary<int, stClientCardData> Storage = new Dictionary<int, stClientCardData>();
	private static Dictionary<int, int> SkillIDtoCardID = new Dictionary<int, int>();
	
	/// <summary>
	/// Total experience reached at the start of each rating/level slot; entry 0 stays 0.
	/// </summary>
	private static int[] CumulativeExpTable = new int[25];
	private static int[] ExpTable = new int[25];
	
	public static void ReadData()
	{
		Storage.Clear();
		SkillIDtoCardID.Clear();

		int nCumulativeExp = 0;
		// Slot i is rating i/5 at level i%5+1. Rating 0 uses base 1, and later ratings use bases
		// 5, 10, 15 and 20. With n = base + lv, the slot needs (n*n+n)*25: i=0 gives n=1 and 50,
		// i=1 gives 150, and i=5 gives n=5 and 750.
		for(int i = 0; i < 25; ++i)
		{
			int nLv = i % 5;
			int nClass = i / 5 * 5;
			if(nClass <= 0)
				nClass = 1;
			
			// The fifth level of each rating needs no experience, so its ExpTable entry stays 0
			// and the next slot repeats the running total. CumulativeExpTable therefore runs 0,
			// 50, 200, 500, 1000, 1000, 1750 and so on.
			if(i != 4  && 
			   i != 9  && 
			   i != 14 && 
			   i != 19 && 
			   i != 24)
			{
				ExpTable[i] = ((nClass + nLv) * (nClass + nLv) + (nClass + nLv)) * 25;
				nCumulativeExp += ExpTable[i];
				
				CumulativeExpTable[i+1] = nCumulativeExp;
			}
			else
			{
				// Slot 24 is the last one; writing to i+1 there would go past the 25-entry array.
				if(i != 24)
					CumulativeExpTable[i+1] = nCumulativeExp;
			}
		}

		TextAsset readText = AssetManager.Load<TextAsset>("Data/ClientCardData");

		stClientCardData[] Temp = LanvatiaConverter.ByteToStruct<stClientCardData>(readText.bytes);
		for(int i = 0; i < Temp.Length; ++i)
		{
			// When a card UID repeats, the first record is kept. Dictionary.Add throws
			// ArgumentException on a skill UID that is already mapped, so skill UIDs must be
			// distinct across cards.
			if (true == Storage.ContainsKey(Temp[i].nUID)) {
				continue;
			}
			
			Storage.Add(Temp[i].nUID, Temp[i]);
			SkillIDtoCardID.Add(Temp[i].nCardSkillUID, Temp[i].nUID);
			nEndCardKey = Temp[i].nUID;
		}
	}

	public static void GetData(int nUID, out stClientCardData Data)
	{
		// On a miss, Data keeps its default value after the error is logged.
		if (false == Storage.TryGetValue(nUID, out Data)) {
			Debug.LogError(nUID + "는 등록되지 않은 카드입니다");
		}
	}

	public static string GetName(int nUID)
	{
		stClientCardData Data;
		if (!Storage.TryGetValue(nUID, out Data)) {
			Debug.LogError(nUID + "는 등록되지 않은 카드입니다");;
			return string.Empty;
		}
		
		return Data.szName;
	}
	
	public static E_Attribute GetAttribute(int nUID)
	{
		stClientCardData Data;
		// A miss logs an error but still returns the attribute of a default record.
		if (!Storage.TryGetValue(nUID, out Data)) {
			Debug.LogError(nUID + "는 등록되지 않은 카드입니다");;
		} 
		
		return Data.eCardAttribute;
	}
	
	////////////////////////////////////////////////////////
	//카드 UID만 가져오기
	////////////////////////////////////////////////////////
	public static List<stClientCardData> GetList()
	{
		// Returns a new list holding every stored record, in dictionary enumeration order.
		List<stClientCardData> ReturnTable = new List<stClientCardData>();
		
		var NewEnumtor = Storage.GetEnumerator();
		while(NewEnumtor.MoveNext())
		{
			ReturnTable.Add(NewEnumtor.Current.Value);
		}
		
		NewEnumtor.Dispose();
		
		return ReturnTable;
	}

	////////////////////////////////////////////////////////
	//데이터 정제 함수 루틴
	////////////////////////////////////////////////////////
	public static IngameCardData MixClientData(OneMessage.MonsterCard _ReceiveData)
	{
		// Uses the message's class as the rating and takes its level, experience and position
		// directly. An unknown id logs an error and returns a default IngameCardData with no rune
		// array.
		IngameCardData Data = new IngameCardData();
		
		int nUID = _ReceiveData.id;
		
		if(Storage.ContainsKey(nUID))
		{
			stClientCardData Card = Storage[nUID];	//클라이언트 데이터 참조
			
			Data.szName = Card.szName;
			Data.nUID = Card.nUID;
			Data.nAttack = CardData.GetCardAttackCalculate(Card.nUID, _ReceiveData.@class, _ReceiveData.lv);
			Data.nCardSkillUID = Card.nCardSkillUID;
			Data.eCardAttribute = Card.eCardAttribute;
			Data.fCoolTime = Card.fCoolTime;
			Data.BuffUID = Card.nBuffUID;
			Data.LIndex1 = _ReceiveData.uid1;
			Data.LIndex2 = _ReceiveData.uid2;
			Data.eRating = (E_Rating)_ReceiveData.@class;
			Data.byLevel = (byte)_ReceiveData.lv;
			Data.byPosition = (byte)_ReceiveData.position;
			Data.nCardExp = _ReceiveData.exp;

			Data.stRuneData = new stIngameItemData[4];
			// Each rune lands in the slot given by its own position; when no runes arrive all four
			// slots stay empty.
			for(int i = 0; i < 4; i++)
			{
				Data.stRuneData[i] = new stIngameItemData();
				Data.stRuneData[i].stOption = new stItemOption[3];
			}
			for(int i = 0; i < _ReceiveData.rune.Count; i++)
			{
				Data.stRuneData[_ReceiveData.rune[i].position].nUID = _ReceiveData.rune[i].runeID;
				// Only option slot 0 of each rune is set, with its type mapped from the rune ID.
				Data.stRuneData[_ReceiveData.rune[i].position].stOption[0].eOptionType = CardData.ConverOptionType(_ReceiveData.rune[i].runeID);
				Data.stRuneData[_ReceiveData.rune[i].position].stOption[0].fOptionValue = _ReceiveData.rune[i].value;
				Data.stRuneData[_ReceiveData.rune[i].position].nBundleCnt = _ReceiveData.rune[i].number;
			}
		}
		else
		{
			Debug.LogError("클라이언트에 없는 데이터 = " + _ReceiveData.id);
		}
		
		return Data;
	}

	/// <summary>
	/// The card starts at level 1 and position 0, with experience set to its rating's cumulative
	/// total at level 1.
	/// </summary>
	public static IngameCardData MixClientData(OneMessage.CommenContent _ReceiveData)
	{
		IngameCardData Data = new IngameCardData();
		
		int nUID = _ReceiveData.id;
		int nLv = 1;
		
		if(Storage.ContainsKey(nUID))
		{
			stClientCardData Card = Storage[nUID];	//클라이언트 데이터 참조
			
			Data.szName = Card.szName;
			Data.nUID = Card.nUID;
			Data.nAttack = CardData.GetCardAttackCalculate(Card.nUID, _ReceiveData.@class, nLv);
			Data.nCardSkillUID = Card.nCardSkillUID;
			Data.eCardAttribute = Card.eCardAttribute;
			Data.fCoolTime = Card.fCoolTime;
			Data.BuffUID = Card.nBuffUID;
			Data.LIndex1 = _ReceiveData.uid1;
			Data.LIndex2 = _ReceiveData.uid2;
			Data.eRating = (E_Rating)_ReceiveData.@class;
			Data.byLevel = (byte)nLv;
			Data.byPosition = 0;
			Data.nCardExp = CardData.GetItemCumulativeExp(Data.eRating, nLv);
			
			Data.stRuneData = new stIngameItemData[4];
			for(int i = 0; i < 4; i++)
			{
				Data.stRuneData[i] = new stIngameItemData();
				Data.stRuneData[i].stOption = new stItemOption[3];
			}

		}
		else
		{
			Debug.LogError("클라이언트에 없는 데이터 = " + _ReceiveData.id);
		}
		
		return Data;
	}

	/// <summary>
	/// Builds a fresh card from a bare card ID at rating D and level 1, with attack computed for
	/// rating index 0.
	/// </summary>
	public static IngameCardData MakeData(int id, long uid1, long uid2)
	{
		IngameCardData Data = new IngameCardData();
		
		int nUID = id;
		int nLv = 1;
		
		if(Storage.ContainsKey(nUID))
		{
			stClientCardData Card = Storage[nUID];	//클라이언트 데이터 참조
			
			Data.szName = Card.szName;
			Data.nUID = Card.nUID;
			Data.nAttack = CardData.GetCardAttackCalculate(Card.nUID, 0, nLv);
			Data.nCardSkillUID = Card.nCardSkillUID;
			Data.eCardAttribute = Card.eCardAttribute;
			Data.fCoolTime = Card.fCoolTime;
			Data.BuffUID = Card.nBuffUID;
			Data.LIndex1 = uid1;
			Data.LIndex2 = uid2;
			Data.eRating = E_Rating.D;
			Data.byLevel = (byte)nLv;
			Data.byPosition = 0;
			Data.nCardExp = CardData.GetItemCumulativeExp(Data.eRating, nLv);
			
			Data.stRuneData = new stIngameItemData[4];
			for(int i = 0; i < 4; i++)
			{
				Data.stRuneData[i] = new stIngameItemData();
				Data.stRuneData[i].stOption = new stItemOption[3];
			}
		}
		else
		{
			Debug.LogError("클라이언트에 없는 데이터 = " + id);
		}
		
		return Data;
	}

	/// <summary>
	/// Any rune ID not listed falls back to ATT_INCREASE.
	/// </summary>
	public static OneMessage.ItemType ConverOptionType(int nRunID)
	{
		switch (nRunID)
		{
		case 60001:
			return OneMessage.ItemType.ELAT_FIRE_INCREASE;
		case 60002:
			return OneMessage.ItemType.CND_BURN_RESISTANCE;
		case 60003:
			return OneMessage.ItemType.ELAT_WATER_INCREASE;
		case 60004:
			return OneMessage.ItemType.CND_FREEZE_RESISTANCE;
		case 60005:
			return OneMessage.ItemType.ELAT_WIND_INCREASE;
		case 60006:
			return OneMessage.ItemType.CND_SLOW_RESISTANCE;
		case 60007:
			return OneMessage.ItemType.ELAT_LIGHTNING_INCREASE;
		case 60008:
			return OneMessage.ItemType.CND_SHOCK_RESISTANCE;
		case 60009:
			return OneMessage.ItemType.ELAT_POISON_INCREASE;
		case 60010:
			return OneMessage.ItemType.CND_POISON_RESISTANCE;
		case 60011:
			return OneMessage.ItemType.ATT_SPDUP;
		case 60012:
			return OneMessage.ItemType.ELDF_FIRE_INCREASE;
		case 60013:
			return OneMessage.ItemType.CARD_COOLTIME_DECREASE;
		case 60014:
			return OneMessage.ItemType.CND_FASC_RESISTANCE;
		case 60015:
			return OneMessage.ItemType.MOVE_SPDUP;
		case 60016:
			return OneMessage.ItemType.ELDF_LIGHTNING_INCREASE;
		case 60017:
			return OneMessage.ItemType.CND_STURN_RESISTANCE;
		case 60018:
			return OneMessage.ItemType.ELDF_POISON_INCREASE;
		case 60019:
			return OneMessage.ItemType.HPSE_HEAL;
		case 60020:
			return OneMessage.ItemType.ELDF_WIND_INCREASE;
		case 60021:
			return OneMessage.ItemType.HP_DRAIN;
		case 60022:
			return OneMessage.ItemType.ELDF_WATER_INCREASE;
		default:
			return  OneMessage.ItemType.ATT_INCREASE;
		}
	}

	/// <summary>
	/// Copies the IDs and class from the generic content, and resets the card to level 1 with that
	/// rating's level-1 experience.
	/// </summary>
	public static void ClassificationData(ref OneMessage.MonsterCard Card, OneMessage.CommenContent baseContent)
	{
		Card.uid1 = baseContent.uid1;
		Card.uid2 = baseContent.uid2;
		
		Card.id = baseContent.id;
		Card.@class = baseContent.@class;
		Card.lv = 1;											//캐릭터가 넘겨주는 값이 레벨이라 초기 값으로 넣어주는 것이 목적.
		Card.exp = CardData.GetItemCumulativeExp((E_Rating)Card.@class, Card.lv);
		Card.position = 0;
	}
		
	public static int GetItemNeedExp(E_Rating eRating, int nLevel)
	{
		// Rating must be 0..4 and level 1..5 for the index to stay inside the table. For example,
		// rating 1 at level 3 gives index 7, which holds (49+7)*25 = 1400.
		int index = (int)eRating * 5 + nLevel-1;
		return ExpTable[index];
	}
	
	public static int GetItemCumulativeExp(E_Rating eRating, int nLevel)
	{
		int index = (int)eRating * 5 + nLevel-1;
		// Rating 0 at level 0 gives -1, which is clamped to slot 0, holding 0.
		if(index < 0)
			index = 0;
		return CumulativeExpTable[index];
	}

	/// <summary>
	/// Each rating step applies four 10% raises, then adds 20% on the first step or 40% plus 20%
	/// per later step. Each level above 1 adds another 10%, and every raise truncates to int. Base
	/// 100 at rating 1, level 1 goes 110, 121, 133, 146, then +29 gives 175. An unknown UID gives
	/// 0.
	/// </summary>
	public static int GetCardAttackCalculate(int uid, int _nRating, int _nLevel)
	{
		if(Storage.ContainsKey(uid))
		{
			int nATK = Storage[uid].nAttack;
			for(int i = 0; i < _nRating; ++i)
			{
				for(int j = 1; j < 5;++j)
				{
					nATK += (int)(nATK*0.1f);
				}
				if(i == 0)
				{
					nATK += (int)(nATK*0.2f);
				}
				else
				{
					nATK += (int)(nATK*(0.4f+(i*0.2f)));
				}
			}
			
			for(int i = 1; i < _nLevel;++i)
			{
				nATK += (int)(nATK * 0.1f);
			}

			return nATK;
		}
		
		return 0;
	}

	/// <summary>
	/// Returns 0 when no card owns the skill UID.
	/// </summary>
	public static int GetSkillIDtoCardID(int SkillID)
	{
		int value;
		SkillIDtoCardID.TryGetValue(SkillID, out value);
		return value;
	}

	public static int GetMaxCount()
	{
		return SkillIDtoCardID.Count;
	}
}
