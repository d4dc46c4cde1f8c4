/*
 * Turns a stack of monster pieces into a new monster card. The piece grid shows five slots per
 * row. Data index 0 is a soul slot, and any index k above 0 is stack MPList[k - 1], offset by the
 * scroll view's StandIndex. Picking a stack sets selectMP and bets its pieces toward needMakeCout,
 * and the soul slot tops up a shortfall in steps of 300 soul. Replace redraws the target panel and
 * every slot from selectMP, betPiece, betSoul and MPList, so each state change calls it.
 */
using com.zalronix.p2;
using FenneVo;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_MakingPage : MonoBehaviour
{
	private SoaItemIcon[] pieces;

	private GameObject[] blinds;

	private GameObject[] plus;

	public Text PieceCountText;

	public Text LevelText;

	public Text AttributeText;

	public Text AttackText;

	public SUB_MonsterBottom targetIcon;

	public GameObject targetBlind;

	public GaugeBar pieceGaugeBar;

	public SoaScrollView scrollPiece;

	public Action OnSort;

	private List<IngameMPData> MPList;

	private IngameMPData selectMP;

	private int needMakeCout;

	private int betPiece;

	private int betSoul;

	private bool bActive;

	/// <summary>
	/// Bet pieces plus soul converted at 300 per piece, with integer division dropping the
	/// remainder; for example betPiece 7 and betSoul 650 give 9.
	/// </summary>
	private int AllBet
	{
		get
		{
			int num = 0;
			if (betSoul > 0)
			{
				num = betSoul / 300;
			}
			return betPiece + num;
		}
	}

	public void Awake()
	{
		// Scrolling calls back into Replace, so the slots redraw for the new StandIndex.
		scrollPiece.Replace = ReplaceTrigger;
		pieces = scrollPiece.GetComponentsInChildren<SoaItemIcon>();
		blinds = new GameObject[this.pieces.Length];
		plus = new GameObject[this.pieces.Length];
		for (int i = 0; i < this.pieces.Length; i++)
		{
			// Each icon's fifth child is used as its blind overlay, and that overlay's first child
			// as its plus mark.
			Transform child = this.pieces[i].transform.GetChild(4);
			blinds[i] = child.gameObject;
			plus[i] = child.GetChild(0).gameObject;
		}
	}

	public void SetActive(bool bActive, ref Action<IngameCardData> OnSelect)
	{
		if (this.bActive != bActive)
		{
			this.bActive = bActive;
			base.gameObject.SetActive(bActive);
			if (bActive)
			{
				this.MPList = CharacterStorage.Current.MonsterPieceData;
				this.selectMP = null;
				// One extra slot is counted for the soul slot before dividing into rows of five: 9
				// stacks give ceil(10 / 5) = 2 rows, and 10 stacks give ceil(11 / 5) = 3.
				int num = Mathf.CeilToInt((float)(CharacterStorage.Current.MonsterPieceData.Count + 1) / 5f);
				scrollPiece.SetMaxItemCount(num);
				Ui_MonsterCard.selectCard = null;
				OnSort.Call();
			}
			else
			{
				this.MPList = null;
				this.selectMP = null;
				this.betPiece = 0;
				this.betSoul = 0;
			}
			Replace();
		}
	}

	public void OnButtonMake()
	{
		// Making needs a selected stack and a combined bet, pieces plus converted soul, that
		// reaches the required count.
		if (this.selectMP != null && this.AllBet >= this.needMakeCout)
		{
			IngameMPData makeMP = this.selectMP;
			int makePiece = this.betPiece;
			int makeSoul = this.betSoul;
			NetworkScript.Instance.SendMonsterCreate(makeMP.GetMakeCardID());
			// The handler is registered after the send and clears itself at its end by registering
			// null, so it handles one reply per request.
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_CREATE_RESULT, delegate(OneMessage messeage)
			{
				// Uses the stack and bets captured when the request was sent, so a later change of
				// selection does not affect the result.
				IngameCardData ingameCardData = CardData.MakeData(makeMP.GetMakeCardID(), messeage.monsterCardCreateResult.uid1, messeage.monsterCardCreateResult.uid2);
				CharacterStorage.Current.MonsterCardData.Add(ingameCardData);
				CharacterStorage.Current.SortCardData();
				// Only the bet pieces and the bet soul are spent; the rest of the stack stays.
				makeMP.bundle -= makePiece;
				CharacterStorage.AddSoul(-makeSoul, false);
				this.selectMP = null;
				this.betPiece = 0;
				this.betSoul = 0;
				Replace();
				PopupMgr.Instance.ui_MonsterCard.MonsterCreate(ingameCardData.MonsterID);
				OnSort.Call();
				NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_CREATE_RESULT, null);
			});
		}
	}

	public void OnButtonPiece(int nBtn)
	{
		// Converts the pressed button in the visible rows to a data index: with StandIndex 2 and
		// nBtn 3 the index is 3 + 5 = 8, which is stack MPList[7]. Indexes past the last stack are
		// ignored.
		int num = nBtn + (scrollPiece.StandIndex - 1) * 5;
		if (num >= MPList.Count + 1)
		{
			return;
		}
		if (num == 0)
		{
			if (this.selectMP == null)
			{
				return;
			}
			if (this.betPiece <= 0)
			{
				return;
			}
			// The soul slot adds soul only when a stack with at least one bet piece is chosen and
			// the bet is still short. Each press bets 300 more soul if the unbet soul covers it.
			if (this.AllBet >= this.needMakeCout)
			{
				return;
			}
			if (CharacterStorage.CharacSoul - betSoul >= 300)
			{
				betSoul += 300;
				Replace();
			}
		}
		else
		{
			num--;
			// Pressing the selected stack again while it holds fewer pieces than required opens
			// the stage navigation popup for its card instead of changing the bet; an empty stack
			// does the same.
			if (this.MPList[num] == this.selectMP)
			{
				if (this.selectMP.bundle < this.needMakeCout)
				{
					Pop_Navigation.nSelectMonsterImage = this.selectMP.GetMakeCardID();
					Pop_Navigation.nSelectMonsterPieceUID = this.selectMP.id;
					PopupMgr.Instance.ShowPopup(E_UI_Index.STAGE_NAVIGATION, true);
				}
			}
			else if (this.MPList[num].bundle <= 0)
			{
				Pop_Navigation.nSelectMonsterImage = this.MPList[num].GetMakeCardID();
				Pop_Navigation.nSelectMonsterPieceUID = this.MPList[num].id;
				PopupMgr.Instance.ShowPopup(E_UI_Index.STAGE_NAVIGATION, true);
			}
			else
			{
				this.selectMP = this.MPList[num];
				// The requirement is taken for the D rating. The bet starts at the full
				// requirement or at the whole stack if that is smaller: 4 pieces against 10 bets 4
				// and leaves 6 to cover with soul.
				this.needMakeCout = CMonsterCardPiece.MonsterCardPieceMaxCount(E_Rating.D);
				this.betPiece = 0;
				this.betSoul = 0;
				if (this.selectMP.bundle >= this.needMakeCout)
				{
					this.betPiece = this.needMakeCout;
				}
				else
				{
					this.betPiece = this.selectMP.bundle;
					// A short stack triggers an auto-scroll with 0, the data index of the soul
					// slot that makes up the difference.
					AutoScroll();
				}
				Replace();
			}
		}
	}

	public void ReplaceTrigger(int index)
	{
		Replace();
	}

	public void Replace()
	{
		PopupMgr instance = PopupMgr.Instance;
		Sprite sprite = instance.GetZeroIcon();
		Sprite sp = instance.GetMonsterPiece();
		if (selectMP == null)
		{
			targetIcon.SetIcon(sprite, -1, E_Rating.D, false);
			pieceGaugeBar.SetGauge(0f, false, 0);
			PieceCountText.text = string.Empty;
			LevelText.text = string.Empty;
			AttributeText.text = string.Empty;
			AttackText.text = string.Empty;
		}
		else
		{
			stClientCardData data;
			CardData.GetData(selectMP.GetMakeCardID(), out data);
			targetIcon.SetIcon(instance.GetCardImg(selectMP.id), 1, E_Rating.D, false);
			int allBet = AllBet;
			if (allBet > 0)
			{
				// The gauge is the bet over the requirement, so 9 of 10 gives 0.9. The target
				// stays blinded and still until the bet reaches the requirement, and then it
				// bounces.
				pieceGaugeBar.SetGauge((float)allBet / (float)needMakeCout, true, 0);
			}
			else
			{
				pieceGaugeBar.SetGauge(0f, false, 0);
			}
			if (allBet < needMakeCout)
			{
				targetIcon.StopBoubleAnimation();
			}
			else
			{
				targetIcon.StartBoubleAnimation();
			}
			targetBlind.SetActive(allBet < needMakeCout);
			PieceCountText.text = string.Format("{0}/{1}", allBet, needMakeCout);
			LevelText.text = "5";
			AttributeText.text = COptionFunction.AttributeFunction(data.eCardAttribute);
			AttackText.text = data.nAttack.ToString();
		}
		if (MPList == null)
		{
			for (int i = 0; i < this.pieces.Length; i++)
			{
				this.pieces[i].SetItemIcon(sprite, sprite, 0, E_Rating.None, null);
				this.blinds[i].SetActive(false);
				this.plus[i].SetActive(false);
			}
			return;
		}
		for (int j = 0; j < this.pieces.Length; j++)
		{
			int num = j + (scrollPiece.StandIndex - 1) * 5;
			// Slots past the soul slot and all stacks show the empty icon with no overlay.
			if (num < 0 || num >= MPList.Count + 1)
			{
				this.pieces[j].SetItemIcon(sprite, sprite, 0, E_Rating.None, null);
				this.blinds[j].SetActive(false);
				this.plus[j].SetActive(false);
				continue;
			}
			if (num == 0)
			{
				// Shows the soul not yet bet. The slot is blinded without a plus while nothing is
				// bet, and blinded with a plus when under 300 soul remain unbet. Otherwise it is
				// open and bounces only while the bet is short.
				this.pieces[j].SetItemIcon(sprite, PopupMgr.Instance.GetItemImg(59998), (int)CharacterStorage.CharacSoul - betSoul, E_Rating.D, null);
				if (this.betPiece <= 0)
				{
					this.blinds[j].SetActive(true);
					this.plus[j].SetActive(false);
					this.pieces[j].StopBoubleAnimation();
				}
				else if (CharacterStorage.CharacSoul - betSoul < 300)
				{
					this.blinds[j].SetActive(true);
					this.plus[j].SetActive(true);
					this.pieces[j].StopBoubleAnimation();
				}
				else
				{
					this.blinds[j].SetActive(false);
					this.plus[j].SetActive(false);
					if (this.AllBet < this.needMakeCout)
					{
						this.pieces[j].StartBoubleAnimation();
					}
					else
					{
						this.pieces[j].StopBoubleAnimation();
					}
				}
				continue;
			}
			num--;
			Sprite sprite2 = instance.GetCardImg(MPList[num].id);
			pieces[j].SetItemIcon(sprite, sprite2, 0, E_Rating.None, sp);
			pieces[j].StopBoubleAnimation();
			// The selected stack shows the pieces left after the bet, so 12 with 10 bet shows 2;
			// other stacks show their full bundle.
			int str = 0;
			if (selectMP == MPList[num])
			{
				str = selectMP.bundle - betPiece;
			}
			else
			{
				str = MPList[num].bundle;
			}
			pieces[j].SetString(str.ToString());
			// The selected stack is blinded once anything is bet, with a plus if it holds fewer
			// than required; an unselected empty stack is blinded with a plus.
			if (selectMP == MPList[num])
			{
				if (betPiece > 0)
				{
					blinds[j].SetActive(true);
					if (selectMP.bundle < needMakeCout)
					{
						plus[j].SetActive(true);
					}
					else
					{
						plus[j].SetActive(false);
					}
				}
				else if (selectMP.bundle > 0)
				{
					blinds[j].SetActive(false);
					plus[j].SetActive(false);
				}
				else
				{
					blinds[j].SetActive(true);
					plus[j].SetActive(true);
				}
			}
			else if (MPList[num].bundle <= 0)
			{
				blinds[j].SetActive(true);
				plus[j].SetActive(true);
			}
			else
			{
				blinds[j].SetActive(false);
				plus[j].SetActive(false);
			}
		}
	}

	public void AutoScroll()
	{
		scrollPiece.AutoScroll(0);
	}
}
