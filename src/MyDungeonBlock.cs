/*
 * Drives one block of the dungeon view from a DungeonInfo. DungeonSetting resets the block and
 * then shows an empty slot, a build timer or the opened title. It then builds the dungeon prefab
 * and its monsters through CreateDungeon and MonsterSummon. A one-second Timer coroutine keeps
 * polling the info, finishing upgrades through UpgradeTimeCheck and showing rewards through
 * WorkTimeCheck. WallOpen and OpenAniDelay share the info's animating flag, which picks an
 * animated or an instant reveal, and the buttons either open popups with DungeonInfo.current set
 * first or send network requests whose handlers unregister themselves.
 */
using com.zalronix.p2;
using FenneVo;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class MyDungeonBlock : MonoBehaviour
{
	/// <summary>
	/// Three card-slot markers, indexed by a card's Position rather than by its place in the list;
	/// WallOpen and OpenAniDelay fill them.
	/// </summary>
	public Image[] attributeMaching = new Image[3];

    public GameObject BlockWall;
	public UnityEngine.Animator BlockAnimator;
	public GameObject TitleObj;
	public Image NewCreate;
	public Image CoreLevelUp;
	public Image TitleAttributeIcon;
	public Image[] TitleImage = new Image[2];
	public UnityEngine.UI.Text[] TitleText = new UnityEngine.UI.Text[2];
	public Image darkTent;
	public GameObject buildObj;
	/// <summary>
	/// Filled in Awake from buildObj's children; index 0 shows the instant-finish cost and index 1
	/// the remaining build time, so the child order matters.
	/// </summary>
	[HideInInspector]
	public Text[] buildText;
	public GameObject rewardObj;
	public SoaItemIcon rewardIcon;
	public GameObject cardSetting;

	/// <summary>
	/// Looked up by attribute value: index attribute is the title icon, 6 plus attribute the level
	/// plate, 12 a matching slot mark and 13 a mismatching one.
	/// </summary>
	[HideInInspector]
	public Sprite[] AttributeSprite;
	[HideInInspector]
	public Sprite[] TitleNameSprite;
	private GameObject myObject;
	private DungeonInfo myInfo;
	/// <summary>
	/// Grandparent of the block, which CreateDungeon uses as the parent of dungeon prefabs.
	/// </summary>
	private Transform viewTransform;
	/// <summary>
	/// Set by SetActive; only OnButtonCoreLevelUp uses it.
	/// </summary>
	private UI_DungeonViewer dungeonViewer;

	public void Awake()
	{
		myObject = gameObject;
		// Assumes the block sits at least two levels deep; a missing parent throws here.
		viewTransform = this.transform.parent.parent;
		// Passing true also collects children that are currently inactive.
		buildText = buildObj.GetComponentsInChildren<Text>(true);
	}

	public void SetActive(bool active, UI_DungeonViewer dungeonViewer)
	{
		myObject.SetActive(active);
		this.dungeonViewer = dungeonViewer;
	}

	public void OnEnable()
	{
		// Unity stops coroutines when the object is deactivated, so the timer is started again on
		// each enable.
		StartCoroutine(Timer());
	}
	private IEnumerator Timer()
	{
		while (true)
		{
			// The wait comes first, so the first check runs one second after enabling.
			YieldInstruction inst = new WaitForSeconds(1.0f);
			yield return inst;

			// Empty slots have nothing to time; an upgrading block passes true so a finish seen
			// here plays the open animation.
			if(myInfo.Type == DungeonType.None) continue;
			if(myInfo.state == DungeonState.Upgrade)
				UpgradeTimeCheck(true);
			else 
				WorkTimeCheck();
		}
	}

	public void DungeonSetting(DungeonInfo Info)
	{
		// Everything is reset before the new info is read, so nothing from a previous info shows
		// through.
		RefreshSetting();
		myInfo = Info;
		// Stores this method as the info's Replace callback, so invoking it redraws this block
		// with an info.
		myInfo.Replace = DungeonSetting;

		if(myInfo.Type == DungeonType.None) {
			WallOpen(false);
			// An empty slot whose Index is within BuildAbleCount offers the create button; later
			// slots show the core level-up prompt instead.
			if(myInfo.Index <= DungeonInfo.BuildAbleCount)
				NewCreate.enabled = true;
			else 
				CoreLevelUp.enabled = true; 
		}
		else {
			// myInfo must already be assigned here, since WallOpen and UpgradeTimeCheck read it.
			if(myInfo.state == DungeonState.Upgrade) 
			{
				WallOpen(false);
				buildObj.SetActive(true);
				UpgradeTimeCheck();
			}
			else 
				WallOpen(true);
		}
		// Returns early for empty or upgrading dungeons, so only built ones get a prefab and
		// monsters.
		CreateDungeon();
	}
	/// <summary>
	/// openAni is true only from Timer; DungeonSetting calls this with false, so an upgrade that
	/// ended while the block was not shown opens without animation.
	/// </summary>
	private void UpgradeTimeCheck(bool openAni = false)
	{
		TimeSpan timeSpan = myInfo.RemainTime;
		// TotalHours is truncated rather than wrapped, so durations over a day keep counting
		// hours: 25h 3m 4s shows 25, 3 and 4.
		buildText[1].text = string.Format("{0}시 {1}분 {2}초", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
		buildText[0].text = myInfo.costNowBuild.ToString();

		if(timeSpan.TotalSeconds <= 0.0)
		{
			myInfo.animating = openAni;
			WallOpen(true);
			buildObj.SetActive(false);
			CreateDungeon();
			// The next work period is scheduled from now: a needTimeWork of 3600 seconds gives now
			// plus 3,600,000 ms.
			myInfo.UpgradeComplete(GlobalController.CurrentTimeMillis() + (long)TimeSpan.FromSeconds(myInfo.needTimeWork).TotalMilliseconds);
		}
	}
	private void WorkTimeCheck()
	{
		// Core dungeons and dungeons without cards produce no work, so their timer text is blank.
		if(myInfo.Type != DungeonType.Core && myInfo.CardList.Count > 0)
		{
			TimeSpan timeSpan = myInfo.RemainTime;

			if(myInfo.state == DungeonState.None)
				TitleText[1].text = string.Empty;
			else 
				TitleText[1].text = string.Format("{0}시 {1}분 {2}초", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);

			// On expiry the state drops to None, which blanks the timer text on later ticks, and
			// the reward overlay and dimming are shown.
			if(timeSpan.TotalSeconds <= 0.0)
			{
                myInfo.state = DungeonState.None;
				rewardObj.SetActive(true);
				darkTent.enabled = true;

				int nItemUID;
				int nItemCount;
				// GetReward fills the item id and count shown on the reward icon, which always
				// uses a D-rating background.
				myInfo.GetReward(out nItemUID, out nItemCount);

				Sprite cardBack = PopupMgr.Instance.GetRatingImg(E_Rating.D, IconMgr.RatingImgType.Background);
				Sprite cardImage = PopupMgr.Instance.GetItemImg(nItemUID);
				rewardIcon.SetIconType(SoaItemIcon.E_Icon_Type.EQUIPMENT);
				rewardIcon.SetItemIcon(cardBack, cardImage, nItemCount, E_Rating.D, null);
			}
		}
		else 
			TitleText[1].text = string.Empty;
	}
	/// <summary>
	/// Releases sprite references and blanks the reward icon with a count of -1.
	/// </summary>
	public void Clear()
	{
		AttributeSprite = null;
		TitleNameSprite = null;
		TitleAttributeIcon.sprite = null; 
		for (int i = 0; i < TitleImage.Length; i++)
		{
			TitleImage[i].sprite = null;
		}
		for(int i = 0; i < attributeMaching.Length; i++)
		{
			attributeMaching[i].sprite = null;
		}
		rewardIcon.SetIconType(SoaItemIcon.E_Icon_Type.EQUIPMENT);
		rewardIcon.SetItemIcon(null, null, -1, E_Rating.D, null);
	}
	private void WallOpen(bool open)
	{
		TitleObj.SetActive(open);
		// Cancels a reveal still waiting from an earlier call; stopping by name only works because
		// OpenAniDelay is started by name below.
		StopCoroutine("OpenAniDelay");
		if(myInfo.animating)
		{
			// While animating, the wall stays up and plays Open from its start; OpenAniDelay fills
			// the title a frame later.
			BlockWall.SetActive(myInfo.animating);
			BlockAnimator.Play("Open", 0, 0);
			StartCoroutine("OpenAniDelay");
		}
		else
		{		
			// Without animation the wall covers only a closed block, held on its Lock state.
			BlockWall.SetActive(!open);
			BlockAnimator.Play("Lock", 0, 0);

			if(open) 
			{				
				TitleAttributeIcon.sprite = AttributeSprite[(byte)myInfo.Attribute]; 

				int imageIndex = 6+(byte)myInfo.Attribute;
				TitleImage[0].sprite = AttributeSprite[imageIndex];

				// Name sprites come in groups of six per type starting at type 2: type 3 with
				// attribute 2 gives (3-2)*6+2+1 = 9, and anything below 0 clamps to 0.
				int nameIndex = ((int)myInfo.Type - 2) * 6 + (byte)myInfo.Attribute + 1;
				if(nameIndex < 0) nameIndex = 0;
				TitleImage[1].sprite = TitleNameSprite[nameIndex];
				TitleImage[1].SetNativeSize();
					
				TitleText[0].text = myInfo.Level.ToString();
			
				// All slots are reset first, so slots without a card show the empty icon.
				for(int i = 0; i < attributeMaching.Length; i++)
				{
					attributeMaching[i].sprite = PopupMgr.Instance.GetZeroIcon();
				}
				for(int i = 0; i < attributeMaching.Length; i++)
				{
					// Only the first three cards are used; each marks the slot at its Position
					// with sprite 12 when its attribute matches the dungeon's, else with 13.
					if(i < myInfo.CardList.Count) 
					{
						if(myInfo.Attribute == myInfo.CardList[i].eCardAttribute)
							attributeMaching[myInfo.CardList[i].Position].sprite = AttributeSprite[12];
						else
							attributeMaching[myInfo.CardList[i].Position].sprite = AttributeSprite[13];
					}
				}
				// A working dungeon with no cards shows the placement prompt over a dimmed block.
				if(myInfo.Type != DungeonType.Core && myInfo.CardList.Count <= 0)
				{
					cardSetting.SetActive(true);
					darkTent.enabled = true;
				}
			}
			// Also runs for closed blocks, refreshing or clearing the work timer text.
			WorkTimeCheck();
		}
	}
	private IEnumerator OpenAniDelay()
	{
		// One frame passes before animating is cleared, so the Open animation starts first; later
		// WallOpen calls then take the instant path.
		yield return null;
		myInfo.animating = false;

		// Same title fill as WallOpen's open branch; a change in one must be mirrored in the
		// other.
		TitleAttributeIcon.sprite = AttributeSprite[(byte)myInfo.Attribute]; 
		
		int nLevelFileIndex = 6+(byte)myInfo.Attribute;
		TitleImage[0].sprite = AttributeSprite[nLevelFileIndex];
		
		int nNameFileIndex = ((int)myInfo.Type - 2) * 6 + (byte)myInfo.Attribute + 1;
		if(nNameFileIndex < 0) nNameFileIndex = 0;
		TitleImage[1].sprite = TitleNameSprite[nNameFileIndex];
		TitleImage[1].SetNativeSize();

		TitleText[0].text = myInfo.Level.ToString();
	
		for(int i = 0; i < attributeMaching.Length; i++)
		{
			attributeMaching[i].sprite = PopupMgr.Instance.GetZeroIcon();
		}
		for(int i = 0; i < attributeMaching.Length; i++)
		{
			if(i < myInfo.CardList.Count) 
			{
				if(myInfo.Attribute == myInfo.CardList[i].eCardAttribute)
					attributeMaching[myInfo.CardList[i].Position].sprite = AttributeSprite[12];
				else
					attributeMaching[myInfo.CardList[i].Position].sprite = AttributeSprite[13];
			}
		}
		// The placement prompt waits 1.3 seconds so it appears after the open animation.
		yield return new WaitForSeconds(1.3f);
	
		if(myInfo.Type != DungeonType.Core && myInfo.CardList.Count <= 0)
		{
			cardSetting.SetActive(true);
			darkTent.enabled = true;
		}
	}
	
	private void RefreshSetting()
	{			
		NewCreate.enabled = false;
		CoreLevelUp.enabled = false;
		
		buildObj.SetActive(false);
		rewardObj.SetActive(false);
		darkTent.enabled = false;
		cardSetting.SetActive(false);
		
		TitleAttributeIcon.sprite = PopupMgr.Instance.GetZeroIcon(); 
		// The fixed counts 3 and 2 match the array sizes set in the field initialisers.
		for(int i = 0; i < 3; i++)
		{
			attributeMaching[i].sprite = PopupMgr.Instance.GetZeroIcon();
		}
		for(int i = 0; i < 2; i++)
		{
			TitleImage[i].sprite = PopupMgr.Instance.GetZeroIcon();
			TitleText[i].text = string.Empty;
		}
	}
	public void CreateDungeon()
	{
		if(myInfo.Type == DungeonType.None) return;
		if(myInfo.state == DungeonState.Upgrade) return;

		// The prefab is built once per info and kept on it, so later calls only resummon monsters.
		if(myInfo.myDungeon == null)
		{
			GameObject original = AssetManager.Load<GameObject>(string.Format("Mydungeon/Dungeon_{0}", (int)myInfo.Type));
			MyDungeon myDungeon = Instantiate<GameObject>(original).GetComponent<MyDungeon>();
			myDungeon.transform.SetParent(viewTransform);
			// Sibling index 0 draws the dungeon behind the view's other children.
			myDungeon.transform.SetSiblingIndex(0);
			myDungeon.transform.localScale = new Vector2(1.0f, 1.0f);
			myDungeon.transform.position = transform.position;
			
			Transform backgroundT;
			// Tries the decoration variant first, e.g. type 3 with decoration 2 loads Dungeon_3_2;
			// any exception while loading or instantiating falls back to decoration 1.
			try {
				backgroundT = Instantiate<GameObject>(AssetManager.Load<GameObject>(string.Format("Mydungeon/Dungeon_{0}_{1}", (int)myInfo.Type, myInfo.DecorationNumber))).transform;
			} 
			catch (System.Exception) {
					backgroundT = Instantiate<GameObject>(AssetManager.Load<GameObject>(string.Format("Mydungeon/Dungeon_{0}_1", (int)myInfo.Type))).transform;
			}

			backgroundT.SetParent(myDungeon.backLayer);
			backgroundT.localScale = new Vector2(1.0f, 1.0f);
			backgroundT.localPosition = Vector2.zero;

			myInfo.myDungeon = myDungeon;
		}
		MonsterSummon();
	}
	/// <summary>
	/// Runs in two passes: it first destroys monsters whose id no longer matches their card, then
	/// spawns one for each card without a monster, so a changed card is replaced rather than
	/// duplicated.
	/// </summary>
	public void MonsterSummon()
	{
		if(myInfo.Type == DungeonType.None) return;
		if(myInfo.state == DungeonState.Upgrade) return;
		
		for(int i = 0; i < myInfo.CardList.Count; i++) 
		{
			if(myInfo.CardList[i].MonsterAI != null && myInfo.CardList[i].MonsterAI.Data.nUID != myInfo.CardList[i].MonsterID)
			{
				Destroy(myInfo.CardList[i].MonsterAI.gameObject);
				myInfo.CardList[i].MonsterAI = null;
			}
		}

		for(int i = 0; i < myInfo.CardList.Count; i++) 
		{
			if(myInfo.CardList[i].MonsterAI == null)
			{
				// The spawn point is chosen by the card's Position, so Position must fall within
				// the prefab's monsterGenPos.
				Vector2 summonPos = myInfo.myDungeon.monsterGenPos[myInfo.CardList[i].Position].position;
				int MonsterID = myInfo.CardList[i].MonsterID;

				AI_Pattern_1 monster = Instantiate<GameObject>(
					AssetManager.Load<GameObject>(string.Format("PrefabMonster/Mon{0}", MonsterID))).GetComponent<AI_Pattern_1>();
				
				monster.MyTransform.SetParent(myInfo.myDungeon.transform);
				monster.MyTransform.localScale = new Vector3(100f, 100f, 1f);
				monster.MyTransform.position = summonPos;
				// The id is written before Init, and the first pass of later calls compares
				// against it.
				monster.Data.nUID = MonsterID;
				monster.Init(false);
				if(myInfo.summonEffect)
				{
					Effect_Movement effect = Instantiate<GameObject>(AssetManager.Load<GameObject>(EffectManager.GetEffectPath(50201))).GetComponent<Effect_Movement>();
					effect.Init(monster.MyTransform);
				}
				myInfo.CardList[i].MonsterAI = monster;
			}
		}
		// Cleared after the pass, so the effect plays only on the first summon after the flag is
		// set.
		myInfo.summonEffect = false;
	}

	public void OnButtonNewCreate()
	{
		// The popups read the chosen dungeon from DungeonInfo.current, so it is set before they
		// are shown.
		DungeonInfo.current = myInfo;
		PopupMgr.Instance.ShowPopup(E_UI_Index.DUNGEONCREATE, true);
	}
	public void OnButtonCoreLevelUp()
	{
		// While the core is upgrading, the view moves to it instead of opening the level-up popup.
		if(DungeonInfo.core.state == DungeonState.Upgrade)
			dungeonViewer.MoveToCore();
		else
			PopupMgr.Instance.ShowPopup(E_UI_Index.DUNGEONCORELVUP, true);
	}
	public void OnButtonMenuUp()
	{
		// Upgrading blocks ignore the menu.
		if(myInfo.state == DungeonState.Upgrade) return;

		DungeonInfo.current = myInfo;
		if(myInfo.Type != DungeonType.None)
		{
			if(myInfo.Type == DungeonType.Core)
				PopupMgr.Instance.ShowPopup(E_UI_Index.DUNGEONCORELVUP, true);
			else
				PopupMgr.Instance.ShowPopup(E_UI_Index.DUNGEONCARDPLACE, true);
		}
	}
	public void OnButtonMonsterSetting()
	{
		DungeonInfo.current = myInfo;
		PopupMgr.Instance.ShowPopup(E_UI_Index.DUNGEONCARDPLACE, true);
	}
	public void OnButtonCompleteSoon()
	{
		// CharacCache is compared with the instant-finish cost before any request is sent.
		if(CharacterStorage.CharacCache < myInfo.costNowBuild)
		{
			((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING, true)).Replace(E_Warning_Type.CASH_LACK);
		}
		else
		{
			NetworkScript.Instance.SendMineBuild(myInfo.Uid, null, true);
			// The handler deducts gems and finishes the upgrade only on success, taking the
			// completion time from the server's etime, and unregisters itself either way by
			// registering null.
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_BUILD_RESULT, delegate(OneMessage message)
			{
				if(message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
				{
					CharacterStorage.AddGem(-myInfo.costNowBuild);
					myInfo.animating = true;
					myInfo.UpgradeComplete(message.mineBuildResult.etime);
				}
				NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_BUILD_RESULT, null);
			});
		}
	}
	public void OnButtonCompleteSoon_Tutorial()
	{
		// Finishes the upgrade locally with animation, without a request or a cost.
		myInfo.animating = true;
		myInfo.UpgradeComplete(1446796360293L);
	}
	public void OnButtonGiveReward()
	{
		NetworkScript.Instance.SendMineCompensation(myInfo.Uid);
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_COMPENSATION_RESULT, delegate(OneMessage message)
		{
			if(message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				bool drawEffect;
				// On success the work period restarts at the server's etime and the reward content
				// is added to the character.
				myInfo.WorkComplete(message.mineCompensationResult.etime);
				CharacterStorage.Current.AddContent(message.mineCompensationResult.content);
				OneMessage.CommenContent resultItem = message.mineCompensationResult.content;
				// Monster cards set drawEffect for the card popup; each reward kind bumps an
				// achievement counter with fixed arguments.
				if(ItemData.IsMonsterCard(resultItem.id))
				{
					drawEffect = true;
					AchievemenInfoManager.GetInstance().AddCount(10, 5, 1, true);
				}
				else
				{
					drawEffect = false;
					if(resultItem.id == 59997)
						AchievemenInfoManager.GetInstance().AddCount(10, 3, 1, true);
					else if(resultItem.id == 59998)
						AchievemenInfoManager.GetInstance().AddCount(10, 4, 1, true);
				}
				// The popup is shown through SetReady's callback, which captures resultItem and
				// drawEffect.
				PopupMgr.Instance.puOpenCard.SetReady(this, () =>
				{
					Pop_OpenCard openCard = (Pop_OpenCard)PopupMgr.Instance.ShowPopup(E_UI_Index.OPENCARD, true);
					openCard.SetItem(resultItem, drawEffect);
				});
			}
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_COMPENSATION_RESULT, null);
		});
	}

    /// <summary>
    /// Releases references and clears the sprites and fonts held by child UI components.
    /// </summary>
    public void OnDestroy()
    {
        BlockWall = null;
		BlockAnimator = null;
		TitleObj = null;
		NewCreate = null;
        CoreLevelUp = null;
		TitleAttributeIcon = null;
		for(int i = 0; i < attributeMaching.Length; i++)
        {
            if(attributeMaching[i] != null)
            {
                attributeMaching[i].sprite = null;
            }
        }
		attributeMaching = null;
		for (int i = 0; i < TitleImage.Length; i++)
		{
			if(TitleImage[i] != null)
			{
				TitleImage[i].sprite = null;
			}
		}
		TitleImage = null;
		for (int i = 0; i < TitleText.Length; i++)
		{
			if(TitleText[i] != null)
			{
				TitleText[i].font = null;
			}
		}
		TitleText = null;
		if(darkTent != null)
        {
            darkTent.sprite = null;
        }
        darkTent = null;
		buildObj = null;
		for(int i = 0; i < buildText.Length; i++)
        {
            if(buildText[i] != null)
            {
                buildText[i].font = null;
            }
        }
		buildText = null;
		rewardObj = null;
		rewardIcon = null;
		cardSetting = null;
		AttributeSprite = null;
        TitleNameSprite = null;
        myObject = null; 
        myInfo = null;
        viewTransform = null;
	}
}
