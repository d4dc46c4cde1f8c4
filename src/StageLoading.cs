/*
 * Runs the stage loading scene. Awake blocks UI clicks, picks a raid, boss or normal loading view
 * and starts LoadingRoutine. That coroutine frees audio and unused assets, creates or reuses the
 * characters, equips them, and loads character skills, card skills and shared effects one
 * character per frame. It then adds the stage scene under a name built from the stage type.
 * ImgDestroy removes the view, unloads asset bundles and restores clicks half a second later
 * through ClickEnable.
 */
using UnityEngine;
using System.Collections;
using FenneVo;
using System.Collections.Generic;

public class StageLoading : MonoBehaviour {
	private GameObject                   LoadView;
	private UnityEngine.UI.GraphicRaycaster             MyRayCaster;
	private RadeLoadView  radeLoadView;

	public void Awake()	
	{
		MyRayCaster = GetComponent<UnityEngine.UI.GraphicRaycaster>();
		// Clicks stay off during loading; ClickEnable turns the raycaster back on 0.5 seconds
		// after ImgDestroy.
		MyRayCaster.enabled = false;

        switch (GlobalController.LoadStageType)
        {
            case StageType.General:
            case StageType.PVB:
                // General and PVB stages clear the stored other characters, so only the player's
                // own character is created below.
                CharacterStorage.OtherCharacter.Clear();
                break;
        }

		if(GlobalController.LoadStageType == StageType.Rade)
		{
			GlobalController.Instance.SetLoadingProgress(true, true);
			// Kept in radeLoadView so LoadingRoutine can read its player positions.
			radeLoadView = (Instantiate (AssetManager.Load<GameObject>(("Loading_Img/RadeLoadView"))) as GameObject).GetComponent<RadeLoadView>();
			LoadView = radeLoadView.gameObject;
		}
        else if (GlobalController.LoadBossStage)
        {
            // A boss stage gets the boss view only when a loading bundle for its number exists,
            // such as Loading_Img/ui_loading_stage5 for stage 5; otherwise the normal view is
            // used.
            BundleMgrInfo BundleCheck = AssetManager.CreateBundle(string.Format("Loading_Img/ui_loading_stage{0}", GlobalController.LoadStage));
            if (BundleCheck == null)
            {
                LoadView = Instantiate(AssetManager.Load<GameObject>("Loading_Img/NomalLoadView")) as GameObject;
            }
            else
            {
                LoadView = Instantiate(AssetManager.Load<GameObject>("Loading_Img/BossLoadView")) as GameObject;
            }
        }
        else 
        {
            LoadView = Instantiate(AssetManager.Load<GameObject>("Loading_Img/NomalLoadView")) as GameObject;
        }
		
		Transform trans = LoadView.transform;
		trans.SetParent(this.transform);
        // Last sibling so the view draws over the other UI; the scale and position reset keep it
        // at unit size after SetParent.
        trans.SetAsLastSibling();
		trans.localScale = new Vector3 (1, 1, 1);			
		trans.localPosition = Vector2.zero;		// 시작시 중앙에 위치하게 하기 위해(Hierachy 순서에서 sibling index가 0번쨰인 자 기준임)

		StartCoroutine(LoadingRoutine());
	}

