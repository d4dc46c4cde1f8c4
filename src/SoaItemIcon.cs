/*
 * Drives a UI item icon made of a rating or background image, a main icon image and a text label,
 * found as the first three children of its object, plus a fourth sub image created on demand.
 * SetContent picks a layout from an item's id and kind. SetIconType then rearranges sibling order,
 * positions, sizes and text style for that layout. SetItemIcon assigns sprites, sizes the rating
 * image and ends by calling SetLevel to format the label. Because SetItemIcon and SetLevel branch
 * on the stored IconType, SetIconType must be called before them. Two coroutines animate scale: a
 * looping pulse and a one-shot horizontal flip.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;

public class SoaItemIcon : MonoBehaviour
{
	/// <summary>
	/// Layout chosen by SetIconType; SetItemIcon and SetLevel read the stored value to decide
	/// sizing and label format.
	/// </summary>
	public enum E_Icon_Type
	{
		EQUIPMENT,
		MONSTERCARD,
		RUN,
		GENERAL,
		INGAME_MONSTERCARD,
		MONSTER_PIECE,
		POINT_TYPE
	}
	/// <summary>
	/// Set in the Inspector and applied in Awake; every later SetIconType call overwrites it.
	/// </summary>
	public E_Icon_Type	IconType = E_Icon_Type.EQUIPMENT;

	private Image 	Img_Rating; 
	private Image 	Img_Icon;
	private Text	Txt_Level;
	/// <summary>
	/// Only the MONSTER_PIECE layout creates this image, and it is kept afterward. Other layouts
	/// clear its sprite and make it transparent rather than removing it, so any code touching it
	/// must check for null.
	/// </summary>
	private Image	Img_Sub;

	void Awake()
	{
		// Children are fetched by index, so the prefab must hold the rating image, icon image and
		// text as children 0, 1 and 2 when Awake runs; SetIconType later reorders siblings, so
		// these indexes hold only before that.
		Img_Rating = transform.GetChild(0).GetComponent<Image>();
		Img_Icon = transform.GetChild(1).GetComponent<Image>();
		Txt_Level = transform.GetChild(2).GetComponent<Text>();

		// Arranges the parts for the Inspector-chosen layout before any content is set.
		SetIconType(IconType);
	}
	/// <summary>
	/// Toggles only the enabled flags. A part made transparent by SetItemIcon stays invisible even
	/// when shown.
	/// </summary>
	public void ShowIcon(bool bShow)
	{
		if(bShow)
		{
			Img_Rating.enabled = true;
			Img_Icon.enabled = true;
			Txt_Level.enabled = true;
			if(null != Img_Sub)
			{
				Img_Sub.enabled = true;
			}
		}
		else
		{
			Img_Rating.enabled = false;
			Img_Icon.enabled = false;
			Txt_Level.enabled = false;
			if(null != Img_Sub)
			{
				Img_Sub.enabled = false;
			}
		}
	}

	/// <summary>
	/// Monster cards are checked before the kind switch, so a card id never reaches it.
	/// outDrawValue puts point-type kinds into the POINT_TYPE layout and gives monster pieces the
	/// same label style.
	/// </summary>
	public void SetContent( com.zalronix.p2.OneMessage.CommenContent content , IconMgr iconMgr, bool outDrawValue = false )
	{
		int id = content.id;

		int level = 0;
		// The content's class number is cast straight to a rating.
		FenneVo.E_Rating rating =  (FenneVo.E_Rating)content.@class;

		if (ItemData.IsMonsterCard (id))
		{
			// Cards always get level 1, so the label reads "lv.1".
			level = 1;
			SetIconType (E_Icon_Type.MONSTERCARD);
			SetItemIcon (iconMgr.GetCardRatingImg (rating), iconMgr.GetCardImg (id), level, rating);
		}
		else
		{
			switch( ItemData.GetKind( id ) )
			{
				case FenneVo.E_Item_Kind.RUNE :
				SetIconType (E_Icon_Type.RUN);
				// Runes use a fixed D-rating rune background whatever the content's class, and
				// show the content's value as the label.
				SetItemIcon (iconMgr.GetRatingImg(FenneVo.E_Rating.D, IconMgr.RatingImgType.Runground), iconMgr.GetItemImg(id), content.value);
				break;

				case FenneVo.E_Item_Kind.POINT_FRENDSHIP:
                case FenneVo.E_Item_Kind.GOLD :
				case FenneVo.E_Item_Kind.SOUL :
				case FenneVo.E_Item_Kind.GEM :
				case FenneVo.E_Item_Kind.TICKET_REVIVAL :
				case FenneVo.E_Item_Kind.TICKET_CLEAR :
				case FenneVo.E_Item_Kind.POINT_PLAY :

                    if(outDrawValue)
                    {
                        SetIconType(E_Icon_Type.POINT_TYPE);
                    }
                    else
                    {
                        SetIconType(E_Icon_Type.GENERAL);
                    }

					// With no rating sprite the rating image turns transparent. In GENERAL a value
					// of 0 or less shows an empty label, while POINT_TYPE prints any value, 0
					// included.
					SetItemIcon (null, iconMgr.GetItemImg(id), content.value );
				break;
				case FenneVo.E_Item_Kind.MONSTERPIECE :
                    SetIconType(E_Icon_Type.MONSTER_PIECE );

                    if (outDrawValue)
                    {
                        // Must follow SetIconType, whose MONSTER_PIECE branch resets the label to
                        // the small style; reversed, this styling would be lost.
                        OutDrawValue();
                    }

                    // The icon shows the card this piece makes, with the piece sprite drawn over
                    // it in the sub image.
                    SetItemIcon(null, iconMgr.GetCardImg(FenneVo.IngameMPData.GetMakeCardID(id)), content.value, FenneVo.E_Rating.D, iconMgr.GetMonsterPiece() );
				break;

				case FenneVo.E_Item_Kind.NECKLACE :
				case FenneVo.E_Item_Kind.RING :
				case FenneVo.E_Item_Kind.COSTUME_WEAPON :
				case FenneVo.E_Item_Kind.COSTUME_ARMOR :
				case FenneVo.E_Item_Kind.COSTUME_DECOR :
				{
					SetIconType(E_Icon_Type.EQUIPMENT);

					// -1 leaves the EQUIPMENT label empty, since SetLevel prints only values of 0
					// or more.
					SetItemIcon (iconMgr.GetRatingImg(rating, IconMgr.RatingImgType.Background), iconMgr.GetItemImg(id), -1 );
				}
				break;

				case FenneVo.E_Item_Kind.WEAPON :
				case FenneVo.E_Item_Kind.HELMET :
				case FenneVo.E_Item_Kind.ARMOR :
				case FenneVo.E_Item_Kind.GLOVES :
				case FenneVo.E_Item_Kind.SHOES :
				{
					SetIconType(E_Icon_Type.EQUIPMENT);

					// level is still 0 here, so these items show "+0".
					SetItemIcon (iconMgr.GetRatingImg(rating, IconMgr.RatingImgType.Background), iconMgr.GetItemImg(id), level, rating);
				}
				break;

				default:
				SetIconType(E_Icon_Type.GENERAL);

				// -1 gives an empty label under GENERAL.
				SetItemIcon (iconMgr.GetRatingImg(rating, IconMgr.RatingImgType.Background), iconMgr.GetItemImg(id), -1);
				break;
			}
		}
	}

	/// <summary>
	/// The sub image is reset first, so one left by a MONSTER_PIECE layout stays hidden under every
	/// other layout.
	/// </summary>
	public void SetIconType(E_Icon_Type _IconType)
	{
		IconType = _IconType;

		if (null != Img_Sub) 
		{
			Img_Sub.sprite = null;
			Img_Sub.color = Color.clear;
		}
		
		switch( IconType )
		{
			case E_Icon_Type.EQUIPMENT :
				// Sibling order sets draw order, with later siblings drawn on top: background
				// behind icon, label over both.
				Img_Rating.transform.SetSiblingIndex(0);
				Img_Icon.transform.SetSiblingIndex(1);
				Txt_Level.transform.SetSiblingIndex(2);

				Img_Icon.rectTransform.sizeDelta = new Vector2 (106.0f, 106.0f);
				Img_Rating.rectTransform.anchoredPosition = Vector2.zero;
				Img_Rating.rectTransform.pivot = new Vector2(0.5f,0.5f);		
				Img_Rating.type = Image.Type.Simple;
				Img_Icon.rectTransform.anchoredPosition = Vector2.zero;
				Txt_Level.rectTransform.anchoredPosition = new Vector2 (0.0f, -27.0f);
				Txt_Level.rectTransform.sizeDelta = new Vector2(50,20);
				Txt_Level.fontSize = 14;
				Txt_Level.fontStyle = FontStyle.Normal;
				Txt_Level.color = new Color (1.0f, 0.39f, 0.0f, 1.0f);
				Txt_Level.alignment = TextAnchor.MiddleCenter;
			break;
			case E_Icon_Type.MONSTERCARD :
				// Icon first, rating over it. The rating is a Filled image pivoted on its left
				// edge, so the width SetItemIcon sets grows it to the right.
				Img_Icon.transform.SetSiblingIndex(0);
				Img_Rating.transform.SetSiblingIndex(1);
				Txt_Level.transform.SetSiblingIndex(2);

				Img_Icon.rectTransform.anchoredPosition = Vector2.zero;
				Img_Icon.rectTransform.sizeDelta = new Vector2 (108.0f, 108.0f);
				Img_Rating.rectTransform.anchoredPosition = new Vector2 (-32.0f, -27.0f);
				Img_Rating.rectTransform.pivot = new Vector2(0.0f,0.5f);
				Img_Rating.type = Image.Type.Filled;
				Txt_Level.rectTransform.anchoredPosition = new Vector2 (17.0f, 20.0f);
				Txt_Level.rectTransform.sizeDelta = new Vector2(100,40);
				Txt_Level.fontSize = 14;
				Txt_Level.fontStyle = FontStyle.Normal;
				Txt_Level.color = Color.white;
				Txt_Level.alignment = TextAnchor.UpperLeft;
			break;
			case E_Icon_Type.RUN :
				Img_Icon.transform.SetSiblingIndex(0);
				Img_Rating.transform.SetSiblingIndex(1);
				Txt_Level.transform.SetSiblingIndex(2);

				Img_Icon.rectTransform.anchoredPosition = Vector2.zero;
				Img_Icon.rectTransform.sizeDelta = new Vector2 (106.0f, 106.0f);
				Img_Rating.rectTransform.anchoredPosition = new Vector2 (25.0f, 30.0f);
				Img_Rating.rectTransform.pivot = new Vector2(0.5f,0.5f);
				Img_Rating.type = Image.Type.Simple;
				Txt_Level.rectTransform.anchoredPosition = new Vector2 (25.0f, 30.0f);
				Txt_Level.rectTransform.sizeDelta = new Vector2(100,32);
				Txt_Level.fontSize = 20;
				Txt_Level.fontStyle = FontStyle.Bold;
				Txt_Level.color = Color.white;
				Txt_Level.alignment = TextAnchor.MiddleCenter;
			break;
			case E_Icon_Type.GENERAL :
				Img_Rating.transform.SetSiblingIndex(0);
				Img_Icon.transform.SetSiblingIndex(1);
				Txt_Level.transform.SetSiblingIndex(2);

				Img_Rating.rectTransform.anchoredPosition = Vector2.zero;
				Img_Rating.rectTransform.pivot = new Vector2(0.5f, 0.5f);		
				Img_Rating.type = Image.Type.Simple;

				Img_Icon.rectTransform.anchoredPosition = Vector2.zero;
				Img_Icon.rectTransform.sizeDelta = new Vector2 (106.0f, 106.0f);
				Txt_Level.rectTransform.anchoredPosition = new Vector2(0.0f, -27.0f);
				Txt_Level.rectTransform.sizeDelta = new Vector2(50, 20);
				Txt_Level.fontSize = 14;
				Txt_Level.fontStyle = FontStyle.Normal;
				Txt_Level.color = new Color (1.0f, 0.39f, 0.0f, 1.0f);
				Txt_Level.alignment = TextAnchor.MiddleCenter;
			break;

			// Only disables the icon; positions and styles keep whatever the previous layout set.
			case E_Icon_Type.INGAME_MONSTERCARD:
				Img_Icon.enabled = false;
				break;

			case E_Icon_Type.MONSTER_PIECE:
				Img_Icon.transform.SetSiblingIndex( 0 );
				Img_Rating.transform.SetSiblingIndex( 1 );
				
				if( null == Img_Sub )
				{
					// SetParent keeps the world transform by default, so localScale is reset to 1
					// after parenting.
					Img_Sub = new GameObject( "Img_Sub" ).AddComponent< Image >();
					Img_Sub.color = Color.white;
					Img_Sub.transform.SetParent( transform );
					Img_Sub.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
					Img_Sub.transform.SetSiblingIndex( 2 );
				}

				// Index 3 keeps the label above the sub image.
				Txt_Level.transform.SetSiblingIndex( 3 );

				Img_Icon.rectTransform.anchoredPosition = Vector2.zero;
				Img_Icon.rectTransform.sizeDelta = new Vector2( 108.0f, 108.0f );
				Img_Rating.type = Image.Type.Simple;
				Txt_Level.rectTransform.anchoredPosition = new Vector2( 0.0f, -27.0f );
				Txt_Level.rectTransform.sizeDelta = new Vector2( 50, 20) ;
				Txt_Level.fontSize = 14;
				Txt_Level.fontStyle = FontStyle.Normal;
				Txt_Level.color = new Color(1.0f, 0.39f, 0.0f, 1.0f);
				Txt_Level.alignment = TextAnchor.MiddleCenter;

				// Places the sub image at offset (32, 36) from the center.
				Img_Sub.rectTransform.anchoredPosition3D = new Vector3( 32.0f, 36.0f, 0.0f );
				break;
			case E_Icon_Type.POINT_TYPE:
				Img_Rating.transform.SetSiblingIndex(0);
				Img_Icon.transform.SetSiblingIndex(1);
				Txt_Level.transform.SetSiblingIndex(2);

				Img_Rating.rectTransform.anchoredPosition = Vector2.zero;
				Img_Rating.rectTransform.pivot = new Vector2(0.5f, 0.5f);		
				Img_Rating.type = Image.Type.Simple;

				Img_Icon.rectTransform.anchoredPosition = Vector2.zero;
				Img_Icon.rectTransform.sizeDelta = new Vector2 (106.0f, 106.0f);

				// This layout leaves all label styling to OutDrawValue.
				OutDrawValue();
			break;
		}
	}

    /// <summary>
    /// Moves the label to 62 below center, further down than the -27 other layouts use, and widens
    /// it to 80 with font size 16.
    /// </summary>
    private void OutDrawValue()
    {
        Txt_Level.rectTransform.anchoredPosition = new Vector2(0.0f, -62.0f);
        Txt_Level.rectTransform.sizeDelta = new Vector2(80, 20);
        Txt_Level.fontSize = 16;
        Txt_Level.fontStyle = FontStyle.Normal;
        Txt_Level.color = new Color(1.0f, 0.39f, 0.0f, 1.0f);
        Txt_Level.alignment = TextAnchor.MiddleCenter;
    }

	/// <summary>
	/// Null sprites are hidden by a clear color rather than by disabling, so ShowIcon's flags stay
	/// separate. SetNativeSize replaces the 106 or 108 size SetIconType gave, so the sprite's own
	/// pixel size wins.
	/// </summary>
	public void SetItemIcon( Sprite _Rating, Sprite _Icon , int _nLevel = 0, FenneVo.E_Rating eRating = FenneVo.E_Rating.D, Sprite piece = null )
	{
		Img_Rating.sprite = _Rating;
		Img_Icon.sprite = _Icon;

		if( null == _Rating )
		{
			Img_Rating.color = Color.clear;
		}
		else
		{
			Img_Rating.color = Color.white;
			Img_Rating.SetNativeSize();
		}

		if( null == _Icon )
		{
			Img_Icon.color = Color.clear;
		}
		else
		{
			Img_Icon.color = Color.white;
			Img_Icon.SetNativeSize();
		}

		switch( IconType )
		{
			case E_Icon_Type.EQUIPMENT :
                case E_Icon_Type.POINT_TYPE:
                break;
			case E_Icon_Type.MONSTERCARD :
			if( eRating == FenneVo.E_Rating.S )
			{
				// The S rating uses a fixed 25 by 24 size.
				Img_Rating.rectTransform.sizeDelta = new Vector2( 25, 24);
			}
			else
			{
				Img_Rating.rectTransform.sizeDelta = new Vector2( 16, 14);
				// Width becomes the current rect width times (rating value + 1); with a 16-wide
				// rect and rating value 2 it becomes 48, height 14.
				Img_Rating.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, Img_Rating.rectTransform.rect.width * ((byte)eRating + 1) );
			}
			break;
			case E_Icon_Type.RUN :
			break;
			case E_Icon_Type.GENERAL :
			break;
			case E_Icon_Type.INGAME_MONSTERCARD :
				if( eRating == FenneVo.E_Rating.S )
				{
					Img_Rating.rectTransform.sizeDelta = new Vector2( 13, 13);
				}
				else
				{
					// 7 units of width per step: rating value 2 gives 21 by 8.
					Img_Rating.rectTransform.sizeDelta = new Vector2( ( 7 * ((byte)eRating + 1) ), 8);
				}
			break;
			case E_Icon_Type.MONSTER_PIECE:
				// Img_Sub exists here only because SetIconType(MONSTER_PIECE) created it. The sub
				// image follows the icon's enabled state.
				Img_Sub.sprite = piece;
				Img_Sub.enabled = Img_Icon.enabled;
				if( null == Img_Sub.sprite )
				{
					Img_Sub.color = Color.clear;
				}
				else
				{
					Img_Sub.color = Color.white;
					Img_Sub.SetNativeSize();
				}
				break;
		}

		// Runs last so the label uses the layout just applied.
		SetLevel( _nLevel );
	}

	/// <summary>
	/// Formats the label by layout. Under EQUIPMENT, 5 gives "MAX", 3 gives "+3" and -1 gives
	/// nothing. RUN and POINT_TYPE print any value, negatives included.
	/// </summary>
	public void SetLevel( int _Level )
	{
		// The builder starts empty, so a layout with no case here, or a skipped branch, leaves the
		// label empty.
		StringBuilder builder = new StringBuilder(string.Empty);

		switch( IconType )
		{
			case E_Icon_Type.EQUIPMENT :
				if( _Level == 5 )
				{
					builder.Append("MAX");
				}
				else if( _Level >= 0 )
				{
					builder.AppendFormat("+{0}",_Level);
				}
			break;
			case E_Icon_Type.MONSTERCARD :
			case E_Icon_Type.INGAME_MONSTERCARD :
				if( _Level > 0 )
				{
					builder.AppendFormat("lv.{0}",_Level);
				}
			break;
			case E_Icon_Type.RUN :
					builder.AppendFormat("{0}",_Level);
			break;
			case E_Icon_Type.GENERAL :
                if ( _Level > 0)
                {
                builder.AppendFormat("{0}", _Level);
				}
			break;
			case E_Icon_Type.MONSTER_PIECE:
                if (_Level > 0)
                {
                builder.AppendFormat("{0}", _Level);
                }
			break;
            case E_Icon_Type.POINT_TYPE:
                builder.AppendFormat("{0}", _Level);
            break;
        }

		Txt_Level.text = builder.ToString();
	}

	/// <summary>
	/// Writes the label directly; the next SetLevel call replaces it.
	/// </summary>
	public void SetString( string value )
	{
		Txt_Level.text = value;
	}

	public void AppendString( string AddString )
	{
		// Adds the new text on its own line after a CRLF.
		Txt_Level.text = string.Format( "{0}\r\n{1}" , Txt_Level.text, AddString);
	}

    #region 추가 폰트 지정
    public void SetFont(Font font)
    {
        Txt_Level.font = font;
    }
    #endregion 

    /// <summary>
    /// Stops first so a second call does not run two pulses at once. Starting by name is what lets
    /// StopCoroutine stop it by name.
    /// </summary>
    public void StartBoubleAnimation()
    {
        StopBoubleAnimation();
        StartCoroutine("BoubleAnimation");
    }

    public void StopBoubleAnimation()
    {
        StopCoroutine("BoubleAnimation");
        transform.localScale = Vector2.one;
    }
    
    /// <summary>
    /// Pulses between scale 1.0 and 1.1 at 0.6 per second, so each half-cycle takes about 0.17 s.
    /// It clamps and reverses at each end and loops until stopped.
    /// </summary>
    IEnumerator BoubleAnimation()
    {
        Transform myTransform = transform;
        float scale = 1;
        float speed = 0.6f;

        while( true )
        {
            scale += speed * Time.deltaTime;
            if (scale > 1.1f)
            {
                speed = -speed;
                scale = 1.1f;
            }
            else if (scale < 1)
            {
                speed = -speed;
                scale = 1;
            }

            myTransform.localScale = new Vector2(scale,scale);
            yield return null;
        }
    }

    /// <summary>
    /// A call during a flip restarts it from full width.
    /// </summary>
    public void ChangeAnimation()
    {
        StopCoroutine("ChangeAnimationRoutine");
        StartCoroutine("ChangeAnimationRoutine");
    }

    /// <summary>
    /// Shrinks x at 5 per second to zero, about 0.2 s. Negating the overshoot continues from a
    /// small positive value: -0.03 becomes 0.03. It then grows back and ends at exactly one.
    /// </summary>
    IEnumerator ChangeAnimationRoutine()
    {
        float scale = 1;

        while (scale > 0)
        {
            yield return null;
            scale -= Time.deltaTime * 5;
            transform.localScale = new Vector2(scale, 1);
        }
        scale = -scale;

        while (scale < 1)
        {
            yield return null;
            scale += Time.deltaTime * 5;
            transform.localScale = new Vector2(scale, 1);
        }
        transform.localScale = Vector2.one;
    }

    /// <summary>
    /// Drops sprite and font references on destroy and nulls the cached parts, so the null checks
    /// elsewhere skip them.
    /// </summary>
    public void OnDestroy()
	{
		if( null != Img_Rating )
		{
			Img_Rating.sprite = null;
			Img_Rating = null;
		}
		if( null != Img_Icon )
		{
			Img_Icon.sprite = null;
			Img_Icon = null;
		}
		if( null != Txt_Level )
		{
			Txt_Level.font = null;
			Txt_Level = null;
		}
		if( null != Img_Sub )
		{
			Img_Sub.sprite = null;
			Img_Sub = null;
		}
	}
}
