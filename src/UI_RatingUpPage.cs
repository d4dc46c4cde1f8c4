/*
 * Runs the card rating-up page. While active, it subscribes OnSelect to a selection delegate owned
 * by the caller; selecting a card resolves its piece stock and the piece count its next rating
 * needs. The piece and soul buttons raise the bets, with every 300 soul counting as one piece in
 * AllBet, and after each change Replace redraws icons, blinds and the gauge from that state.
 * OnButtonRatingUp sends the request once the bets cover the need, and its result handler promotes
 * the card, deducts the bets and reselects the card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
using com.zalronix.p2;


public class UI_RatingUpPage : MonoBehaviour
{
	public Text PieceCountText;
	public Text LevelText;
	public Text AttributeText;
	public Text AttackText;
	public Text SkillNameText;
	public Text CoolTimeText;
	public Text DiscriptText;
	public Text SubSkillDescript;
	public SUB_MonsterBottom targetIcon;
	public GameObject targetBlind;
	public GaugeBar pieceGaugeBar;
	public SoaItemIcon pieceIcon;
	public SoaItemIcon soulIcon;
	public GameObject pieceBlind;
	public GameObject piecePlus;
	public GameObject soulBlind;
	public Image skillIcon;
	/// <summary>
	/// Invoked after a rating-up result, once the card list has been resorted.
	/// </summary>
	public Action OnSort;
	private PopupMgr cPopupMgr;
	private IngameCardData selectCard;
	/// <summary>
	/// Piece stock for the selected card; List.Find yields null when the character has none of that
	/// piece.
	/// </summary>
	private IngameMPData needMPData;
	/// <summary>
	/// Pieces needed for the next rating; 0 when nothing is selected.
	/// </summary>
	private int needMakeCout;
	private int betPiece;
	private int betSoul;
	private bool bActive;
	/// <summary>
	/// Soul counts in whole 300s through integer division: 5 pieces plus 600 soul give 7, while 299
	/// soul adds nothing.
	/// </summary>
	private int AllBet
	{
		get
		{
			int soulPiece = 0;

			if (this.betSoul > 0)
			{
				soulPiece = this.betSoul / 300;
			}

			return this.betPiece + soulPiece;
		}
	}

	public void Awake()
	{
		this.cPopupMgr = PopupMgr.Instance;
	}

	public void SetActive(bool bActive, ref Action<IngameCardData> onSelect)
	{
		// Repeated calls with the same state return early, so OnSelect is never combined twice.
		if (this.bActive == bActive)
		{
			return;
		}
		this.bActive = bActive;
		this.gameObject.SetActive(bActive);
		if (bActive)
		{
			// Works on the caller's delegate through ref; Remove below finds the handler because
			// delegates with the same target and method compare equal.
			onSelect = (Action<IngameCardData>)Delegate.Combine(onSelect, new Action<IngameCardData>(this.OnSelect));
			this.Replace();
		}
		else
		{
			onSelect = (Action<IngameCardData>)Delegate.Remove(onSelect, new Action<IngameCardData>(this.OnSelect));
			this.selectCard = null;
			this.needMPData = null;
			this.needMakeCout = 0;
			this.betPiece = 0;
			this.betSoul = 0;
			// Replace also runs while hiding, so the page comes back blank.
			this.Replace();
		}
	}
	private void OnSelect(IngameCardData selectCard)
	{
		if (selectCard == null)
		{
			this.selectCard = null;
			this.needMPData = null;
			this.needMakeCout = 0;
		}
		else 
			if (ItemData.IsCardMakeAble(selectCard.nUID))
		{
			// Only cards that pass IsCardMakeAble are kept; any other card raises a toast and
			// clears the selection.
			this.selectCard = selectCard;
			int pieceID = selectCard.GetPieceID();
			this.needMPData = CharacterStorage.Current.MonsterPieceData.Find((IngameMPData item) =>
			{
				return item.id == pieceID;
			});
			// The cost is for the next rating: a card whose rating byte is 1 asks for the count of
			// rating 2.
			this.needMakeCout = CMonsterCardPiece.MonsterCardPieceMaxCount((E_Rating)((byte)((byte)selectCard.eRating + 1)));
		}
		else
		{
			GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "\uC2B9\uAE09\uD560\uC218 \uC5C6\uB294 \uCE74\uB4DC\uC785\uB2C8\uB2E4.",null);
			this.selectCard = null;
			this.needMPData = null;
			this.needMakeCout = 0;
		}
		// Any reselection, including of the same card, discards the current bets.
		this.betPiece = 0;
		this.betSoul = 0;
		this.Replace();
	}
	public void OnButtonRatingUp()
	{
		if (null == this.selectCard)
		{
			return;
		}
		if (this.selectCard.eRating == E_Rating.S)
		{
			GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "\uCD5C\uACE0\uB4F1\uAE09 \uCE74\uB4DC\uC785\uB2C8\uB2E4.", null);
			return;
		}
		// Nothing happens until the bets cover the need.
		if (this.AllBet < this.needMakeCout)
		{
			return;
		}

		// Snapshot of the request's card, stock and bets, so the handler applies what was sent
		// even if the selection or bets change meanwhile.
		IngameCardData card = this.selectCard;
		IngameMPData mpData = this.needMPData;
		int piece = this.betPiece;
		int soul = this.betSoul;
		NetworkScript.Instance.SendMonsterCardRatingUp(this.selectCard.LIndex1, selectCard.LIndex2);
		NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.MONSTERCARD_RATINGUP_RESULT, delegate(OneMessage messeage)
		{
			// Attack is computed with the rating plus one before eRating itself is raised; the
			// card restarts at level 1 with the cumulative experience for that level.
			card.nAttack = CardData.GetCardAttackCalculate(card.nUID, (byte)card.eRating + 1, 1);
			card.eRating = (E_Rating)((byte)((byte)card.eRating + 1));
			card.byLevel = 1;
			card.nCardExp = CardData.GetItemCumulativeExp(card.eRating, card.byLevel);

			CharacterStorage.Current.SortCardData();
			// The pieces and soul bet when the request was sent are deducted; OnSelect below resets
			// the page's bets.
			mpData.bundle -= piece;
			CharacterStorage.AddSoul(-soul, false);
			// If the card is still selected, the effect plays and OnSelect recomputes the need for
			// the new rating; otherwise the page is only redrawn.
			if (this.selectCard == card)
			{
				this.EndAnimation();
				this.OnSelect(card);
			}
			else
			{
				this.Replace();
			}

			ExtensionMethods.Call(OnSort);
			// Unregisters the handler by registering null.
			NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.MONSTERCARD_RATINGUP_RESULT, null);
		});
	}
	public void OnButtonPiece()
	{
		if (null == this.selectCard)
		{
			return;
		}
		// With no pieces in stock, the navigation popup opens instead of placing a bet.
		if (this.needMPData.bundle <= 0)
		{
			this.ShowNavigation(this.needMPData);
		}
		else 
			if (this.selectCard.eRating == E_Rating.S)
		{
			GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "\uCD5C\uACE0\uB4F1\uAE09 \uCE74\uB4DC\uC785\uB2C8\uB2E4.", null);
			return;
		}
		else 
			if (this.betPiece <= 0)
		{
			// The bet is capped at the need: 7 pieces against a need of 10 bet 7, while 12 pieces
			// bet 10.
			if (this.needMPData.bundle >= this.needMakeCout)
			{
				this.betPiece = this.needMakeCout;
			}
			else
			{
				this.betPiece = this.needMPData.bundle;
			}
			this.Replace();
		}
		else 
			if (this.needMPData.bundle < this.needMakeCout)
		{
			// A second press with too few pieces opens navigation; with enough pieces it does
			// nothing.
			this.ShowNavigation(this.needMPData);
		}
	}
	public void ShowNavigation(IngameMPData showMPData)
	{
		// The target is passed through Pop_Navigation's static fields, which are set before the
		// popup is shown.
		Pop_Navigation.nSelectMonsterImage = showMPData.GetMakeCardID();
		Pop_Navigation.nSelectMonsterPieceUID = showMPData.id;
		PopupMgr.Instance.ShowPopup(E_UI_Index.STAGE_NAVIGATION, true);
	}
	public void OnButtonSoul()
	{
		// Soul is added in steps of 300, and only while 300 remain beyond the current bet: with
		// 700 soul and 300 already bet, a press raises the bet to 600.
		if (CharacterStorage.CharacSoul - (long)this.betSoul >= 300L)
		{
			if (null == this.selectCard)
			{
				return;
			}
			// Soul can only top up a piece bet, and stops once the total covers the need.
			if (this.betPiece <= 0)
			{
				return;
			}
			if (this.AllBet >= this.needMakeCout)
			{
				return;
			}
			this.betSoul += 300;
			this.Replace();
			return;
		}
		else
		{
			Debug.Log("소울 네비게이션 id :" + 59998);
		}
	}
	public void Replace()
	{
		PopupMgr popupMgr = PopupMgr.Instance;
		Sprite zeroIcon = popupMgr.GetZeroIcon();
		if (null == this.selectCard)
		{
			this.targetIcon.SetIcon(zeroIcon, -1, E_Rating.D, false);
			this.pieceIcon.SetItemIcon(zeroIcon, zeroIcon, -1, E_Rating.None, zeroIcon);
			this.soulIcon.SetItemIcon(zeroIcon, zeroIcon, -1, E_Rating.D, null);
			this.skillIcon.sprite = zeroIcon;
			this.pieceBlind.SetActive(false);
			this.piecePlus.SetActive(false);
			this.soulBlind.SetActive(false);
			this.pieceGaugeBar.SetGauge(0f, false, 0);
			this.PieceCountText.text = string.Empty;
			this.LevelText.text = string.Empty;
			this.AttributeText.text = string.Empty;
			this.AttackText.text = string.Empty;
			this.SkillNameText.text = string.Empty;
			this.CoolTimeText.text = string.Empty;
			this.DiscriptText.text = string.Empty;
			this.SubSkillDescript.text = string.Empty;
		}
		else
		{
			this.targetIcon.SetIcon(popupMgr.GetCardImg(this.selectCard.nUID), this.selectCard.byLevel, this.selectCard.eRating, false);
			this.skillIcon.sprite = popupMgr.GetSkillImg(this.selectCard.nCardSkillUID);
			this.pieceIcon.SetItemIcon(zeroIcon, popupMgr.GetCardImg(this.selectCard.nUID), 0, E_Rating.None, popupMgr.GetMonsterPiece());
			// The counts shown are stock minus bets, so they drop as the bets rise.
			this.pieceIcon.SetString((this.needMPData.bundle - this.betPiece).ToString());
			this.soulIcon.SetItemIcon(zeroIcon, popupMgr.GetItemImg(59998), (int)CharacterStorage.CharacSoul - this.betSoul, E_Rating.D, null);
			int betNumber = AllBet;
			// Once the need is covered the target is unblinded, and its bubble animation runs
			// unless the card is already S.
			if (betNumber >= this.needMakeCout)
			{
				this.targetBlind.SetActive(false);
				if (this.selectCard.eRating != E_Rating.S)
				{
					this.targetIcon.StartBoubleAnimation();
				}
				else
				{
					this.targetIcon.StopBoubleAnimation();
				}
			}
			else
			{
				this.targetBlind.SetActive(true);
				this.targetIcon.StopBoubleAnimation();
			}
			// A bet piece icon is blinded, with the plus shown if stock falls short of the need;
			// an empty stock is blinded with the plus; otherwise the icon animates to invite a
			// bet.
			if (this.betPiece > 0)
			{
				this.pieceBlind.SetActive(true);
				this.pieceIcon.StopBoubleAnimation();
				if (this.needMPData.bundle < this.needMakeCout)
				{
					this.piecePlus.SetActive(true);
				}
				else
				{
					this.piecePlus.SetActive(false);
				}
			}
			else 
				if (this.needMPData.bundle <= 0)
			{
				this.pieceIcon.StopBoubleAnimation();
				this.pieceBlind.SetActive(true);
				this.piecePlus.SetActive(true);
			}
			else
			{
				if (this.selectCard.eRating != E_Rating.S)
				{
					this.pieceIcon.StartBoubleAnimation();
				}
				else
				{
					this.pieceIcon.StopBoubleAnimation();
				}
				this.pieceBlind.SetActive(false);
				this.piecePlus.SetActive(false);
			}
			// The soul icon is live only when pieces are bet, at least 300 soul remain unbet and
			// the total is still short, the same checks OnButtonSoul makes.
			if (this.betPiece <= 0)
			{
				this.soulBlind.SetActive(true);
				this.soulIcon.StopBoubleAnimation();
			}
			else 
				if (CharacterStorage.CharacSoul - (long)this.betSoul < 300L)
			{
				this.soulBlind.SetActive(true);
				this.soulIcon.StopBoubleAnimation();
			}
			else 
				if (betNumber >= this.needMakeCout)
			{
				this.soulBlind.SetActive(true);
				this.soulIcon.StopBoubleAnimation();
			}
			else
			{
				this.soulBlind.SetActive(false);
				this.soulIcon.StartBoubleAnimation();
			}
			// The gauge is bets over need, so 7 of 10 fills 0.7; a need of 0 shows it full instead
			// of dividing by zero.
			if (this.needMakeCout > 0)
			{
				this.pieceGaugeBar.SetGauge((float)betNumber / (float)this.needMakeCout, false, 0);
			}
			else
			{
				this.pieceGaugeBar.SetGauge(1f, false, 0);
			}
			if (this.selectCard.eRating == E_Rating.S)
			{
				this.PieceCountText.text = "<color=red>MAX</color>";
			}
			else
			{
				this.PieceCountText.text = string.Format("{0}/{1}", betNumber, this.needMakeCout);
			}
			this.LevelText.text = "5";
			this.AttributeText.text = COptionFunction.AttributeFunction(this.selectCard.eCardAttribute);
			this.AttackText.text = this.selectCard.nAttack.ToString();
			stClientSkillData stClientSkillData;
			SkillData.GetData(this.selectCard.nCardSkillUID, out stClientSkillData);
			this.SkillNameText.text = stClientSkillData.szName;
			this.CoolTimeText.text = stClientSkillData.fCoolTime.ToString();
			this.DiscriptText.text = SkillDescriptData.GetDescript(this.selectCard.nCardSkillUID);
			// The sub-skill text is written only when BuffUID > 0. Otherwise it is cleared.
			if (this.selectCard.BuffUID > 0)
			{
				SkillData.GetData(this.selectCard.BuffUID, out stClientSkillData);
				this.SubSkillDescript.text = COptionFunction.CardSubSkillDescript(stClientSkillData.eBuffType1, stClientSkillData.BuffValue1);
			}
			else
			{
				this.SubSkillDescript.text = string.Empty;
			}
		}
	}
	/// <summary>
	/// Called after the rating was raised, so the star effect lands on the star image for the new
	/// rating.
	/// </summary>
	private void EndAnimation()
	{
		GameObject original = AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_monstercard_refresh");
		Transform transform = UnityEngine.Object.Instantiate<GameObject>(original).transform;
		transform.SetParent(base.transform);
		transform.localPosition = new Vector2(-368f, 28f);
		transform.localScale = new Vector3(100f, 100f, 1f);

		original = AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_monstercard_star");
		transform = UnityEngine.Object.Instantiate<GameObject>(original).transform;
		transform.SetParent(this.cPopupMgr.ui_MonsterCard.RatingStarImage[(int)((byte)this.selectCard.eRating)].transform);
		transform.localPosition = new Vector2(0f, 0f);
		transform.localScale = new Vector3(100f, 100f, 1f);
	}
}