	private IEnumerator LoadingRoutine()
	{
		SoundMgr.Instance.ClearAudio();
		yield return Resources.UnloadUnusedAssets();
		List<CharacterMovement> ListCharacter = new List<CharacterMovement>();

		// 생성해야 합니다.
		int nTempJob = 0;
		// A boss stage only re-initialises the existing Gamer and skips creating, equipping and
		// raid placement.
		if (GlobalController.LoadBossStage)
		{
			CharacterMovement.Gamer.Init(true);
			ListCharacter.Add(CharacterMovement.Gamer);
		}
		else{
			CharacterMovement.Gamer = GlobalController.Instance.CreateCharacter(true, CharacterStorage.Current);
			ListCharacter.Add(CharacterMovement.Gamer);
			
			foreach (var item in CharacterStorage.OtherCharacter)
			{
				// Other characters are created one per frame, then the list is sorted by nJob
				// ascending.
				ListCharacter.Add(GlobalController.Instance.CreateCharacter(false, item.Value));
				yield return null;
			}
			
			yield return null;
			
			ListCharacter.Sort((CharacterMovement x, CharacterMovement y) => {
				return x.nJob.CompareTo(y.nJob); });
			
			if(GlobalController.LoadStageType == StageType.Tutorial)
			{
				// The tutorial player's stats and final stats are calculated at level 30, then the
				// stored level and CharacData are restored, so only the spawned character keeps
				// level-30 values.
				int prevLevel = CharacterStorage.Current.level;
				CharacterStorage.Current.level = 30;
				CharacterData.CalculateState(CharacterMovement.Gamer.nJob, CharacterStorage.Current.level, out CharacterStorage.Current.CharacData);
				CharacterStorage.Current.CalculateFinalStat(CharacterMovement.Gamer);
				CharacterMovement.Gamer.PercentState.HpRecoverPerSecondUp = 0.1f;
				CharacterMovement.Gamer.SetCharacInfo(CharacterStorage.Current);
				CharacterMovement.Gamer.Init(true);
				CharacterStorage.Current.level = prevLevel;
				CharacterData.CalculateState(CharacterMovement.Gamer.nJob, CharacterStorage.Current.level, out CharacterStorage.Current.CharacData);
				//임시 아이템 착용 코드
				switch ((E_Job)CharacterMovement.Gamer.nJob)
				{

					//건슬
					case E_Job.GUNSWORD:
					// 34는 기본무기, 기본 방어구를 전부 입는다.
					int StandID = 34; int SavedID;
					int StandChapter = ItemData.GetChapter(StandID);
					// Each job wears five consecutive item IDs, weapon through shoes, all using
					// the first ID's chapter: 34 to 38 here, 184 to 188 for the archer, 334 to 338
					// for the thief.
					CharacterMovement.Gamer.ExcuteEquipItem(SavedID = StandID, StandChapter, E_Item_Kind.WEAPON);
					CharacterMovement.Gamer.ExcuteEquipItem(SavedID = ++StandID, StandChapter, E_Item_Kind.HELMET);
					CharacterMovement.Gamer.ExcuteEquipItem(SavedID = ++StandID, StandChapter, E_Item_Kind.ARMOR);
					CharacterMovement.Gamer.ExcuteEquipItem(SavedID = ++StandID, StandChapter, E_Item_Kind.GLOVES);
					CharacterMovement.Gamer.ExcuteEquipItem(SavedID = ++StandID, StandChapter, E_Item_Kind.SHOES);
					break;
					//궁수
					case E_Job.ARCHER:
					int Archer_StandID = 184; int Archer_SavedID;
					int Archer_Chapter = ItemData.GetChapter(Archer_StandID);
					CharacterMovement.Gamer.ExcuteEquipItem(Archer_SavedID = Archer_StandID, Archer_Chapter, E_Item_Kind.WEAPON);
					CharacterMovement.Gamer.ExcuteEquipItem(Archer_SavedID = ++Archer_StandID, Archer_Chapter, E_Item_Kind.HELMET);
					CharacterMovement.Gamer.ExcuteEquipItem(Archer_SavedID = ++Archer_StandID, Archer_Chapter, E_Item_Kind.ARMOR);
					CharacterMovement.Gamer.ExcuteEquipItem(Archer_SavedID = ++Archer_StandID, Archer_Chapter, E_Item_Kind.GLOVES);
					CharacterMovement.Gamer.ExcuteEquipItem(Archer_SavedID = ++Archer_StandID, Archer_Chapter, E_Item_Kind.SHOES);
					// Archer and thief also get a StrikeChance of 0.2; other jobs equip nothing
					// here.
					CharacterMovement.Gamer.PercentState.StrikeChance = 0.2f;
					break;
					case E_Job.THIEF:
					int Thief_StandID = 334;int Thief_SavedID;
					int Thief_Chapter = ItemData.GetChapter(Thief_StandID);
					CharacterMovement.Gamer.ExcuteEquipItem(Thief_SavedID = Thief_StandID, Thief_Chapter, E_Item_Kind.WEAPON);
					CharacterMovement.Gamer.ExcuteEquipItem(Thief_SavedID = ++Thief_StandID, Thief_Chapter, E_Item_Kind.HELMET);
					CharacterMovement.Gamer.ExcuteEquipItem(Thief_SavedID = ++Thief_StandID, Thief_Chapter, E_Item_Kind.ARMOR);
					CharacterMovement.Gamer.ExcuteEquipItem(Thief_SavedID = ++Thief_StandID, Thief_Chapter, E_Item_Kind.GLOVES);
					CharacterMovement.Gamer.ExcuteEquipItem(Thief_SavedID = ++Thief_StandID, Thief_Chapter, E_Item_Kind.SHOES);
					CharacterMovement.Gamer.PercentState.StrikeChance = 0.2f;
					break;
				}
		
				CharacterMovement.Gamer.AMTSetPlay(HashIDs.Idle);
				yield return null;
			}
			else
			{
				nTempJob = ListCharacter[0].nJob;
				for (int i = 0; i < ListCharacter.Count; ++i)
				{
					if (ListCharacter[i].nJob != nTempJob)
					{
						nTempJob = ListCharacter[i].nJob;
					}
					
					// Outside the tutorial, each character equips its own items and starts idling,
					// one per frame.
					ListCharacter[i].SetEquipItem();
					ListCharacter[i].AMTSetPlay(HashIDs.Idle);
					yield return null;
				}
			}

			yield return new WaitForSeconds(0.5f);
			
			if(GlobalController.LoadStageType == StageType.Rade)
			{
				GlobalController.Instance.SetLoadingProgress(false, true);
				
				for (int i = 0; i < ListCharacter.Count; ++i)
				{
					// After half a second, the raid loading indicator is hidden and each character
					// moves to the raid view's position slot for its nIndex.
					ListCharacter[i].MyTransform.position = radeLoadView.TransPlayerPos[ListCharacter[i].nIndex].position;
				}
			}
		}

		// LoadCharacterSkill
		if(GlobalController.LoadStageType == StageType.Tutorial)
		{
			FenneVo.stClientCharacterData charinfo;
			CharacterData.CalculateState(CharacterMovement.Gamer.nJob, 30, out charinfo);
			// A temporary level-30 info with every sub-skill, for each class from 0 through
			// CLASS_LEGEND, set to its class maximum supplies the tutorial skills.
			CharacterInfo charac = new CharacterInfo(0, 0, string.Empty, 30, charinfo);

			for (int skillCalss = 0; skillCalss <= (int)E_Skill_Classify.CLASS_LEGEND; ++skillCalss)
			{
				for (int skillsub = 0; skillsub < charac.GetSubSkillCount((E_Skill_Classify)skillCalss); ++skillsub)
				{
					charac.SetSkillLevel((E_Skill_Classify)skillCalss, skillsub, (byte)CharacterInfo.GetMaxSkillLevel((E_Skill_Classify)skillCalss));
				}
			}

			CharacterMovement.Gamer.LoadCharacterSkill(charac);
			
			// SKILL_2's attack is then halved and set back, so an fAttack of 200 becomes 100.
			FenneVo.stClientSkillData skillData = CharacterMovement.Gamer.GetSkillData(E_Action_Index.SKILL_2).Clone();
			skillData.fAttack = skillData.fAttack * 0.5f;
			CharacterMovement.Gamer.SetSkillData(E_Action_Index.SKILL_2, skillData);
			
			yield return null;
		}
		else
		{
			nTempJob = ListCharacter[0].nJob;
			for (int i = 0; i < ListCharacter.Count; ++i)
			{
				if (ListCharacter[i].nJob != nTempJob)
				{
					nTempJob = ListCharacter[i].nJob;
				}
				
				// Other stage types load each character's skills with null info.
				ListCharacter[i].LoadCharacterSkill(null);
				yield return null;
			}
		}
		
		// LoadCardSkill
		for (int i = 0; i < ListCharacter.Count; ++i)
		{
			ListCharacter[i].LoadCardSkill();
			yield return null;
		}
		
		// LoadShareEffect
		for (int i = 0; i < ListCharacter.Count; ++i)
		{
			ListCharacter[i].LoadShareEffect();
			yield return null;
		}
						
		string scenName;
		switch (GlobalController.LoadStageType)
		{
		case StageType.Rade:
			// The absolute value names the raid scene: stage -3 loads Rade_3.
			int nStageNum = Mathf.Abs(GlobalController.LoadStage);
			scenName = string.Format("Rade_{0}", nStageNum);
			break;
        case StageType.PVP:
            scenName = string.Format("PvP_1");
            break;
        case StageType.General:
            if (GlobalController.LoadBossStage)
            {
                scenName = string.Format("Stage{0}b", GlobalController.LoadStage);
            }
            else
            {
                scenName = string.Format("Stage{0}", GlobalController.LoadStage);
            }
			break;
		case StageType.Tutorial:
			scenName = "Tutorial";
			break;
		case StageType.PVB:

			// 서버 StageIndex는 xx001 부터 시작, 테이블에서는 0부터 시작이고 Scene은 1부터 시작
			int stageIndex = GlobalController.LoadStage - 10001;
			int stageNumber = stageIndex + 1;
			int chapterNumber = (stageIndex / 10) + 1;
			scenName = string.Format("PvB_Stage_{0}", stageNumber);
			break;
		default:
			scenName = string.Empty;
			break;
		}
		
		// The stage scene is added on top of this one; the load view is removed only by
		// ImgDestroy.
		yield return AssetManager.LoadLevelAdditiveAsync (scenName);
	}
	
	public void OnDestroy()	
	{
		LoadView = null;
		MyRayCaster = null;
			
		radeLoadView = null;
	}
	
	private void ImgDestroy()
	{
		Destroy(LoadView);
		StartCoroutine(ClickEnable());
		
		AssetManager.UnloadAssetBundle();
	}
	
	private IEnumerator ClickEnable()
	{
		yield return new WaitForSeconds(0.5f);
		MyRayCaster.enabled = true;
	}
}
