/*
 * Lists the player's free cards in a scroll of six rows, either to view them or to pick one to
 * place in a dungeon. SetActive(true), run from Awake, loads the free cards; SetType must follow
 * to choose the mode, and in placement mode it moves cards matching the current dungeon's
 * attribute to the front and keeps the callback that OnCardButtonUp calls with the picked card.
 */
using System;
using System.Collections.Generic;
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

public class Pop_DungeonCardView : UI_Root
{
	public enum ViewType
	{
		CardView = 0,
		CardPlace = 1
	}

	public SoaScrollView ScrollView;
	public Image[] TitleImage = new Image[2];
	public Text[] ArrName = new Text[6];
	public Text[] ArrAttribute = new Text[6];
	public Text[] ArrAttack = new Text[6];
	public Image[] AttributeImage = new Image[6];
	public SoaItemIcon[] monsterIcon = new SoaItemIcon[6];
	/// <summary>
	/// Row roots, taken in Awake as each icon's parent; rows with no card are hidden.
	/// </summary>
	private GameObject[] itemObject = new GameObject[6];
	private ViewType viewType;
	private List<IngameCardData> freeCard;
	private Sprite[] AttributeSprite;
	private bool bActive;
	private int nSelectIndex = -1;
	/// <summary>
	/// Called with the picked card in CardPlace mode; stays null if SetType gets none.
	/// </summary>
	private Action<IngameCardData> OnSelctCard;
	private const int CardValue = 6;

	protected override void Awake()
	{
		base.Awake();
		base.SetActiveObj(true);
		ScrollView.Replace = ReplaceTrigger;
		for (int i = 0; i < monsterIcon.Length; i++)
		{
			itemObject[i] = ((Component)monsterIcon[i].transform.parent).gameObject;
		}
		SetActive(true);
	}

	public void SettingTutorial()
	{
		// Replaces the free cards with one fixed level 1 card, so Tutorial_33 has a card to place.
		IngameCardData ingameCardData = new IngameCardData();
		freeCard = new List<IngameCardData>();
		ingameCardData.byLevel = 1;
		ingameCardData.nUID = 10001;
		ingameCardData.szName = "토끼";
		ingameCardData.eRating = E_Rating.D;
		ingameCardData.nAttack = 100;
		freeCard.Add(ingameCardData);
		ScrollView.SetMaxItemCount(freeCard.Count);
		ScrollView.ResetIndex(0);
		nSelectIndex = -1;
	}

	public override void SetActive(bool bActive)
	{
		if (this.bActive == bActive)
		{
			return;
		}
		this.bActive = bActive;
		if (bActive)
		{
			MyTransform.SetParent(cPopupMgr.transform);
			MyTransform.localScale = new Vector2(1f, 1f);
			MyTransform.position = new Vector2(0f, -9f);
			cPopupMgr.SetSiblingIndex(MyTransform);
			base.OpenSoundPlay();
			ShowShadowBG(true);
			StartCoroutine(OpenEffect());
			TitleImage[(int)viewType].enabled = true;
			freeCard = CharacterStorage.Current.GetFreeCard();
		}
		else
		{
			freeCard.Clear();
			MyTransform.position = base.basePosition;
			TitleImage[(int)viewType].enabled = false;
			AttributeSprite = null;
			ShowShadowBG(false);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void SetType(ViewType viewType, Action<IngameCardData> OnSelctCard = null)
	{
		this.viewType = viewType;
		this.OnSelctCard = OnSelctCard;
		if (viewType == ViewType.CardPlace)
		{
			AttributeSprite = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_2");
			// Walks from the end and moves every card whose attribute matches the dungeon's to the
			// front, keeping the order of both groups: [A*, B, C*] becomes [A*, C*, B]. After a
			// move the earlier cards shift right by one, so index++ then index-- leaves index on
			// the next unvisited card; num only counts the Count iterations.
			int num = freeCard.Count - 1;
			int index = num;
			for (; num >= 0; num--)
			{
				if (freeCard[index].eCardAttribute == DungeonInfo.current.Attribute)
				{
					freeCard.Insert(0, freeCard[index]);
					freeCard.RemoveAt(index + 1);
					index++;
				}
				index--;
			}
		}
		ScrollView.SetMaxItemCount(freeCard.Count);
		ScrollView.ResetIndex(0);
		nSelectIndex = -1;
	}

	public void OnCloseButtonUp()
	{
		OnBackPressed();
	}

	public void Tutorial_33()
	{
		int num = 0;
		DungeonInfo.current.AddMonster(num, freeCard[num]);
		// Ends work two minutes from now, with CurrentTimeMillis read as milliseconds.
		long time = GlobalController.CurrentTimeMillis() + 120000L;
		DungeonInfo.current.SetEndTime(time);
		DungeonInfo.current.state = DungeonState.Work;
	}

	public void OnCardButtonUp(int nindex)
	{
		// In CardView mode a press does nothing.
		if (viewType != ViewType.CardView)
		{
			nSelectIndex = nindex + ScrollView.StandIndex - 1;
			OnSelctCard.Call(freeCard[nSelectIndex]);
		}
	}

	private void ReplaceTrigger(int StandIndex)
	{
		Sprite itemImg = cPopupMgr.GetItemImg(0);
		for (int i = 0; i < 6; i++)
		{
			// Row i shows card i + StandIndex - 1, e.g. StandIndex 1 shows cards 0 to 5; rows past
			// the list are hidden.
			int num = i + StandIndex - 1;
			if (num >= 0 && num < freeCard.Count)
			{
				itemObject[i].SetActive(value: true);
				Sprite cardImg = cPopupMgr.GetCardImg(freeCard[num].nUID);
				monsterIcon[i].SetItemIcon(itemImg, cardImg, freeCard[num].byLevel, freeCard[num].eRating);
				ArrName[i].text = freeCard[num].szName;
				ArrAttribute[i].text = COptionFunction.AttributeFunction(freeCard[num].eCardAttribute);
				ArrAttack[i].text = freeCard[num].nAttack + string.Empty;
				// The attribute marker is drawn only in CardPlace mode, the only mode that loads
				// AttributeSprite.
				if (viewType == ViewType.CardView)
				{
					AttributeImage[i].sprite = itemImg;
				}
				else if (DungeonInfo.current.Attribute == freeCard[num].eCardAttribute)
				{
					AttributeImage[i].sprite = AttributeSprite[12];
				}
				else
				{
					AttributeImage[i].sprite = AttributeSprite[13];
				}
			}
			else
			{
				itemObject[i].SetActive(value: false);
				monsterIcon[i].SetItemIcon(itemImg, itemImg);
				AttributeImage[i].sprite = itemImg;
			}
		}
	}

	public override void OnBackPressed()
	{
		cPopupMgr.ShowPopup(E_UI_Index.DUNGEONCARDVIEW, bShow: false);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		for (int i = 0; i < TitleImage.Length; i++)
		{
			TitleImage[i].sprite = null;
		}
		TitleImage = null;
		ScrollView = null;
		for (int j = 0; j < ArrName.Length; j++)
		{
			ArrName[j].font = null;
		}
		for (int k = 0; k < ArrAttribute.Length; k++)
		{
			ArrAttribute[k].font = null;
		}
		for (int l = 0; l < ArrAttack.Length; l++)
		{
			ArrAttack[l].font = null;
		}
		ArrName = null;
		ArrAttribute = null;
		ArrAttack = null;
		for (int m = 0; m < AttributeImage.Length; m++)
		{
			AttributeImage[m].sprite = null;
		}
		AttributeImage = null;
		monsterIcon = null;
		AttributeSprite = null;
	}
}
