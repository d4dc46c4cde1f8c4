/*
 * Runs the in-game HUD as a singleton component that other game code drives through public
 * setters. Awake registers the instance, caches the event system and joystick, hides the card
 * slots and enables the counters and option buttons that match the loaded stage type. After that,
 * callers push values for the player, a PvP opponent, up to three raid allies and the current
 * monster. Cooldowns, combo counts, stage timers and fades run as coroutines or Invoke timers on
 * this component. OnDestroy strips physics from the player character, disposes it and drops every
 * reference, including Instance.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using FenneVo;

/// <summary>
/// Derives from CObjectSound, whose OnDestroy is overridden below and called before this class's
/// own teardown.
/// </summary>
public class InterfaceMgr : CObjectSound
{
	[Header("팝업--------------------------------------------------------------------------------------------------------")]
	public PopupIngameCommon ui_IngameCommon;

	[Header("기본 조작키 관련--------------------------------------------------------------------------------------------")]
	public GameObject SkillBtnBase;
	public GameObject JumpBtnBase;
	public GameObject DownJumpBtnBase;
	public GameObject AvoidBtnBase;
	public GameObject AttackBtnBase;
	public InGameBtn AttackBtn;
	public InGameBtn JumpBtn;
	public InGameBtn DownJumpBtn;
	public InGameBtn AvoidBtn;
	public InGameBtn[] SkillBtn;
	/// <summary>
	/// Awake indexes CardIcon with the same loop counter as CardBtn, so the two arrays must keep
	/// the same length.
	/// </summary>
	public InGameBtn[] CardBtn = new InGameBtn[2];
	public Transform TransFullGage;
	public GameObject goFullGageBtn;
	public InGameBtn FullGageBtn;
	[HideInInspector]
	public Joystick cJoystick;

	[Header("스킬 버튼 표현 관련-----------------------------------------------------------------------------------------")]
	public Image[] ProgressSkill;
	public Image[] ProgressCard;
	public Transform[] DotStand;

	/// <summary>
	/// Loaded once on first use by GetZeroIcon and reused as the blank sprite.
	/// </summary>
	Sprite ZeroIcon;

	[Header("몬스터카드 버튼 그림----------------------------------------------------------------------------------------")]
	public SoaItemIcon[] CardIcon = new SoaItemIcon[2];
	/// <summary>
	/// Slots 0 and 1 are the frames GetCardRatingImg returns, with 1 used only for rating S. Slot 2
	/// goes on a card's progress image when its cooldown ends, and slot 3 replaces it once the
	/// fade-out finishes.
	/// </summary>
	public Sprite[] SpriteCard_Sub = new Sprite[4];

	[Header("유저 상태창-------------------------------------------------------------------------------------------------")]
	public Text Level;
	public Image CharacterIcon;
	public GaugeBar HpBar;
	public GaugeBar AngerBar;
	public Animator FullGageAnimator;
	public Transform HPLight;
	public Transform AngerLight;

	[Header("PVP 상대 상태창---------------------------------------------------------------------------------------------")]
	public Text OtherLevel;
	public Image OtherCharacterIcon;
	public GaugeBar OtherHpBar;
	public GaugeBar OtherAngerBar;
	public Animator OtherFullGageAnimator;
	public Transform OtherHPLight;
	public Transform OtherAngerLight;


	[Header("레이드 아군 상태창------------------------------------------------------------------------------------------")]
	public Text[] RadeOtherLevel = new Text[3];
	public Image[] RadeOtherCharacterIcon = new Image[3];
	public GaugeBar[] RadeOtherHpBar = new GaugeBar[3];
	public GaugeBar[] RadeOtherAngerBar = new GaugeBar[3];
	public Animator[] RadeOtherFullGageAnimator = new Animator[3];
	public GameObject[] RadeOtherPlayerObject = new GameObject[3];
	public Transform[] RadeOtherHPLight = new Transform[3];
	public Transform[] RadeOtherAngerLight = new Transform[3];
	
	public GameObject networkState;

	public Text PvpTimeText;

	public GameObject guide;
	public Text stageName;

	public Text PveTimeTextMinite;
	public Text PveTimeTextSecond;

	[Header("몬스터 상태창-----------------------------------------------------------------------------------------------")]
	public Text MonsterName;
	public GaugeBar MonsterHpBar;


	[Header("인터페이스 애니메이션---------------------------------------------------------------------------------------")]
	public SpriteFont ComboFont;
	public GameObject CriticalAni;
	public GameObject AttributeWeaknessAni;
	public GameObject AttributeResistAni;

	[Header("추가 기능--------------------------------------------------------------------------------------------------")]
	public NavigatorArrow navigatorArrow;
	public GameObject signArrow;
	EventSystem MyEventSystem;
	public Toggle AutoBtnToggle;

	/// <summary>
	/// Consecutive-hit count shown by ComboFont; it goes back to 0 when 1.5 s pass with no new hit.
	/// </summary>
	protected int ShotSufferCnt = 0;

    /// <summary>
    /// ID of the monster whose HP bar is showing, or 0 while the bar is hidden.
    /// </summary>
    int HpBarMonsterID = 0;
	/// <summary>
	/// Static, so the toggle choice outlives this component and is restored by SetAutoHunting.
	/// </summary>
	static bool autoHunting = false;

    [Header("듀토리얼 관련----------------------------------------------------------------------------------------------")]
	public Image fadeInOutImage;
	[HideInInspector]
	public TalkBox talkBox;
	public Image[] alphaChangeUI;

	/// <summary>
	/// Null until Awake runs and again after OnDestroy.
	/// </summary>
	public static InterfaceMgr Instance = null;

	/// <summary>
	/// Time of the most recent network-state report; 0 means the indicator coroutine is not
	/// running.
	/// </summary>
	float nwsTime;

	void Awake()
	{
		Instance = this;
		// Cached so SetActive can switch input off for the whole UI at once.
		MyEventSystem = EventSystem.current;	

		cJoystick = GetComponentInChildren<Joystick>();
		
		// Card slots start hidden with an empty icon until SetCardImg fills a slot.
		for(int i=0; i<CardBtn.Length; i++)
		{
			CardBtn[i].ObjectSetActive(false);
			CardIcon[i] = CardBtn[i].GetComponent<SoaItemIcon>();
			CardIcon[i].SetItemIcon(null, null, 0, E_Rating.D, null);
		}
		
		signArrow.SetActive(false);
		
		SetActiveFullGaugeBtn(false);

		// Each stage type turns on its own children, looked up by name in the hierarchy, so
		// renaming those children breaks this lookup.
		switch( GlobalController.LoadStageType )
		{
		case StageType.Rade:
			Transform Rade = transform.Find("Counter").Find("RadeTimeCount");
			Rade.gameObject.SetActive(true);
			break;
		case StageType.PVP:
			Transform Pvp = transform.FindChild("OtherCharacter");
			Transform PvpCounter = transform.Find("Counter").Find("PvpCounter");
			Pvp.gameObject.SetActive(true);
			PvpCounter.gameObject.SetActive(true);
			break;
		case StageType.General:
			Transform optionBtn = transform.FindChild("Option");
			optionBtn.gameObject.SetActive(true);
			AutoBtnToggle.gameObject.SetActive(true);
			stageName.text = ChapterData.GetStageName( GlobalController.LoadStage );
			break;
		case StageType.Tutorial:
			Transform option = transform.FindChild("Option");
			option.gameObject.SetActive(true);
			break;
		// PVB reuses the PvP counter but shrinks its text to 80% and hides one image inside it at
		// child path 0/2.
		case StageType.PVB:
			Transform pveOption = transform.FindChild("Option");
			Transform pveCounter = transform.Find("Counter").Find("PvpCounter");
			pveOption.gameObject.SetActive(true);
			pveCounter.gameObject.SetActive(true);
			PvpTimeText.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			pveCounter.GetChild(0).GetChild(2).GetComponent<Image>().enabled = false;
			AutoBtnToggle.gameObject.SetActive(true);
			break;
		}

		ReSetControllerAlpha();
	}

	public void ReSetControllerAlpha()
	{
		// Replaces the whole colour with white at the configured alpha, so any tint set on these
		// images is lost.
		for( int i=0; i<alphaChangeUI.Length; ++i )
			alphaChangeUI[i].color = new Color(1f, 1f, 1f, Define.controllerAlpha);
	}
	public void SetActiveFullGaugeBtn(bool active)
	{
		goFullGageBtn.SetActive(active);
	}
	public void SetActive(bool bActive)
	{
		MyEventSystem.enabled = bActive;
	}
	public void OptionTouchUp()
	{
		// Each call creates a new popup from the prefab and hangs it under the popup parent that
		// GlobalController provides.
		PopupIngameOption ingameOption = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_InGameOption")).GetComponent<PopupIngameOption>();
		GlobalController.Instance.SetPopParentOfChid(ingameOption.transform);
		ingameOption.transform.localPosition = Vector2.zero;
		ingameOption.SetActive(true);
	}

	void StageClearCall()
	{
		GameObject Controller = GameObject.FindWithTag("GameController");
		// DontRequireReceiver means nothing is reported if no script on the tagged object handles
		// the message.
		Controller.SendMessage("StageClear",SendMessageOptions.DontRequireReceiver);
	}

	public void SetAutoHunting()
	{
		AutoBtnToggle.isOn = autoHunting;
	}

	public void ToggleAutoHunting(bool bToggle)
	{
		// The static flag is stored before the controller is told, so a later SetAutoHunting
		// reflects this choice.
		autoHunting = bToggle;
		GameObject Controller = GameObject.FindWithTag("GameController");
		if( bToggle ) Controller.SendMessage("StartAutoHunting", SendMessageOptions.DontRequireReceiver);
		else Controller.SendMessage("EndAutoHunting", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Spawns the gauge effect under the given anchor with zeroed local position and rotation; HP
	/// anchors use scale 100 and anger anchors 70.
	/// </summary>
	void InstantSparks( Transform parent, float scale)
	{
		Transform Sparks = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/EffectGen/Eff_UI_Buffeffect_gauge")).transform;
		Sparks.SetParent(parent);
		Sparks.localPosition = Vector2.zero;
		Sparks.localRotation = Quaternion.identity;
		Sparks.localScale = new Vector2(scale, scale);
	}

	public void SetHP(float Percent, bool Smooth = true, bool effect = false)
	{
		HpBar.SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(HPLight, 100);
	}
	public void SetGauge(float Percent, bool Smooth = true, bool effect = false)
	{
		AngerBar.SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(AngerLight, 70);
	}

	public void SetMonsterHP(int ID, string Name, float PrevPercent, float Percent)
	{
		// Each call restarts the 6-second hide timer, so the bar stays up while hits keep coming.
		// For example, a hit that takes monster 7 from 80% to 65% snaps the bar to 80, animates it
		// to 65 and hides it 6 s after the last hit.
		CancelInvoke("DeActiveMonsterState");
		Invoke("DeActiveMonsterState", 6);
		
		HpBarMonsterID = ID;
		MonsterName.gameObject.SetActive(true);
		MonsterName.text = Name;
		MonsterHpBar.gameObject.SetActive(true);
		MonsterHpBar.SetGauge(PrevPercent, false);
		MonsterHpBar.SetGauge(Percent, true);
	}
	
	void DeActiveMonsterState()
	{
		HpBarMonsterID = 0;
		MonsterHpBar.gameObject.SetActive(false);
		MonsterName.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Once the bar hides, the stored ID is 0, so only an ID of 0 matches then.
	/// </summary>
	public bool IsOpenMonsterHpBar(int ID)
	{ return HpBarMonsterID.Equals(ID); }

	public void SetIcon(int nJob)
	{
		// nJob is 1-based; job 1 takes Icon[0].
		CharacterIcon.sprite = CharacterStorage.Icon[nJob-1];
	}

	public void SkillIconLoad(int nJob)
	{
		// The sheet is consumed three sprites per button, in the order the three images are passed
		// to SetBtnImg.
		Sprite[] skillIcons = AssetManager.LoadAll<Sprite>("Icon_Common/ui_characterskill_icon_" + nJob);

		for(int i=0; i<skillIcons.Length;)
		{
			// The button index i/3 is read before the three increments, and C# evaluates the
			// arguments left to right. With nine sprites, button 0 gets sprites 0–2, button 1 gets
			// 3–5 and button 2 gets 6–8.
			SkillBtn[i/3].SetBtnImg(skillIcons[i++], skillIcons[i++], skillIcons[i++]);
		}
	}
	
	public void SetLevel(int nLevel)
	{
		Level.text = String.Format("Level {0}", nLevel);
	}

	public void SetCardImg(int nIndex, int nUID, E_Rating eRating, int nLevel, string Name)
	{
		// Returns with the slot untouched when no character is loaded, because the preference key
		// below needs its uid1.
		if(CharacterStorage.Current == null) return;

		CardBtn[nIndex].ObjectSetActive(true);
		// The same card sprite is used for all three button images.
		CardBtn[nIndex].SetBtnImg(GetInGameCardImg(nUID), GetInGameCardImg(nUID), GetInGameCardImg(nUID));
		CardIcon[nIndex].SetItemIcon(GetCardRatingImg(eRating, true), null, nLevel, eRating, null);
		CardIcon[nIndex].SetString(Name);
		// The key combines the character's uid1 and the slot index. A stored 0, which is also what
		// GetInGameCardImg's neighbour PlayerPrefs returns for a missing key, shows child 4's
		// image; any other value hides it.
		if( PlayerPrefs.GetInt(string.Format("{0}MonsterAouto_{1}",CharacterStorage.Current.uid1, nIndex)) == 0 )
			CardBtn[nIndex].transform.GetChild(4).GetComponent<Image>().enabled = true;
		else
			CardBtn[nIndex].transform.GetChild(4).GetComponent<Image>().enabled = false;
	}

	public Sprite GetCardRatingImg(E_Rating eRating, bool bBtnIcon = false)
	{
		Sprite img;
		// Rating S gets slot 1; every other rating gets slot 0. bBtnIcon does not change the
		// result.
		if (eRating == E_Rating.S) img = SpriteCard_Sub[1];
		else img = SpriteCard_Sub[0];
		return img;
	}

	public Sprite GetZeroIcon()
	{
		if( ZeroIcon == null ) ZeroIcon = AssetManager.Load<Sprite>("Empty");
		return ZeroIcon;
	}

	public Sprite GetInGameCardImg(int nUID )
	{
		// Non-positive IDs have no card picture and get the blank sprite.
		if(nUID <=0) return GetZeroIcon();
		
		nUID -= 10000;
		
		// IDs are offset by 10000 and split into sheets of 49 sprites. For example, 10100 becomes
		// 100, giving index 2, so sheet 3 is loaded and the sprite is at position 100 − 98 = 2.
		int index = nUID/49;

		Sprite[] Icons = AssetManager.LoadAll<Sprite>("monstercard_icon/ui_monstercard_play1_" + (index + 1));

		nUID -= index * 49;
		// A position past the end of the loaded sheet falls back to the blank sprite.
		if( Icons.Length <= nUID ) return GetZeroIcon();
		else return Icons[nUID];

	}
	
	public void SetCoolTime(int nBtnIndex, float CoolTime, bool Card = false)
	{
		if( Card )
			StartCoroutine(CheckCoolTime(CardBtn[nBtnIndex], ProgressCard[nBtnIndex], CoolTime));
		else
		{
			// Indices 0–2 are the skill buttons; index 3 drives the avoid button with the fourth
			// progress image and dot.
			if( nBtnIndex < 3 )
				StartCoroutine(CheckCoolTime(SkillBtn[nBtnIndex], ProgressSkill[nBtnIndex], DotStand[nBtnIndex], CoolTime));
			else
				StartCoroutine(CheckCoolTime(AvoidBtn, ProgressSkill[nBtnIndex], DotStand[nBtnIndex], CoolTime));
		}
	}

	/// <summary>
	/// Skill and avoid cooldown. It ends when the time runs out or when the button's cooldown flag
	/// is cleared elsewhere, which allows an early reset.
	/// </summary>
	IEnumerator CheckCoolTime(InGameBtn Btn, Image progress, Transform Dot, float CoolTime)
	{
		// A zero cooldown skips the wait and only plays the ready effect on the button.
		if(CoolTime != 0 )
		{
			float DurationTime = 0;
			Btn.SetCoolTime(true);
			Dot.gameObject.SetActive(true);
			Dot.rotation = Quaternion.identity;

			while(true)
			{
				yield return new WaitForEndOfFrame();
				DurationTime += Time.deltaTime;
				
				if(DurationTime >= CoolTime )
					break;

				if(!Btn.IsCoolTime())
					break;

				progress.fillAmount = DurationTime/CoolTime;
				// The dot turns −360·dt/CoolTime degrees each frame, making one clockwise turn
				// over the cooldown. A 2 s cooldown at 60 fps turns it −3° per frame.
				Dot.Rotate(Vector3.forward, -360 * ( Time.deltaTime/CoolTime));
			}
		}
		else
		{
			Transform Sparks = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/EffectGen/Eff_UI_Buffeffect_cooltime")).transform;
			Sparks.SetParent(Btn.transform);
			Sparks.localPosition = Vector2.zero;
			Sparks.localRotation = Quaternion.identity;
			Sparks.localScale = new Vector2(100f, 100f);
		}

		// Shared cleanup for both branches, so the dot is hidden and the fill cleared even when
		// the effect branch ran.
		Dot.gameObject.SetActive(false);
		Btn.SetCoolTime(false);
		progress.fillAmount = 0;
	}

	/// <summary>
	/// Card cooldown: the fill grows over CoolTime, then the image swaps to slot 2 and fades from
	/// alpha 1 to 0 over about one second before switching to slot 3.
	/// </summary>
	IEnumerator CheckCoolTime(InGameBtn Btn, Image progress, float CoolTime)
	{
		float DurationTime = 0;
		Btn.SetCoolTime(true);
		while(true)
		{
			yield return new WaitForEndOfFrame();
			DurationTime += Time.deltaTime;
			
			if(DurationTime >= CoolTime )
				break;
			
			progress.fillAmount = DurationTime/CoolTime;
		}
		Btn.SetCoolTime(false);
		progress.fillAmount = 1f;
		progress.sprite = SpriteCard_Sub[2];
		Color CardBtnColor = new Color(1f,1f,1f,1f);
		while(true)
		{
			yield return new WaitForEndOfFrame();
			CardBtnColor.a -= Time.deltaTime;
			if( CardBtnColor.a <= 0 )
				break;
			progress.color = CardBtnColor;
		}
		progress.color = new Color(1f,1f,1f,1f);
		progress.fillAmount = 0f;
		progress.sprite = SpriteCard_Sub[3];
	}

	public void SetAvoidProgeress(float percent)
	{
		Image progress = ProgressSkill[3];
		Transform Dot = DotStand[3];
		
		progress.fillAmount = percent;
		// A quaternion with z = sin(−f) and w = cos(−f) rotates by −2f radians about z. A percent
		// of 0.5 therefore gives about −57.3°, and 1 gives about −114.6°.
		Dot.rotation = new Quaternion(0f, 0f, Mathf.Sin(-progress.fillAmount), Mathf.Cos(-progress.fillAmount));
	}

	public void ShotSufferCheck()
	{
		// Each hit cancels the pending reset so the combo keeps counting. For example, hits at 0,
		// 1.0 and 2.0 s show 1, 2 and 3, and the count returns to 0 at 3.5 s.
		CancelInvoke("ShotSufferTimer");
		ShotSufferCnt++;

		// Turning the object off and on again re-runs whatever it does on enable, even when it is
		// already showing.
		if(ComboFont.gameObject.activeSelf)
			ComboFont.gameObject.SetActive(false);
		ComboFont.gameObject.SetActive(true);
		ComboFont.SetDamage(ShotSufferCnt);
		Invoke("ShotSufferTimer", 1.5f);
	}

	void ShotSufferTimer()
	{
		ShotSufferCnt = 0;
	}

	public void PlayAni(E_PlayAni_Type ePlayAniType)
	{
		// Uses the same off-then-on pattern as the combo display so a repeat request replays the
		// animation.
		switch( ePlayAniType )
		{
		case E_PlayAni_Type.CRITICAL_ANI:
			if(CriticalAni.activeSelf)
				CriticalAni.SetActive(false);
			
			CriticalAni.SetActive(true);
			break;
		case E_PlayAni_Type.ATTRIBUTE_WEAKNESS_ANI:
			if(AttributeWeaknessAni.activeSelf)
				AttributeWeaknessAni.SetActive(false);
			
			AttributeWeaknessAni.SetActive(true);
			break;
		case E_PlayAni_Type.ATTRIBUTE_RESIST_ANI:
			if(AttributeResistAni.activeSelf)
				AttributeResistAni.SetActive(false);
			
			AttributeResistAni.SetActive(true);
			break;
		}
	}
	public void MonsterSummonUIEffectCall()
	{
		RectTransform swap = (RectTransform)Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_summon")).transform;
		swap.SetParent(transform);
		swap.localScale = new Vector3(1f,1f,1f);
		// A zero sizeDelta and zero anchored position make the effect fill its anchor rectangle as
		// set in the prefab.
		swap.sizeDelta = new Vector2(0f,0f);
		swap.anchoredPosition = new Vector2(0f,0f);
	}
	public void OtherSetIcon(int nJob)
	{
		OtherCharacterIcon.sprite = CharacterStorage.Icon[nJob-1];
	}

	public void OtherSetLevel(int nLevel)
	{
		OtherLevel.text = String.Format("Level {0}", nLevel);
	}

	public void OtherSetHP(float Percent, bool Smooth = true, bool effect = false)
	{
		OtherHpBar.SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(OtherHPLight, 100);
	}
	public void OtherSetGauge(float Percent, bool Smooth = true, bool effect = false)
	{
		OtherAngerBar.SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(OtherAngerLight, 70);
	}

	public void PvpTimeTextFunc(int _nTime)
	{
		PvpTimeText.text = _nTime.ToString();
	}
	public void PvpTimeCountStart(int _nTime)
	{
		// Started by name so PvpTimeCountStop can stop it by the same name.
		StartCoroutine("PvpTimeCount", _nTime);
	}
	public void PvpTimeCountStop()
	{
		StopCoroutine("PvpTimeCount");
		PvpTimeTextFunc(0);
	}
	public IEnumerator PvpTimeCount(int _nTime)
	{
		int spareTime = 0;
		// Elapsed time is measured from the wall clock rather than by counting waits, so the
		// display tracks real seconds even if a wait runs long.
		long Ticks = DateTime.Now.Ticks;

		while(true)
		{
			yield return new WaitForSeconds(1f);

			// For example, with _nTime 180 and 61.4 s gone, InGamePlayTime becomes 61 and 119 is
			// shown.
			GlobalController.InGamePlayTime = (int)new DateTime(DateTime.Now.Ticks - Ticks).TimeOfDay.TotalSeconds;
			spareTime = _nTime - (int)GlobalController.InGamePlayTime;
			if( spareTime <= 0 ) spareTime = 0;

			PvpTimeTextFunc(spareTime);
			

			if(spareTime <= 0)
				break;
		}
	}

	public void PvbTimeCountStart(int _nTime)
	{
		StartCoroutine("PvbTimeCount", _nTime);
	}
	public void PvbTimeCountStop()
	{
		StopCoroutine("PvbTimeCount");
		PvpTimeTextFunc(0);
	}
	/// <summary>
	/// Counts down by one per wait instead of by wall clock. At zero it shows the time-over effect,
	/// bans control and adds invincibility for 4 s, lifts both and fails the stage.
	/// </summary>
	public IEnumerator PvbTimeCount(int _nTime)
	{
		while(true)
		{
			yield return new WaitForSeconds(1f);
			
			_nTime--;
			if(_nTime <= 0)
				_nTime = 0;
			
			PvpTimeTextFunc(_nTime);
			
			if( _nTime <= 0 )
				break;
		}
		Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/PvP_timeover"), new Vector3(0, -100, 0), Quaternion.identity);
		CharacterMovement.Gamer.SetControlBan(1);
		// The control ban and invincibility are counters, so each increment here is matched by the
		// decrement after the wait.
		CharacterMovement.Gamer.cBuff.nInvincibility++;
		yield return new WaitForSeconds(4f);
		CharacterMovement.Gamer.SetControlBan(-1);
		CharacterMovement.Gamer.cBuff.nInvincibility--;
		GlobalController.Instance.StageFailed();
	}

	/// <summary>
	/// nIndex selects one of the three raid ally slots, 0 to 2.
	/// </summary>
	public void RadeOtherSetObject(int nIndex)
	{ RadeOtherPlayerObject[nIndex].SetActive(true); }
	public void RadeOtherSetIcon(int nIndex, int nJob)
	{ RadeOtherCharacterIcon[nIndex].sprite = CharacterStorage.Icon[nJob-1]; }

	public void RadeOtherSetLevel(int nIndex, int nLevel)
	{ RadeOtherLevel[nIndex].text = String.Format("Level {0}", nLevel); }

	/// <summary>
	/// Fixed-slot variants for allies 0, 1 and 2, so callers need no index. HP sparks use scale 100
	/// and anger sparks use scale 70.
	/// </summary>
	public void RadeOtherSetHP_0(float Percent, bool Smooth = true, bool effect = false)
	{
		RadeOtherHpBar[0].SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(RadeOtherHPLight[0], 100);
	}
	public void RadeOtherSetHP_1(float Percent, bool Smooth = true, bool effect = false)
	{
		RadeOtherHpBar[1].SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(RadeOtherHPLight[1], 100);
	}
	public void RadeOtherSetHP_2(float Percent, bool Smooth = true, bool effect = false)
	{
		RadeOtherHpBar[2].SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(RadeOtherHPLight[2], 100);
	}
	public void RadeOtherSetGauge_0(float Percent, bool Smooth = true, bool effect = false)
	{
		RadeOtherAngerBar[0].SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(RadeOtherAngerLight[0], 70);
	}
	public void RadeOtherSetGauge_1(float Percent, bool Smooth = true, bool effect = false)
	{
		RadeOtherAngerBar[1].SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(RadeOtherAngerLight[1], 70);
	}
	public void RadeOtherSetGauge_2(float Percent, bool Smooth = true, bool effect = false)
	{
		RadeOtherAngerBar[2].SetGauge(Percent, Smooth);
		if( effect ) InstantSparks(RadeOtherAngerLight[2], 70);
	}
	public void PveTimeTextFunc(int _nTime)
	{
		// For example, 125 s shows "2" and "05", because seconds are padded to two digits.
		int minite = _nTime/60;
		int second = _nTime%60;
		
		PveTimeTextMinite.text = minite.ToString();
		PveTimeTextSecond.text = second.ToString("D2");
	}
	public void PveTimeCountStart(int _nTime)
	{
		StartCoroutine("PveTimeCount", _nTime);
	}
	public void PveTimeCountStop()
	{
		StopCoroutine("PveTimeCount");
		PveTimeTextFunc(0);
	}
	/// <summary>
	/// Same wall-clock countdown as PvpTimeCount, but it writes minutes and seconds to the PvE
	/// fields.
	/// </summary>
	public IEnumerator PveTimeCount(int _nTime)
	{
		int spareTime = 0;
		long Ticks = DateTime.Now.Ticks;
		
		while(true)
		{
			yield return new WaitForSeconds(1f);
			
			GlobalController.InGamePlayTime = (int)new DateTime(DateTime.Now.Ticks - Ticks).TimeOfDay.TotalSeconds;
			spareTime = _nTime - (int)GlobalController.InGamePlayTime;
			if( spareTime <= 0 ) spareTime = 0;
			
			PveTimeTextFunc(spareTime);
			
			if(spareTime <= 0)
				break;
		}
	}

	public void SetTalkActive(bool Active)
	{    talkBox.SetActive(Active); }

	public Coroutine SetTalk(string talk, TalkBox.BoxType boxType = TalkBox.BoxType.NONE, bool touchEnable = true)
	{
		if(talkBox == null)
			talkBox = InstantaiteTutoImage("PrefabSkill/Tutorial/TalkBox");
		// Returns the Coroutine so callers can yield on it until the talk finishes.
		return StartCoroutine(talkBox.SetTalk(talk, boxType, touchEnable, true));
	}

	public void SetFace(int ID, int nTutoIndex)
	{
		if(talkBox == null)
			talkBox = InstantaiteTutoImage("PrefabSkill/Tutorial/TalkBox");
		talkBox.SetFace(ID, nTutoIndex);
	}

	TalkBox InstantaiteTutoImage(string name)
	{
		TalkBox img = Instantiate(AssetManager.Load<GameObject>(name)).GetComponent<TalkBox>();
		img.transform.SetParent(transform);
		img.transform.localScale = new Vector3(1f, 1f, 1f);
		img.transform.localPosition = Vector2.zero;
		return img;
	}

	public IEnumerator ShadowBackGroundInGameCall(float _fAlpha, float _fTime)
	{
		ShadowBackGroundInGameEnabled(true);
		Color SwapColor = fadeInOutImage.color;

		// The sign of _fAlpha picks the direction. A negative step starts opaque and fades out,
		// then disables the image; a positive step starts clear and fades in, leaving the image
		// enabled.
		if(_fAlpha < 0)
		{
			SwapColor.a = 1f;
			fadeInOutImage.color = SwapColor;
		}
		else
		{
			SwapColor.a = 0f;
			fadeInOutImage.color = SwapColor;
		}

		while(true)
		{
			// The alpha moves by _fAlpha every _fTime seconds. A step of 0.1 every 0.05 s reaches
			// full in about half a second.
			SwapColor.a += _fAlpha;
			if(SwapColor.a > 1f)
			{
				SwapColor.a = 1f;
				break;
			}
			else if(SwapColor.a < 0f)
			{
				SwapColor.a = 0f;
				ShadowBackGroundInGameEnabled(false);
				break;
			}
			fadeInOutImage.color = SwapColor;
			yield return new WaitForSeconds(_fTime);
		}
	}

	public void ShadowBackGroundInGameEnabled(bool bType)
	{
		this.fadeInOutImage.enabled = bType;
	}

	public void SetNetWorkSate()
	{
		// The first report starts the indicator; later reports only move the deadline. Reports at
		// 5.0 and 6.5 s hide it at about 8.5 s.
		if( nwsTime == 0 )
		{
			nwsTime = Time.time;
			StartCoroutine(CheckNetWorkSate());
		}
		else
			nwsTime = Time.time;
	}

	IEnumerator CheckNetWorkSate()
	{
		networkState.SetActive(true);

		// Re-reads nwsTime each frame, so a later report pushes the hide back.
		while( Time.time - nwsTime < 2 )
			yield return null;

		networkState.SetActive(false);
		// Resetting to 0 lets the next report start a new indicator.
		nwsTime = 0;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		// Runs before the player is torn down and before any reference below is cleared.
		AssetManager.InitInUse();

		if (CharacterMovement.Gamer != null )
		{
			// Removes the gravity component and the Rigidbody2D from the player, resets its state
			// and disposes it.
			Destroy(CharacterMovement.Gamer.cGravity);
			CharacterMovement.Gamer.cGravity = null;
			Destroy(CharacterMovement.Gamer.GetComponent<Rigidbody2D>());
			CharacterMovement.Gamer.StateInit();
			CharacterMovement.Gamer.Dispose();
		}

		ui_IngameCommon = null;
		SkillBtnBase = null;
		JumpBtnBase = null;
		DownJumpBtnBase = null;
		AvoidBtnBase = null;
		AttackBtnBase = null;
		AttackBtn = null;
		JumpBtn = null;
		DownJumpBtn = null;
		AvoidBtn = null;
		SkillBtn = null;
		CardBtn = null;
		TransFullGage = null;
		goFullGageBtn = null;
		FullGageBtn = null;
		cJoystick = null;
		for( int i=0; i<ProgressSkill.Length; ++i )
		{
			// The sprites are cleared on the images themselves before the arrays are dropped.
			ProgressSkill[i].sprite = null;
		}
		ProgressSkill = null;
		for( int i=0; i<ProgressCard.Length; ++i )
		{
			ProgressCard[i].sprite = null;
		}
		ProgressCard = null;
		DotStand = null;
		CardIcon = null;
		SpriteCard_Sub = null;
		Level = null;
		CharacterIcon = null;
		HpBar = null;
		AngerBar = null;
		FullGageAnimator = null;
		OtherLevel = null;
		OtherCharacterIcon = null;
		OtherHpBar = null;
		OtherAngerBar = null;
		OtherFullGageAnimator = null;
		PvpTimeText = null;
		RadeOtherLevel = null;
		RadeOtherCharacterIcon = null;
		RadeOtherHpBar = null;
		RadeOtherAngerBar = null;
		RadeOtherFullGageAnimator = null;
		RadeOtherPlayerObject = null;
		// Fonts are cleared on the texts before the references are dropped.
		PveTimeTextMinite.font = null;
		PveTimeTextSecond.font = null;
		PveTimeTextMinite = null;
		PveTimeTextSecond = null;
		MonsterName = null;
		MonsterHpBar = null;
		ComboFont = null;
		CriticalAni = null;
		AttributeWeaknessAni = null;
		AttributeResistAni = null;
		navigatorArrow = null;
		signArrow = null;
		AutoBtnToggle = null;
		fadeInOutImage = null;
		talkBox = null;
		MyEventSystem = null;
		// Clearing Instance makes callers see null until the next Awake.
		Instance = null;
		ZeroIcon = null;
	}
}
