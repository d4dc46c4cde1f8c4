using UnityEngine;
using System;
using System.Collections.Generic;
using FenneVo;


/// <summary>
/// Cache of icon sprites. Sheets are loaded on first request and kept until Dispose.
/// </summary>
public class IconMgr : CObjectSound, IDisposable
{
    public enum RatingImgType //< 등급 이미지 파일 이름
    {
        Background = 0,
        Rating ,
        Star,
        Runground
    }
    protected Sprite ZeroIcon; //< 기본 비어 있는 이미지

    protected Dictionary<int, Sprite[]> dicItemIcon = new Dictionary<int, Sprite[]>(); 
    protected Dictionary<int, Sprite[]> dicCardIcon = new Dictionary<int, Sprite[]>();
    protected Dictionary<int, Sprite[]> dicRuneIcon = new Dictionary<int, Sprite[]>();
    protected Sprite[] EquRatingIcon = null;
    
    /// <summary>
    /// 비어있는 상태의 스프라이트를 불러옵니다.
    /// </summary>
    /// <returns></returns>
    public Sprite GetZeroIcon()
    {
        if (ZeroIcon == null)
        {
            ZeroIcon = AssetManager.Load<Sprite>("Empty");
        }
        return ZeroIcon;
    }

    /// <summary>
    /// 장비 이미지를 불러옵니다.
    /// </summary>
    /// <returns>기본: null</returns>
    public Sprite GetRatingImg(E_Rating eRating, RatingImgType imgType = RatingImgType.Background) //< 장비등급과 장비등급테두리, 몬스터 퀄리티, 룬의 등급 테두리                    
    {
		if (EquRatingIcon == null)//< 처음에는 없는 것이니 Null
		{
			EquRatingIcon = AssetManager.LoadAll<Sprite>("Icon_Common/ui_character_5");
		}
		// Ratings above 4 have no sprite and get the empty icon.
		if ((byte)eRating > 4)
		{
			return GetZeroIcon();
		}
		if (imgType == RatingImgType.Rating)
		{
			// Each image type is a fixed offset into the same sprite sheet. The base rating index
			// is added to that offset.
			eRating = (E_Rating)((byte)eRating + 5);//< Img 순서를 맞추기위 함 테두리기 때문 바탕이 아님
		}
		else if (imgType == RatingImgType.Star)
		{
			eRating = (E_Rating)((byte)eRating + 13);//< Img 순서를 맞추기위 함 큰 star 순서가 다름
		}
        else if (imgType ==RatingImgType.Runground)
        {
            eRating = (E_Rating)((byte)eRating + 15);//< Img 순서를 맞추기위 함 룬 등급 테두리 순서가 다름
        }
////////////EquRatingIcon 배열의 맞추기위함, 등급테두리,큰 star,   
		return EquRatingIcon[(byte)eRating];
	}

    /// <summary>
    /// 카드 등급 Star 이미지
    /// </summary>
    public Sprite GetCardRatingImg(E_Rating eRating)
    {
        if (eRating == E_Rating.S)
        {
            return GetRatingImg(E_Rating.C, RatingImgType.Star);
        }
        else
        {
            return GetRatingImg(E_Rating.D, RatingImgType.Star);
        }
    }

    /// <summary>
    /// 몬스터 퀄리티 이미지
    /// </summary>
    public Sprite GetQuality(E_Quality eQuality)
    {
		if (EquRatingIcon == null)//< 처음에는 없는 것이니 Null
		{
			EquRatingIcon = AssetManager.LoadAll<Sprite>("Icon_Common/ui_character_5");
		}

		// Qualities above 2 fall back to Greatest. Quality sprites start at index 10.
		if ((byte)eQuality > 2)
		{
			eQuality = E_Quality.Greatest;
		}
		
		eQuality = (E_Quality)((byte)eQuality + 10);
		return EquRatingIcon[(byte)eQuality];
    }

    /// <summary>
    /// 몬스터 조각 이미지
    /// </summary>
    public Sprite GetMonsterPiece()
    {
		if (EquRatingIcon == null)//< 처음에는 없는 것이니 Null
		{
			EquRatingIcon = AssetManager.LoadAll<Sprite>("Icon_Common/ui_character_5");
		}
		return EquRatingIcon[16];
    }


    /// <summary>
    /// 아이템 이미지를 불러옵니다.
    /// </summary>
    /// <param name="nUID"></param>
    /// <returns>기본: null</returns>
    public Sprite GetItemImg(int nUID)
    {
        if(ItemData.IsRune(nUID))
        {
            // Rune ids are offset by 60000 and split into sheets of 36. For example, id 60040 is
            // sheet 1, index 4.
            nUID -= 60000;
            int Loop = nUID / 36;
            if (dicRuneIcon.ContainsKey(Loop) == false)
            {
                Sprite[] array = AssetManager.LoadAll<Sprite>("monstercard_icon/ui_monstercard_rune1_" + (Loop + 1));
                dicRuneIcon.Add(Loop, array);
            }

            nUID -= Loop * 36;
            // Returns null, not the empty icon, when the index is past the end of the sheet.
            if (dicRuneIcon[Loop].Length <= nUID)
            {
                return null;
            }
            return dicRuneIcon[Loop][nUID];
        }
        else
        {
            if (nUID <= 0)
            {
                return GetZeroIcon();
            }

            // Items are split into sheets of 81 sprites. Id 100 is sheet 1, index 19.
            int Loop = nUID / 81;
            if (dicItemIcon.ContainsKey(Loop) == false)
            {
                Sprite[] array = AssetManager.LoadAll<Sprite>("Icon_Item/ui_item_icon_"+ (Loop + 1));
                dicItemIcon.Add(Loop, array);
            }

            nUID -= Loop * 81;
            if (dicItemIcon[Loop].Length <= nUID)
            {
                return null;
            }
            return dicItemIcon[Loop][nUID];
        }
    }

    /// <summary>
    /// 몬스터카드 이미지를 불러옵니다.
    /// </summary>
    /// <param name="nUID"></param>
    /// <returns>기본: null</returns>
    public Sprite GetCardImg(int nUID)
    {
        if (nUID <= 0)
        {
            return GetZeroIcon();
        }
        // Card ids above 40000 and the rest use different bases but share the same sheets of 81.
        if (nUID > 40000)
        {
            nUID -= 40000;
        }
        else
        {
            nUID -= 10000;
        }

        int Loop = nUID / 81;
        if (dicCardIcon.ContainsKey(Loop) == false)
        {
            Sprite[] array = AssetManager.LoadAll<Sprite>("monstercard_icon/ui_monstercard_3_" + (Loop + 1));
            dicCardIcon.Add(Loop, array);
        }

        nUID -= Loop * 81;
        if (dicCardIcon[Loop].Length <= nUID)
        {
            return null;
        }
        return dicCardIcon[Loop][nUID];
    }

    /// <summary>
    /// 스테이지 - 보스카드 이미지를 불러옵니다.
    /// </summary>
    /// <param name="nStage"></param>
    /// <returns>기본: null</returns>
    public Sprite GetStageBossImg(int nStage)
    {
        if (nStage <= 0)
        {
            return GetZeroIcon();
        }
        int Plus = nStage / 24;
        // Not cached, so every call reloads the boss sheet. There are 24 bosses per sheet.
        Sprite[] array = AssetManager.LoadAll<Sprite>("Icon_Common/ui_boss_icon_" + (Plus + 1));
        nStage -= Plus * 24;
        if (nStage >= array.Length)
        {
            return null;
        }
        return array[nStage];
    }

    public override void Dispose()
    {
        dicItemIcon.Clear();
        dicCardIcon.Clear();
        dicRuneIcon.Clear();
        ZeroIcon = null;
        EquRatingIcon = null;
    }
}
