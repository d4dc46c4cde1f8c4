/*
 * Controls one monster: its movement, AI motion choice, emotion state, HP, reactions to hits,
 * status effects and death. Init must run first. It reads the difficulty, scales the stats, trims
 * the skill tables and chooses either basicUpdate or DungeonUpdate as UpdateRoutine, which Update
 * then calls every frame. WakeUp starts the coroutines that drive motion switching, emotion drift,
 * HP regeneration and the boss intro. Damage, HP changes, hit counts and a periodic drift all feed
 * nEmotionPoint. ResetEmotion turns that value into an entry of Data.EmotionLine and swaps that
 * emotion's buff bonuses into cBuff. Control bans, hit-stop and status effects share counters, so
 * every increment needs a matching decrement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenneVo;

public class MonsterMovement : Monster
{
	#region public var
	
	/// <summary>
	/// MotioinSwitching starts a coroutine whose name is Motion.ToString(), so every E_Motion value
	/// this field can hold needs a coroutine of exactly that name on this object.
	/// </summary>
	public E_Motion Motion = E_Motion.COMBATREADINESS;
	[HideInInspector]
	public bool NotChangeEmotionPoint;
	
	public E_Emotion Emotion;
	/// <summary>
	/// The emotion score, kept in -299..299 by EmotionPointChange; ResetEmotion divides it by 100
	/// to pick an emotion.
	/// </summary>
	public int nEmotionPoint;
	/// <summary>
	/// The part of nEmotionPoint that currently comes from lost HP. HPChange and HPRecover subtract
	/// it before computing a new value, so the HP share is never added twice.
	/// </summary>
	public int nEP_HP;

	/// <summary>
	/// Time.time of the last HP loss; HpRecoverCalculer only heals once more than 9 seconds have
	/// passed since this time.
	/// </summary>
	protected float hitTime = 0f;

	public float fMoveSpeed;
	public float fAttackSpeed = 1f;
	public float fFloorCheckDistance = 0.4f;

	public bool bGround;
	public bool bTouchWall;

	[HideInInspector]
	public int nSumDamageBoss;
	public bool bSumDamageCritical;

	[HideInInspector]
	public List<Skill_Movement> ActiveSkill = new List<Skill_Movement>();
	
	[HideInInspector]
	public int nSelectSkillIndex;
	[HideInInspector]
	public int CurrentAnim;
	
	public Transform hpPos;
	public SpriteRenderer shadow;
	
	/// <summary>
	/// Invoked near the end of Init, after all setup and before the sorting order is adjusted.
	/// </summary>
	public System.Action InitCallBack;

	// 동적 변수
	public System.Action UpdateRoutine;

	/// <summary>
	/// Extension points for other code; this class only invokes NoticeDamage, NoticeDamageFont and
	/// DeathCall.
	/// </summary>
	public System.Action<int> RequestReTageting;
	public System.Action<int, stDamage> NoticeDamage;
	public System.Action<int, int, bool> NoticeDamageFont;
	public System.Action<MonsterMovement, bool> DeathCall;
	/// <summary>
	/// Init points these at this class's own methods. SetMotionSelect and SetDeActiveTime go
	/// through the delegates, so replacing a delegate changes their behaviour.
	/// </summary>
	public getMotionTable GetMotionTableCall;
	public SelectAttackFunce SelectAttackCall;
	public SetColorFunce fncSetColor;

	#endregion

	#region private var

	/// <summary>
	/// Sum of the valid skill weights plus one. SelectAttack uses it as the exclusive upper bound
	/// of Random.Range.
	/// </summary>
	private int AttackProbabilityRage = 0;

	/// <summary>
	/// Init lowers this to 1 for monsters whose byRating is not 0.
	/// </summary>
	protected float StandByTime = 2f;
	private GaugeBar hpBar;

	GameObject GaugeEffect;

	/// <summary>
	/// Layer mask for the wall raycast in the update routines.
	/// </summary>
	private int nWall;
	/// <summary>
	/// Becomes true when MustFlip negates the x scale. It also reverses the sign of the per-frame
	/// translation and of the knockback push.
	/// </summary>
	protected bool bInvert = false;

	/// <summary>
	/// HP before the most recent change; the boss HP bar uses it as the "from" fraction.
	/// </summary>
	int nPrevHP;

	private Gravity cGravity;

	// 타겟 (플레이어)
	protected Transform Target;
	CharacterMovement TargetMovement;

	private InterfaceMgr cInterfaceMgr;

	stClientSkillData[] stSkillData;

	float MyScale = 1f;

	/// <summary>
	/// Returned by GetResistance for every buff type: 0, or 0.2 on HARD and 0.4 on HELL when
	/// LoadStage is above 0.
	/// </summary>
	float resistance = 0.0f;

	/// <summary>
	/// Last position where the monster stood on ground; basicUpdate puts it back here after a fall
	/// below y = -10.
	/// </summary>
	private Vector2 PrevPos;

	/// <summary>
	/// Hits counted since the last 1.5 second quiet gap; ShotSufferTimer uses the count and then
	/// resets it.
	/// </summary>
	int ShotSufferCnt = 0;

	/// <summary>
	/// Status effect objects currently shown on the monster; StatEffectCall and ControlStatCheck
	/// clear it before adding a new set.
	/// </summary>
	private List<Effect_Movement> StatEffectList;

	/// <summary>
	/// Number of hit-stop waits still pending; efSlow returns to 1 only when this reaches 0.
	/// </summary>
	int StopMotionCnt = 0;

	#endregion

	/// <summary>
	/// True only for a raid monster (nRadeIndex not 0) on the client that is raid host; it gates
	/// the network position and action messages.
	/// </summary>
	protected bool sender
	{
		get
		{
			return nRadeIndex != 0 && CharacterStorage.radeHost == true;
		}
	}


	#region General

	public virtual void Awake()
	{
		// Cached here so that Init and every later method can use MyTransform without looking it
		// up again.
		MyTransform = transform;
	}

	/// <summary>
	/// Sets the monster up for play. With inGame false it sets up only dungeon wandering; the buff
	/// lists, gravity and skill tables used by the in-game paths stay unassigned.
	/// </summary>
	public void Init(bool inGame = true)
	{
		if (inGame)
		{
			// Read once here and used as a size factor for the floor ray, attack ranges and
			// knockback.
			MyScale = MyTransform.localScale.x;
			
			UpdateRoutine = basicUpdate;

			// Expects CharacterMovement.Gamer to be assigned already, because the target transform
			// is taken from it.
			TargetMovement = CharacterMovement.Gamer;

			Target = TargetMovement.MyTransform;

			ListBuff = new List<Buff_Node>();

			StatEffectList = new List<Effect_Movement>();
			
			cGravity = GetComponent<Gravity>();
			EffectMgr = EffectManager.Instance;
			cInterfaceMgr = InterfaceMgr.Instance;

			// Expects a child named HitCollider with a BoxCollider2D; the status effects and down
			// effects are placed relative to its size and offset.
			HitCollider = MyTransform.FindChild("HitCollider").GetComponent<BoxCollider2D>();

			cBuff = new SoaBuff();

			nDownGauge = Data.nDownGage;
			// Monsters with rating 0 get their own small HP bar under hpPos, scaled to 1/100. All
			// other ratings use the shared interface bar through SetInterface.
			if(Data.byRating == 0) 	
			{
				hpBar = ((GameObject)Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_monster_hpbar"))).GetComponent<GaugeBar>();
				hpBar.transform.SetParent(hpPos);
				hpBar.transform.localPosition = Vector2.zero;
				hpBar.transform.localScale = Vector3.one / 100.0f;
				hpBar.SetSpeed(1.2f);
			
			
				GaugeEffect = EffectMgr.GetEffect(30091);
				GaugeEffect.transform.SetParent(hpBar.transform);
			}
			else
			{
				// A positive nSuperArmor makes CalculateDamage flash the monster instead of
				// playing a flinch and cancelling skills, so monsters rated above 0 start without
				// flinching.
				cBuff.nSuperArmor ++;

				MonsterRegion[] arMonsterRegion = GetComponentsInChildren<MonsterRegion>();

				if(arMonsterRegion.Length > 0)
				{
					for(int i = 0; i < arMonsterRegion.Length; i++)
					{
						// Child regions get a link back to this monster.
						arMonsterRegion[i].LinkMother(this);
					}
					EffectMgr.StockEffect(60006);
					EffectMgr.StockEffect(160006);
				}
				StandByTime = 1f;
			}

			#region Delegate

			// Default delegate targets. They must be set before WakeUp starts the motion
			// coroutines that call them.
			GetMotionTableCall = GetMotionTable;
			SelectAttackCall = SelectAttack;
			fncSetColor = SetColor;

			#endregion

			// 스타트레이지까지는 쉬운모드-> Hero의 능력대로
			if(GlobalController.LoadStage > 0)
			{
				// Data is multiplied in place, so running this switch twice on the same Data
				// compounds the scaling. Example on NORMAL: x scale 1.5 and base speed 2 give a
				// move speed of 3.
				switch (GlobalController.LevelOfDifficulty)
				{
				case E_LevelOfDifficulty.NORMAL:
					Data.fMoveSpeed = Data.fMoveSpeed * this.MyTransform.localScale.x;
					break;
					
				case E_LevelOfDifficulty.HARD:
					Data.fAttack = Data.fAttack * 2f;
					Data.fMaxHP = Data.fMaxHP * 2.5f;
					// Dividing the regeneration rate by the same factor that multiplies max HP
					// keeps the healing per second unchanged. Example: 1000 HP at 0.01 heals 10,
					// and 2500 HP at 0.004 also heals 10.
					Data.fHpRecoverPerSecondUp /= 2.5f;
					Data.fMoveSpeed = Data.fMoveSpeed * (this.MyTransform.localScale.x + 0.2f);
					resistance = 0.2f;
					break;
					
				case E_LevelOfDifficulty.HELL:
					Data.fAttack = Data.fAttack * 4f;
					Data.fMaxHP = Data.fMaxHP * 6.2f;
					if(Data.byRating == 0)
					{
						// On HELL every emotion slot of a rating-0 monster becomes ANGER_4, so
						// whatever ResetEmotion picks is ANGER_4.
						for(int i = 0; i < Data.EmotionLine.Length; i++)
						{
							Data.EmotionLine[i] = E_Emotion.ANGER_4;
						}
					}
					Data.fHpRecoverPerSecondUp /= 6.2f;
					Data.fMoveSpeed = Data.fMoveSpeed * (this.MyTransform.localScale.x + 0.4f);
					resistance = 0.4f;
					break;
				}
			}
			// 스타트스테이지전 까지는 쉬운모드
			else 
			{
				// With LoadStage at 0 or below, the multipliers are larger, regeneration is not
				// divided and resistance stays 0.
				switch (GlobalController.LevelOfDifficulty)
				{
				case E_LevelOfDifficulty.NORMAL:
					Data.fAttack = Data.fAttack * 2f;
					Data.fMaxHP = Data.fMaxHP * 5f;
					Data.fMoveSpeed = Data.fMoveSpeed * (this.MyTransform.localScale.x + 0.2f);
					break;
					
				case E_LevelOfDifficulty.HARD:
					Data.fAttack = Data.fAttack * 5f;
					Data.fMaxHP = Data.fMaxHP * 10f;
					Data.fMoveSpeed = Data.fMoveSpeed * (this.MyTransform.localScale.x + 0.4f);
					break;
					
				case E_LevelOfDifficulty.HELL:
					Data.fAttack = Data.fAttack * 8f;
					Data.fMaxHP = Data.fMaxHP * 25f;
					Data.fMoveSpeed = Data.fMoveSpeed * (this.MyTransform.localScale.x + 0.6f);
					break;
				}
			}

			// Max HP is truncated to int, and current HP starts full.
			nMaxHp = (int)Data.fMaxHP;
			nHp = nMaxHp;

			nPrevHP = nHp;

			// Needs cBuff, Data and cGravity, which are all assigned above.
			CalculateSpeed();
			
			// Sets the starting emotion from the current nEmotionPoint and applies that emotion's
			// buff row.
			ResetEmotion();
			
			nWall = HashIDs.LayerMask_Wall;
						
			int i_1 = 0;
			// After this loop i_1 is the number of valid skills. Example: IDs {101, 102, -1, -1}
			// with weights {30, 70, 0, 0} give i_1 = 2 and AttackProbabilityRage = 100, then 101
			// after the increment below.
			for(; i_1 < Data.nProcureID.Length; i_1++)
			{
				// 빈값이면 스킬이 없으니 루프 탈출
				if (Data.nProcureID[i_1] < 0)
					break;

				AttackProbabilityRage += Data.nProbability[i_1];
			}
			// Random.Range(min, max)에서 찾는 수의 범위가 미만 - 라서 하나더 추가 해 줌
			AttackProbabilityRage ++;
			
			// 리사이즈(1부터~ 인덱스넘버가 있던곳까지)
			System.Array.Resize(ref Data.nProbability, i_1);

			// Only nProbability is trimmed. nProcureID keeps its full length, so stSkillData and
			// nProbability set the count of skills that can be chosen.
			stSkillData = new stClientSkillData[i_1];
			for(int i = 0; i < i_1; i++)
			{
				// Loads each skill's client data by ID so that range, damage and buff types are
				// ready for CreateSkill.
				SkillData.GetData(Data.nProcureID[i], out stSkillData[i]);

				// 사용할 스킬을 저장해 놓는 메소드
				if ( EffectMgr.StockEffect(Data.nProcureID[i]) )
				{
					// The skill's two buff types are prepared only when stocking the skill's own
					// effect succeeds.
					StockCPEffect(stSkillData[i].eBuffType1);
					StockCPEffect(stSkillData[i].eBuffType2);
				}
			}

			// 사용할 버프를 저장해 놓는메소드
			EffectMgr.StockEffect(50000);
			EffectMgr.StockEffect(50001);
			// These are preloaded here because SetDeath takes 60001 from storage and CoinEffect
			// takes 70001 from storage.
			EffectMgr.StockEffect(60001);
			EffectMgr.StockEffect(70001);
			EffectMgr.StockEffect(70002);
		}
		else	// inGame == false
		{
			// In dungeon mode movement comes from TakeWalkRoutine's random direction, and
			// PeriodCheckAnimation feeds the animator.
			UpdateRoutine = DungeonUpdate;
			CalculateSpeed();

			nWall = HashIDs.LayerMask_Wall;
			StartCoroutine(TakeWalkRoutine());
			StartCoroutine(PeriodCheckAnimation());

		}

		// 로딩시 그림자효과 (몬스터에게 붙이기)
		Sprite[] arShadowImageTable = AssetManager.LoadAll<Sprite>("UI_Prefab/effect_gen_shadow");

		// Uses the first sprite of the shadow sheet, and only when both the sheet and the renderer
		// exist.
		if(arShadowImageTable.Length > 0 && shadow != null)
		{
			shadow.sprite = arShadowImageTable[0];
		}


		InitCallBack.Call();


		// OrderInLayer 문제
		// 맵에 몬스터를 만들때 Parent로 만들어 지는지 판단 하기 위해서 (Map.AddActiveMonster)에서 만드는 오브젝트가 맵의 Parent에 만들어 지는지를 확인함
		int OrderIndex = MyTransform.GetSiblingIndex();

		// Adds the sibling index to every renderer's order, so monsters created later under the
		// same parent draw above earlier ones. Example: index 3 and order 10 give 13. Calling Init
		// again adds the index again.
		for (int i = 0; i < spRender.Length; ++i)
		{
			spRender[i].sortingOrder = spRender[i].sortingOrder + OrderIndex;
		}
	}

	#region DungeonMonster

	/// <summary>
	/// Changes direction about every 2 seconds: the counter must pass 3 at the 0.5 second ticks. At
	/// a wall it picks the sign opposite to the one that set the current facing; elsewhere it picks
	/// -1, 0 or 1 at random, and 0 means standing still.
	/// </summary>
	private IEnumerator TakeWalkRoutine()
	{
		int nCnt = 0;

		while(true)
		{
			if(nCnt > 3)
			{
				if(bTouchWall == true)
				{
					DirMove.x = GetInvert() == true ? -1 : 1;
				}
				else
				{
					DirMove.x = Random.Range(-1, 2);
				}
					
				nCnt = 0;
			}

			nCnt ++;
			yield return new WaitForSeconds(0.5f);
		}
	}

	#endregion

	/// <summary>
	/// 보스 몬스터의 출현 WakeUp
	/// </summary>
	/// <param name="nAIHost">
	/// 무조건 호출
	// 0 = not radeEnter
	// 1 = if not radeEnter && radeHost (plau calculate)
	// 2 = only radeEnter
	/// </param>
	public void WakeUp(int nAIHost = 0)
	{
		// 이모션 코루틴 관련된것
		if (nAIHost == 0 || nAIHost == 2)
		{
			StartCoroutine("EmotionStandardization");
			// The 2 second delay is the first argument passed to MotioinSwitching before it starts
			// the first motion coroutine.
			StartCoroutine("MotioinSwitching", 2.0f);
		}

		// 몬스터 이동, HP회복, 보스패턴 코루틴
		if (nAIHost == 0 || nAIHost == 1)
		{
			// 계산 관련함수
			StartCoroutine(PeriodCheckAnimation());
			StartCoroutine(Calculate());

			// 플레이어일때만 작동
			// Hit 몬스터때 적용
			if (nRadeIndex.Equals(0))
			{
				StartCoroutine("HpRecoverCalculer");
			}
			switch (GlobalController.LoadStageType)
			{
			// one the way , story
			case StageType.General:	                                                                            
				int nLastStage = ChapterData.GetStageCount(GlobalController.SelectChapterIndex);

				// The boss banner shows for rating 2 and above on every stage except the chapter's
				// last one. A rating-3 monster on the last stage gets AppearEffect instead, and
				// rating 2 on the last stage gets neither.
				if (Data.byRating >= 2
					&& GlobalController.SelectChapterInStageNumber < nLastStage)
				{
					Sprite[] arBossName = AssetManager.LoadAll<Sprite>("Bossname_stage/text_bossname_stage_" + GlobalController.LoadStage);

					GameObject effect 
						= Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/Stage_boss"), new Vector3(0, -100, 0), Quaternion.identity) as GameObject;	
					
					// The number of name sprites picks the animation state. One sprite fills the
					// second-to-last child of the banner; two sprites fill the last two children.
					if ( arBossName.Length == 0)
					{
						effect.GetComponent<Animator>().Play("Stage_boss_0");
						
					}
					else if (arBossName.Length == 1)
					{
						effect.GetComponent<Animator>().Play("Stage_boss_1");

						SpriteRenderer sprite 
							= effect.transform.GetChild( effect.transform.childCount - 2).GetComponent<SpriteRenderer>();
						
						sprite.sprite = arBossName[0];
						
					}
					else
					{
						effect.GetComponent<Animator>().Play("Stage_boss_2");
						
						SpriteRenderer sprite 
							= effect.transform.GetChild( effect.transform.childCount - 2).GetComponent<SpriteRenderer>();
						
						sprite.sprite = arBossName[0];
						
						SpriteRenderer sprite1 
							= effect.transform.GetChild( effect.transform.childCount - 1).GetComponent<SpriteRenderer>();
						
						sprite1.sprite = arBossName[1];
					}
				}
				else if (Data.byRating == 3)
				{
					SendMessage("AppearEffect", SendMessageOptions.DontRequireReceiver);
				}
				
				break;
				
			case StageType.PVB: 

				if(Data.byRating == 3)
				{
					SendMessage("AppearEffect", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					GameObject effect = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/Stage_boss"), new Vector3(0, -100, 0), Quaternion.identity) as GameObject;
					effect.GetComponent<Animator>().Play("Stage_boss_0");
				}

				break;
				
			case StageType.Rade:

				break;
			}

			// 보스 몬스터 버프 획득 - 몬스터 버프 이펙트 만드는 곳
			if (Data.byRating != 3)
			{
				// Every rating except 3 receives buff 998 when it wakes.
				AddBuff(998);
			}

		}

	}

	/// <summary>
	/// 몬스터를 활성화
	/// </summary>
	public void Active()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Every 0.2 seconds, returning to Idle clears bNotMove. Locks such as the one in JumpRutine
	/// therefore last until the idle state comes back.
	/// </summary>
	private IEnumerator Calculate()
	{
		while (true)
		{
			if (IsAMTCurrentState(HashIDs.Idle))
			{
				SetNotMove(false);
			}

			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Each loop waits for the coroutine named after the current Motion to finish, then starts
	/// whatever Motion names at that moment. Changing Motion takes effect at the next turn.
	/// </summary>
	private IEnumerator MotioinSwitching(float WaiteTime)
	{
		yield return new WaitForSeconds( WaiteTime );

		while (true)
		{
			yield return StartCoroutine(Motion.ToString());
		}
	}


	/// <summary>
	/// Feeds the animator's move-speed parameter 25 times a second, with a negative value while
	/// backing up so a backward walk can be chosen.
	/// </summary>
	private IEnumerator PeriodCheckAnimation()
	{
		yield return new WaitForSeconds(0.5f);


		while (true)
		{
			if (bBackMove == true)
			{
				AMTSetValue(HashIDs.fMoveSpeed, -Mathf.Abs(DirMove.x));
			}
			else
			{
				AMTSetValue(HashIDs.fMoveSpeed, Mathf.Abs(DirMove.x));
			}

			yield return new WaitForSeconds(0.04f);
		}
	}

	/// <summary>
	/// 몬스터 HP회복
	/// </summary>
	/// <returns>The recover calculer.</returns>
	private IEnumerator HpRecoverCalculer()
	{
		// If the base rate gives less than 1 HP, the coroutine ends for good; later buffs do not
		// restart it.
		float RecoverValue = nMaxHp*Data.fHpRecoverPerSecondUp;
		
		if ((int)RecoverValue <= 0 )
		{
			yield break;
		}
		while (true)
		{
			yield return new WaitForSeconds(1);
			
			// Healing starts more than 9 seconds after the last hit and grows by 5% of max HP for
			// each second of quiet. Example: 1000 max HP, rate 0.01, 12 seconds after the hit:
			// time 4 gives 1000 × 0.21 = 210, plus fBufRecovery.
			float time = Time.time - (hitTime + 8);
			if (time > 1)
			{
				RecoverValue = nMaxHp*(Data.fHpRecoverPerSecondUp + time*.05f) + cBuff.fBufRecovery;
				
				if ((int)RecoverValue > 0)
					HPRecover((int)RecoverValue);
			}
		}
	}


	void AnimationSpeedChange()
	{
		// CurrentAnim is refreshed here every frame; DownCheckRoutine reads it.
		CurrentAnim = GetAMTCurrentState();
		// The five attack states play at the attack speed, and every other state plays at the
		// general animation speed, which hit-stop and slow reduce.
		if (CurrentAnim == HashIDs.Attack1 || CurrentAnim == HashIDs.Attack2 || CurrentAnim == HashIDs.Attack3 || CurrentAnim == HashIDs.Attack4 || CurrentAnim == HashIDs.Attack5 )
		{
			AMTSetSpeed(fAttackSpeed);
		}
		else
		{
			AMTSetSpeed(fAnimationSpeed);
		}
	}

	#endregion
	/// <summary>
	/// public Action Upda(te) -> basicUpdate
	/// </summary>
	void Update()
	{
		// UpdateRoutine is chosen by Init, so the behaviour each frame depends on the mode Init
		// ran in.
		UpdateRoutine.Call();
	}
	public void basicUpdate()
	{
		AnimationSpeedChange();

		if (cGravity.bGrounded)
		{
			PrevPos = MyTransform.position;
		}

		// A fall below y = -10 puts the monster 1 unit above its last grounded position.
		if (MyTransform.position.y < -10.0f)
		{
			MyTransform.position = new Vector2(PrevPos.x, PrevPos.y + 1.0f);
		}

		#region Set Direction Move
		
		// Own movement stops while locked, control-banned or airborne. Knockback in
		// DirMoveException is still added below.
		if (bNotMove || IsControlBan() || cGravity.bGrounded == false)
		{
			DirMove = Vector2.zero;
		}

		Flip(DirMove.x);


		DirVelocity.x = DirMove.x * fMoveSpeed * Time.deltaTime;

		if (bBackMove)
			DirVelocity.x *= 0.5f;

		// DirMoveException is rescaled in place each frame. Knockback code writes its x value
		// fresh every frame, and the sign is set here to match the facing.
		DirMoveException = DirMoveException * MyScale * efSlow * Time.deltaTime;
		if (bInvert == false) DirMoveException.x = -DirMoveException.x;

		DirVelocity += DirMoveException;
		#endregion

		// The wall ray starts 0.1 above the feet and points along the horizontal sign of the
		// velocity. Its length is fFloorCheckDistance × MyScale, for example 0.4 × 2 = 0.8. Any
		// hit on the wall layer cancels the whole translation for this frame, knockback included.
		if (DirVelocity.x != 0)
		{
			Vector2 NormalVelocity = DirVelocity;
			NormalVelocity.Normalize();

			Vector3 Offset = new Vector3(0, 0.1f);

			// Custom Distance 맞추기
			Vector3 CustomDirFloorCheck = new Vector3(NormalVelocity.x * DirFloorCheck.x, DirFloorCheck.y);

			RaycastHit2D Hit = Physics2D.Raycast(MyTransform.position + Offset, CustomDirFloorCheck, fFloorCheckDistance * MyScale, nWall);
			if (Hit.collider != null)
			{
				bTouchWall = true;
			}
			else
			{
				bTouchWall = false;
			}
		}
		else
		{
			bTouchWall = false;
		}

		if (bTouchWall == false)
		{
			if(bInvert == true)
				DirVelocity.x = -DirVelocity.x;
			
			transform.Translate(DirVelocity);
		}

		// 몬스터 데미지 모은거 Font
		if (nSumDamageBoss > 0)
		{
			SetDamageFont(nSumDamageBoss, false, bSumDamageCritical);
			NoticeDamageFont.Call(nRadeIndex, nSumDamageBoss, bSumDamageCritical);
			nSumDamageBoss = 0;
			bSumDamageCritical = false;
		}

	}

	/// <summary>
	/// Same as basicUpdate except that it checks no ground contact and does no fall recovery,
	/// because dungeon mode has no Gravity reference.
	/// </summary>
	public void DungeonUpdate()
	{
		AnimationSpeedChange();
	
		if (bNotMove || IsControlBan() == true)
		{
			DirMove = Vector2.zero;
		}
		
		Flip(DirMove.x);
		
		DirVelocity.x = DirMove.x * fMoveSpeed * Time.deltaTime;
		
		if (bBackMove)
			DirVelocity.x *= 0.5f;
		
		DirMoveException = DirMoveException * MyScale * efSlow * Time.deltaTime;
		
		if (bInvert == false) 
			DirMoveException.x = -DirMoveException.x;
		
		DirVelocity += DirMoveException;

		// DirVelocity가 찬 경우
		if (DirVelocity.x != 0)
		{
			Vector2 NormalVelocity = DirVelocity;
			NormalVelocity.Normalize();
			
			Vector3 Offset = new Vector3(0, 0.1f);
					
			// Custom Distance 맞추기
			Vector3 CustomDirFloorCheck = new Vector3(NormalVelocity.x * DirFloorCheck.x, DirFloorCheck.y);
					
			RaycastHit2D Hit = Physics2D.Raycast(MyTransform.position + Offset, CustomDirFloorCheck, fFloorCheckDistance * MyScale, nWall);
			
			if (Hit.collider != null)
				bTouchWall = true;
			else
				bTouchWall = false;
		}
		else
			bTouchWall = false;

		if (bTouchWall == false)
		{
			if(bInvert == true)
				DirVelocity.x = -DirVelocity.x;
					
			transform.Translate(DirVelocity);
		}

		// 플레이어에 피해입힌거 보여주기
		if (nSumDamageBoss > 0)
		{
			SetDamageFont(nSumDamageBoss, false, bSumDamageCritical);
			NoticeDamageFont.Call(nRadeIndex, nSumDamageBoss, bSumDamageCritical);
			nSumDamageBoss = 0;
			bSumDamageCritical = false;
		}
	}



	public void Teleport(Vector2 Pos)
	{
		MyTransform.position = Pos;

		if(sender)
		{
			// Packs both coordinates into one int as y×1,000,000 + x×100, truncated. Example:
			// (3.25, 1.5) gives 1,500,325. The packing only works while |x×100| stays under
			// 1,000,000 and y×1,000,000 fits in an int. Action code 8 marks a full move.
			int u1 = (int)(Pos.y * 1000000);
			u1 += (int)(Pos.x * 100);

			NetworkScript.Instance.SendPveAction(nRadeIndex, bInvert ? 1 : 0, 8, u1);
		}
	}

	public void Teleport_X(float xPos)
	{
		MyTransform.position = new Vector2(xPos, MyTransform.position.y);
		
		if(sender)
		{
			int u1 = (int)(xPos * 100);
			// Action code 9 carries only x×100, truncated; the receiver keeps its own y.
			NetworkScript.Instance.SendPveAction(nRadeIndex, bInvert ? 1 : 0, 9, u1);
		}
	}



	void JumpRutine()
	{
		float fJump = Data.fJumpSpeed;

		// A downward input gives a jump speed of -1 instead of a jump and locks movement.
		// Calculate releases the lock when Idle returns.
		if (DirMove.y < 0)
		{
			fJump = -1.0f;
			SetNotMove(true);
		}

		cGravity.SetJumpSpeed(fJump);

		AMTSetValue(HashIDs.bFristJump, true);
		AMTSetValue(HashIDs.bDrop, false);
	}

	
	public void Flip(float nDir)
	{
		// !bNotMove == bMove
		if (bNotMove || bNotFlip ) return;

		// While backing up the direction is reversed, so the monster keeps facing the way it walks
		// away from.
		if (bBackMove == true)
			nDir = -nDir;

		MustFlip(nDir);
	}

	public void MustFlip(float nDir)
	{
		// Flips only when the direction disagrees with the current facing: a positive direction
		// leaves bInvert true, a negative one leaves it false, and 0 changes nothing.
		if (nDir == 0) 							return;
		if (nDir < 0 && bInvert == false) 		return;
		if (nDir > 0 && bInvert == true) 		return;

		bInvert = !bInvert;

		Vector3 Scale = MyTransform.localScale;
		Scale.x = -Scale.x;

		MyTransform.localScale = Scale;

		// 체력바
		if (hpBar != null)
			hpBar.Fliep();
	}

	public void Turn()
	{
		// Passes the direction opposite to the current facing, so each call flips the monster.
		if(bInvert == true)
			MustFlip(-1);
		else
			MustFlip(1);
	}

	// AnimatorEvent : Death
	public void SetDeath()
	{
		// 모션 - 사망.
		AMTSetPlay(HashIDs.Death);
        // The death animation plays before SetMotion(DEATH) below because AMTSetPlay refuses every
        // request once the monster is dead. A second SetDeath call therefore plays nothing and
        // returns at the check.
        AMTSetSpeed(1f);

		// 이미 죽어 있다면 다시 실행 안한다.
		if (IsMotion(E_Motion.DEATH))
		{
			return;
		}
		// Disabling the collider and stopping hit timers, emotion drift and healing keeps a dead
		// monster from taking or reacting to damage.
		HitCollider.enabled = false;

		this.CancelInvoke("ShotSufferTimer");
		this.StopCoroutine("EmotionStandardization");
		this.StopCoroutine("HpRecoverCalculer");
		
		CP_DeleteAll();
		CancelNowActiveSkill();

		for(int i = 0; i < StatEffectList.Count; ++i)
		{
			if(StatEffectList[i].gameObject.activeSelf == true)
				StatEffectList[i].DeActive();
		}
		StatEffectList.Clear();
		
		
		SetMotion(E_Motion.DEATH);
		
		EffectMgr.GetStorageEffect(60001, MyTransform).SendMessage("SetDeActiveTime", 2.5f, SendMessageOptions.DontRequireReceiver);

		// 코인 생성하기
		CoinEffect();

		if (hpBar != null)
			hpBar.gameObject.SetActive(false);
		
		// Listeners learn whether a boss-rated monster died. PVP-rated monsters stay in place
		// instead of fading out.
		if (Data.byRating >= (int)NET.NetMonster.Rating.BOSS)
			DeathCall.Call(this, true);
		else
			DeathCall.Call(this, false);
		
		if (Data.byRating != (int)NET.NetMonster.Rating.PVP)
		{
			StartCoroutine(SetDeActiveTime());
		}
	}

	/// <summary>
	/// 보스 등급에 따라 코인 소환 코루틴
	/// </summary>
	public void CoinEffect()
	{
		int CoinNum = 0;
		int CoinRange = 0;
		
		// Normal gives 1 coin straight up, elite 5 coins and boss or higher 20 coins. The sideways
		// force is an int from -range up to range-1, and the upward force is 100 to 299. Any other
		// rating gives no coins and no sound.
		if(Data.byRating == (int)NET.NetMonster.Rating.NORMAL)
		{
			CoinNum = 1;
			InterfaceMgr.Instance.SoundPlay(1);
		}
		else if(Data.byRating == (int)NET.NetMonster.Rating.ELITE)
		{
			CoinNum = 5;
			CoinRange = 50;
			InterfaceMgr.Instance.SoundPlay(2);
		}
		else if(Data.byRating >= (int)NET.NetMonster.Rating.BOSS)
		{
			CoinNum = 20;
			CoinRange = 100;
			InterfaceMgr.Instance.SoundPlay(3);
		}
		
		for(int i = 0; i < CoinNum; ++i)
		{
			int PlusX = 0;
			int PlusY = 0;
			GameObject prCoinEffect = EffectMgr.GetStorageEffect(70001, MyTransform);
			
			if(CoinNum != 1)
			{
				PlusX = Random.Range(-CoinRange, CoinRange);
			}
			
			PlusY = Random.Range(100, 300);
			
			prCoinEffect.GetComponent<Rigidbody2D>().AddForce(new Vector2(PlusX, PlusY));

			prCoinEffect.GetComponent<Rigidbody2D>().gravityScale = 2.0f;
			
			// Each coin is given the rating plus one.
			prCoinEffect.SendMessage("CoinClearCoroutine", (Data.byRating + 1));
		}
	}

	
	IEnumerator SetDeActiveTime()
	{
		// One frame is skipped so the animator has switched to Death before its clip length is
		// read. The fade then starts after 10% of that length.
		yield return new WaitForEndOfFrame();
		
		float fAniTime = GetAMTLength() * 0.1f;

		yield return new WaitForSeconds(fAniTime);

		float fColorChangeTime = 3f;
		
		Color spDeathColor = Color.white;
		
		// The alpha falls linearly from 1 to 0 over 3 seconds through fncSetColor. The object is
		// then deactivated and destroyed 2 seconds later.
		while(fColorChangeTime > 0f)
		{
			fColorChangeTime -= Time.deltaTime;
			
			spDeathColor.a = fColorChangeTime / 3f;
			
			fncSetColor.Invoke(ref spDeathColor);
			
			yield return null;
		}
		DeActive();
		Invoke("SelfDestroy", 2.0f);
	}

	void SelfDestroy()
	{
		Destroy(gameObject);
	}

	public void DeActive()
	{
		this.gameObject.SetActive(false);
	}


	protected override void CalculateSpeed()
	{
		// Hit-stop slow (efSlow below 1) replaces the status slow cpSlow; the two are never
		// multiplied. Example: cpSlow 0.5 during a hit-stop of 0.1 gives 0.1.
		float fStat_CP_Slow = cpSlow;

		if (efSlow < 1.0f)
		{
			fStat_CP_Slow = efSlow;
		}
		
		// Attack speed is kept in 0..2; move speed, base plus buff, is scaled by the slow.
		fAttackSpeed = Mathf.Clamp( (Data.fAttackSpeed + cBuff.fBufAttackSpeed) * fStat_CP_Slow, 0.0f, 2.0f);
		// The move buff is a fraction of base speed. Example: base 2 with buff 0.25 gives 2.5,
		// times the slow factor.
		fMoveSpeed = (Data.fMoveSpeed + Data.fMoveSpeed * cBuff.fBufMoveSpeed) * fStat_CP_Slow;
		fAnimationSpeed = 1.0f * fStat_CP_Slow;
		
		if (cGravity)
		{
			// Gravity follows only the hit-stop factor, so a status slow does not change falling
			// speed.
			cGravity.SetGravityRate(efSlow);
		}
	}

	// 몬스터 각각의 고유 CharStorage UID에 따라 공격 확률 변경
	public void SetZeroProbability(int nUID)
	{
		// Zeroes the weight of each valid skill whose ID equals nUID and sums the weights again up
		// to the first empty slot.
		AttackProbabilityRage = 0;

		for (int i = 0; i < Data.nProcureID.Length; i++)
		{
			// 빈값이면 스킬이 없으니 루프 탈출
			if ( Data.nProcureID[i] < 0)
			{
				break;
			}
			if (Data.nProcureID[i] == nUID)
				Data.nProbability[i] = 0;
			
			AttackProbabilityRage += Data.nProbability[i];
		}
	}
	
	public override void HPChange(int nChangeHP, bool Smooth = true, bool effect = false)
	{
		// Once HP is 0, later changes, healing through this path included, are ignored.
		if(nHp <= 0)
		{
			return;
		}
		
		EmotionPointChange(-nEP_HP);
		
		nPrevHP = nHp;
		nHp += nChangeHP;
		nHp = Mathf.Clamp(nHp, 0, nMaxHp);
		
		// Only damage resets hitTime, which pushes back regeneration by at least 9 seconds.
		if (nChangeHP < 0)
			hitTime = Time.time;
		
		// The lost HP fraction scales to 0..400. Example: max 1000, hp 1 gives 999/1000 * 400 = 399.
		nEP_HP = (int)((float)(nMaxHp - nHp) / nMaxHp * 100 * 4);
		EmotionPointChange(nEP_HP);
		
		SetInterface();
	}

	public void HPRecover(int nChangeHP)
	{
		// Works like HPChange but skips the dead check and hitTime, and passes Recover to
		// SetInterface.
		EmotionPointChange(-nEP_HP);
		
		nPrevHP = nHp;
		nHp += nChangeHP;
		nHp = Mathf.Clamp(nHp, 0, nMaxHp);
		
		nEP_HP = (int)((float)(nMaxHp - nHp) / nMaxHp * 100 * 4);
		EmotionPointChange(nEP_HP);
		SetInterface(true);
	}
	
	public void SetInterface(bool Recover = false)
	{
		float Gauge = (float)nHp/ (float)nMaxHp;
		
		// Rated monsters use the shared interface bar, which shows the previous and the new
		// fraction. On healing it only updates a bar that is already open, so regeneration does
		// not open it.
		if(Data.byRating != 0)
		{
			float Temp = (float)nPrevHP / (float)nMaxHp;
			
			if(Recover == true)
			{
				if(cInterfaceMgr.IsOpenMonsterHpBar(GetInstanceID()) == true)
					cInterfaceMgr.SetMonsterHP(GetInstanceID(), Data.szName, Temp, Gauge);
			}
			else
				cInterfaceMgr.SetMonsterHP(GetInstanceID(), Data.szName, Temp, Gauge);
		}
		else
		{
			if(hpBar != null)
			{
				hpBar.SetGauge(Gauge, true);
			}
		}
	}
	
	public int[] GetMotionTable()
	{
		// Picks the motion-weight row for the current emotion, so the emotion steers
		// SetMotionSelect.
		return EmotionTable.generalMotionTable[(int)Emotion];
	}
	
	public void SetMotionSelect()
	{
		int[] aMotionTable = GetMotionTableCall();

		switch(Motion)
		{
		case E_Motion.COMBATREADINESS:
			// The weights are percentages added up in order. Example: Retreat 20 and Standby 30: a
			// roll of 0-19 retreats, 20-49 stands by and 50-99 attacks. Any other Motion is left
			// unchanged.
			int nRetreat = aMotionTable[(int)E_MotionWeight.Retreat];
			int nStandBy = aMotionTable[(int)E_MotionWeight.Standby] + nRetreat;

			int Test = Random.Range(0, 100);
			if (Test < nRetreat)
			{
				Motion = E_Motion.RETREAT;
			}
			else if (Test < nStandBy)
			{
				Motion = E_Motion.STANDBY;
			}
			else
			{
				Motion = E_Motion.ATTACK;
			}
			break;
			
		case E_Motion.STANDBY:
			
			int nStandByAfterRetreat = aMotionTable[(int)E_MotionWeight.StandbyAfter_Retreat];
			
			int TestText = Random.Range(0, 100);
			if (TestText < nStandByAfterRetreat)
			{
				Motion = E_Motion.STAND_LATER_RETREAT;
			}
			else
			{
				Motion = E_Motion.STAND_LATER_ATTACK;
			}
			break;
		}
	}
	
	public bool SelectAttack(bool ExcuteNow)
	{
		// Walks the weights, subtracting each one until the roll falls inside one. Example:
		// weights {30, 70} and a roll of 45: 45 is not below 30, so 15 remains, and 15 is below
		// 70, which selects index 1.
		int nRand = Random.Range(1, AttackProbabilityRage);

		for (int i = 0; i < Data.nProbability.Length; i++)
		{
			if (nRand < Data.nProbability[i])
			{
				nSelectSkillIndex = i;
				break;
			}

			nRand -= Data.nProbability[i];
		}

		return false;
	}

	public void GetAttackRange(out float fMaxRange, out float fMinRage)
	{
		// An index outside the trimmed tables gives a range of 0 to 0.
		if(nSelectSkillIndex >= Data.nProbability.Length || nSelectSkillIndex < 0)
		{
			fMaxRange = 0f;
			fMinRage = 0f;
			
			return;
		}

		// Skills with a positive launch distance keep their maximum range unscaled; other skills
		// and every minimum range scale with MyScale.
		if(stSkillData[nSelectSkillIndex].fLaunchDistance > 0.0f)
			fMaxRange = stSkillData[nSelectSkillIndex].fMaxRange;
		else
			fMaxRange = stSkillData[nSelectSkillIndex].fMaxRange * MyScale;

		fMinRage = stSkillData[nSelectSkillIndex].fMinRange * MyScale;
	}
	
	public int SetAttackMotion()
	{
		int nMotion = 0;

		if(nSelectSkillIndex >= Data.nProbability.Length || nSelectSkillIndex < 0)
		{
			return nMotion;
		}

		// Indexes 0 to 4 map to Attack1 to Attack5. A higher index leaves nMotion at 0, and 0 is
		// still passed to AMTSetPlay.
		switch(nSelectSkillIndex)
		{
		case 0: nMotion = HashIDs.Attack1; break;
		case 1: nMotion = HashIDs.Attack2; break;
		case 2: nMotion = HashIDs.Attack3; break;
		case 3: nMotion = HashIDs.Attack4; break;
		case 4: nMotion = HashIDs.Attack5; break;
		}
		AMTSetPlay(nMotion);

		return nMotion;
	}
	
	public void CreateSkill()
	{
		// The pooled effect is taken without its own init, so the skill data and speed are set
		// before EffectCommonInit runs. The skill is then registered so hit-stop and cancels reach
		// it.
		Skill_Movement script = EffectMgr.GetStorageEffectNonInit(Data.nProcureID[nSelectSkillIndex], MyTransform).GetComponent<Skill_Movement>();
		
		script.SetSkillData(this, stSkillData[nSelectSkillIndex]);

		script.SetAnimSpeed(fAttackSpeed);
		
		EffectMgr.EffectCommonInit(script.gameObject, MyTransform, 0);
		
		ActiveSkill.Add(script);
		
		// The skill calls this back when it ends and takes itself out of ActiveSkill.
		script.DeActiveCallBack = DeActiveSkill;
	}

	public void CreateSkill(int uid, stClientSkillData skillData)
	{		
		Skill_Movement script = EffectMgr.GetStorageEffectNonInit(uid, MyTransform).GetComponent<Skill_Movement>();
		
		script.SetSkillData(this, skillData);
		
		script.SetAnimSpeed(fAttackSpeed);
		
		EffectMgr.EffectCommonInit(script.gameObject, MyTransform, 0);
		
		ActiveSkill.Add(script);
		
		script.DeActiveCallBack = DeActiveSkill;		
	}
	
	public void DeActiveSkill(Skill_Movement EndSkill)
	{
		if(ActiveSkill != null)
			ActiveSkill.Remove(EndSkill);
	}
	
	// PVP런타임시 본체가 죽어 버려 삭제된 경우.
	public void RemoveAnimator(ref Animator _DelAnimator)
	{
		bool bUse = false;

		int i = 0;
		
		// Finds the animator, shifts the entries after it one place left and shrinks the array.
		// Example: [A, B, C] without B becomes [A, C]. An animator that is not in the array leaves
		// it unchanged.
		for(; i < animator.Length; i++)
		{
			if (animator[i] == _DelAnimator)
			{
				bUse = true;
				break;
			}
		}
		
		// 삭제할 수 없다.
		if (bUse == false)
		{
			return;
		}
		
		for(; i < animator.Length - 1; i++)
		{
			animator[i] = animator[i+1];
		}
		
		System.Array.Resize(ref animator, animator.Length - 1);
	}

	protected override void StatCheck()
	{
		int nDamage = 0;

		// Each damage-over-time type takes a fixed share of max HP, and at least 1. Example: 50
		// max HP at 1% truncates to 0 and becomes 1. Only type 3 also triggers the flinch in
		// CheckAfterHit.
		switch(cBuff.nDamageStat)
		{
		case 0:
			break;
			
		case 1:
			// 중독
			nDamage = (int)(nMaxHp * (float)(0.01f));
			
			if (nDamage < 1)
				nDamage = 1;
			
			HPChange(-nDamage, true);
			SetDamageFont(nDamage);
			break;
			
		// 화상
		case 2:
			nDamage = (int)(nMaxHp * (float)(0.02f));
			
			if (nDamage < 1)
				nDamage = 1;
			
			HPChange(-nDamage, true);
			SetDamageFont(nDamage);
			break;
			
		// 출혈
		case 3:
			float randRate = Random.Range(0.001f, 0.005f);
			nDamage = (int)(nMaxHp * (float)(randRate));


			if (nDamage < 1)
				nDamage = 1;
			
			HPChange(-nDamage, true);
			SetDamageFont(nDamage);
			CheckAfterHit();
			break;
			
		case 4:
			nDamage = (int)(nMaxHp * (float)(0.005));
			
			if (nDamage < 1)
				nDamage = 1;
			
			HPChange(-nDamage, true);
			SetDamageFont(nDamage);
			break;
		}
	}

	protected void CheckAfterHit()
	{
		// Only normal-rated monsters play the hit animation here.
		if (Data.byRating == (int)NET.NetMonster.Rating.NORMAL)
		{
			AMTSetPlay(HashIDs.Damage_1);
		}
	}

	protected override IEnumerator ExcuteKnockback(float Degree)
	{
		// The push waits until the hit-stop ends. Dividing by MyScale makes large monsters move
		// less: -10 at scale 2 becomes -5, which also stays above the -6 limit for the shock
		// effect.
		yield return new WaitForSeconds(SlowTimeOfHit);

		Degree /= MyScale;

		// 충격파 붙이기
		if (Degree < -6f)
		{
			float fCaspianScala = EffectScaleFunc(1);

			Effect_Movement Caspian 
				= EffectMgr.GetStorageEffect(31101, MyTransform).GetComponent<Effect_Movement>();

			Vector2 vcScale = new Vector2(fCaspianScala, fCaspianScala);

			// The shock effect's x scale is mirrored when the monster is flipped.
			if(MyTransform.localScale.x < 0)
				vcScale.x = -vcScale.x;

			Caspian.transform.localScale = vcScale;
		}

		while (true)
		{
			// The push decays at 25 per second until it passes 0, and each frame basicUpdate turns
			// it into movement. Example: -10 lasts about 0.4 seconds.
			Degree += Time.deltaTime * 25;
			if (Degree > 0)
				break;

			DirMoveException.x = Degree;
			yield return new WaitForEndOfFrame();
		}
		DirMoveException.x = 0;
	}

	// 공중 넉백 연출
	protected override IEnumerator ExcuteAirBon(float Degree)
	{
		// The control ban keeps the monster from acting until it lands. The routine first waits
		// for it to leave the ground and then for it to land before releasing the ban.
		cGravity.SetAirBone(Degree);
		SetControlBan(1);
		
		while (cGravity.bGrounded)
		{
			yield return new WaitForEndOfFrame();
		}
		while (cGravity.bGrounded == false)
		{
			yield return new WaitForEndOfFrame();
		}
		DownValueChange(0);
		
		float fGround = EffectScaleFunc(1);
		
		Effect_Movement Ground = EffectMgr.GetStorageEffect(31104, HitCollider.transform).GetComponent<Effect_Movement>();
		Vector3 vcScale = new Vector3(fGround, fGround, 1);
		Ground.transform.localScale = vcScale;
		
		SetControlBan(-1);
	}

	// AnimatorEvent
	public override void ExcuteDown()
	{
		// A knockdown only happens on the ground. It refills the down gauge and adds 100 emotion
		// points, and only one DownCheckRoutine runs at a time.
		if (cGravity.bGrounded == false)
			return;

		CancelNowActiveSkill();
		
		nDownGauge = Data.nDownGage;
		
		AMTSetPlay(HashIDs.KnockDown);
		EmotionPointChange(100);

		if(bExcuteDown == false)
		{
			bExcuteDown = true;
			
			StartCoroutine(DownCheckRoutine());
		}

	}

	IEnumerator DownCheckRoutine()
	{
		// Holds a control ban until the animator reaches Damage_1 or Idle. It waits two frames
		// first so CurrentAnim is no longer the pre-knockdown state.
		SetControlBan(1);

		if (sender)
		{
			NetworkScript.Instance.SendPveAction(nRadeIndex, bInvert ? 1 : 0, 7, 0);
		}

		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		while(true)
		{
			if (CurrentAnim.Equals(HashIDs.Damage_1))
				break;
			
			if (CurrentAnim.Equals(HashIDs.Idle))
			{
				if (cBuff.nControlStat.Equals((int)E_ControlStat.Down))
				{
					AMTSetPlay(HashIDs.Idle);
				}
				break;
			}
			yield return new WaitForEndOfFrame();
		}

		SetControlBan(-1);
		bExcuteDown = false;
	}

	IEnumerator ControlStatCheckRoutine()
	{
		// Remembers the status that was handled last, so Idle is replayed only when the status
		// changes to Down or Sleep. A running knockdown routine suppresses this.
		int PrecessStat = cBuff.nControlStat;

		// 다운상테일때는 따로 처리 하지 않음

		if (bExcuteDown == false)
		{
			if (cBuff.nControlStat.Equals((int)E_ControlStat.Down))
			{
				AMTSetPlay(HashIDs.Idle);
			}
			else if (cBuff.nControlStat.Equals((int)E_ControlStat.Sleep))
			{
				AMTSetPlay(HashIDs.Idle);
			}

		}
			
		yield return new WaitForEndOfFrame();
		
		
		while (true)
		{
			// The loop ends only when no control status remains. It then returns to Idle and
			// clears the flag so the next status can start a new routine.
			if (cBuff.nControlStat.Equals((int)E_ControlStat.None))
				break;
			
			if (PrecessStat != cBuff.nControlStat)
			{
				// 다운상태일때는 따로 처리하지 않는다.
				if (bExcuteDown == false)
				{
					if (cBuff.nControlStat.Equals((int)E_ControlStat.Down))
					{
						AMTSetPlay(HashIDs.Idle);
					}
					else if (cBuff.nControlStat.Equals((int)E_ControlStat.Sleep))
					{
						AMTSetPlay(HashIDs.Idle);
					}
					
					PrecessStat = cBuff.nControlStat;
				}
			}

			yield return new WaitForEndOfFrame();
		}
		
		AMTSetPlay(HashIDs.Idle);

		bExcuteCntrolStat = false;

	}
	
	protected override void ControlStatCheck(bool bReverse)
	{
		// bReverse means the status is ending, and only then are the shown effects deactivated.
		if (bReverse)
		{
			for(int i = 0; i < StatEffectList.Count; ++i)
			{
				if(StatEffectList[i].gameObject.activeSelf == true)
					StatEffectList[i].DeActive();
			}
		}
		StatEffectList.Clear();

		switch(cBuff.nControlStat)
		{
		case 0: //nullprcessing
			break;

		// Slow halves speed through cpSlow, and Freeze sets cpSlow to 0, which makes every speed 0
		// until it is reversed. Down, Sleep and Freeze each add a control ban when applied and
		// remove one when reversed.
		case (int)E_ControlStat.Slow:

			if (bReverse)
			{
				cpSlow = 1.0f;
				CalculateSpeed();
			}
			else
			{
				cpSlow = 0.5f;
				CalculateSpeed();
				
				float fScala = EffectScaleFunc();
				
				Effect_Movement SlowEffect 
					= EffectMgr.GetStorageEffect(31103, MyTransform).GetComponent<Effect_Movement>();
				
				Vector3 vcScale = new Vector3(fScala, fScala, 1);
				
				SlowEffect.transform.localScale = vcScale;
				
				StatEffectList.Add(SlowEffect);
			}
			break;
			
		case (int)E_ControlStat.Down:

			if (bReverse)
			{
				SetControlBan(-1);
			}
			else
			{
				if (bExcuteCntrolStat.Equals(false))
				{
					// falseControlStat이면 코루틴 처리
					bExcuteCntrolStat = true;
					StartCoroutine(ControlStatCheckRoutine());
				}
				
				float fScala = EffectScaleFunc();
				
				Effect_Movement DownEffect 
					= EffectMgr.GetStorageEffect(31102, MyTransform).GetComponent<Effect_Movement>();
				
				Vector2 vcColliderSize = HitCollider.size;
				
				// The down effect sits above the collider's top edge, with the gap scaled by the
				// effect size.
				DownEffect.OffSet = new Vector3(0, vcColliderSize.y * 0.5f + HitCollider.offset.y + (0.4f * fScala), 0);
				
				Vector3 vcScale = new Vector3(fScala, fScala, 1f);
				
				DownEffect.transform.localScale = vcScale;
				
				StatEffectList.Add(DownEffect);
				
				SetControlBan(1);
			}
			break;
			
		case (int)E_ControlStat.Sleep:

			if (bReverse)
			{
				SetControlBan(-1);	
			}
			else
			{
				if (bExcuteCntrolStat.Equals(false))
				{

					bExcuteCntrolStat = true;
					StartCoroutine(ControlStatCheckRoutine());
				}
				
				SetControlBan(1);
			}
			break;
			
		case (int)E_ControlStat.Freeze:

			if (bReverse)
			{
				cpSlow = 1.0f;
				CalculateSpeed();

				SetControlBan(-1);	
			}
			else
			{
				cpSlow = 0f;
				CalculateSpeed();

				SetControlBan(1);
			}
			break;
			
		case (int)E_ControlStat.Daze:

			// 몬스터는 Daze에 따른 동작 불가능
			break;
		}
		
	}

	
	public void ResetEmotion()
	{
		// Integer division rounds toward zero. Because the points stay in -299..299, only -2 to 2
		// occur. Example: 150 gives 1, which is slot 3; -50 gives 0, which is slot 2.
		int EmotionIndex = nEmotionPoint / 100;
		
		switch(EmotionIndex)
		{
		case -2: EmotionIndex = 0; break;
		case -1: EmotionIndex = 1; break;
		case  0: EmotionIndex = 2; break;
		case  1: EmotionIndex = 3; break;
		case  2: EmotionIndex = 4; break;

		default: EmotionIndex = 2; break;
		}

		if (Emotion.Equals(Data.EmotionLine[EmotionIndex]))
		{
			return;
		}

		// Entering or leaving ANGER_4 adds or removes buff 30090 and shows or hides the gauge
		// effect.
		if (Emotion.Equals(E_Emotion.ANGER_4))
		{
			DelBuff(30090);
			if (GaugeEffect != null)
				GaugeEffect.SetActive(false);
		}
		else if (Data.EmotionLine[EmotionIndex].Equals(E_Emotion.ANGER_4))
		{
			if (Data.byRating == (int)NET.NetMonster.Rating.NORMAL)
				EffectMgr.GetStorageEffect(30090, MyTransform);
			AddBuff(30090);
			if (GaugeEffect != null)
				GaugeEffect.SetActive(true);
		}

		// The old emotion's buff row is subtracted before the new one is added, so emotion bonuses
		// never stack.
		this.cBuff.fBufAttack -= EmotionTable.BufTable[(int)Emotion][0];
		this.cBuff.fBufAttackSpeed -= EmotionTable.BufTable[(int)Emotion][1];
		this.cBuff.fBufDefence -= EmotionTable.BufTable[(int)Emotion][2];
		this.cBuff.fBufMoveSpeed -= EmotionTable.BufTable[(int)Emotion][3];
		this.cBuff.fBufCritical -= EmotionTable.BufTable[(int)Emotion][4];
		this.cBuff.fBufCriticalResistance -= EmotionTable.BufTable[(int)Emotion][5];
		this.cBuff.fBufHP -= EmotionTable.BufTable[(int)Emotion][6];
		this.cBuff.fBufRecovery -= EmotionTable.BufTable[(int)Emotion][7];
		
		Emotion = Data.EmotionLine[EmotionIndex];
		
		this.cBuff.fBufAttack += EmotionTable.BufTable[(int)Emotion][0];
		this.cBuff.fBufAttackSpeed += EmotionTable.BufTable[(int)Emotion][1];
		this.cBuff.fBufDefence += EmotionTable.BufTable[(int)Emotion][2];
		this.cBuff.fBufMoveSpeed += EmotionTable.BufTable[(int)Emotion][3];
		this.cBuff.fBufCritical += EmotionTable.BufTable[(int)Emotion][4];
		this.cBuff.fBufCriticalResistance += EmotionTable.BufTable[(int)Emotion][5];
		this.cBuff.fBufHP += EmotionTable.BufTable[(int)Emotion][6];
		this.cBuff.fBufRecovery += EmotionTable.BufTable[(int)Emotion][7];

		// 플레이어일 때만 작동
		if (nRadeIndex.Equals(0))
		{
			// HP is rescaled to keep the same fraction. Example: 500 of 1000 with fBufHP 0.2
			// becomes 600 of 1200. nHp is computed before nMaxHp changes, because it needs the old
			// maximum.
			int nSetnMaxHp = (int)(Data.fMaxHP + (Data.fMaxHP * cBuff.fBufHP));
			nHp = (int)((float)nHp * ((float)nSetnMaxHp / (float)nMaxHp));
			nMaxHp = nSetnMaxHp;
		}
		
	}
	
	IEnumerator EmotionStandardization()
	{
		while(true)
		{
			// Every 4 seconds the score moves 10 points toward 0 and the emotion is checked again,
			// even when the change delay below is active.
			yield return new WaitForSeconds(4);
			
			if(nEmotionPoint > 0)
			{
				EmotionPointChange(-10, true);
			}
			else if(nEmotionPoint < 0)
			{
				EmotionPointChange(10, true);
			}

			ResetEmotion();
		}
	}
	
	public void EmotionPointChange(int nChangePoint, bool Standardization = false)
	{
		if (NotChangeEmotionPoint)
		{
			return;
		}

		// 몬스터가 죽은 경우 감정을 바꾸지 않음
		if(IsDeath() == true)
		{
			return;
		}

		if (Standardization)
		{
			nEmotionPoint += nChangePoint;
			
			// A drift step never crosses zero. Example: 5 minus 10 gives -5, which clamps to 0.
			if (nChangePoint > 0)
				nEmotionPoint = Mathf.Clamp(nEmotionPoint, -299, 0);
			else if (nChangePoint < 0)
				nEmotionPoint = Mathf.Clamp(nEmotionPoint, 0, 299);
		}
		else
		{
			nEmotionPoint += nChangePoint;
			nEmotionPoint = Mathf.Clamp(nEmotionPoint, -299, 299);
		}
		
		// 감정 포인트 바뀌는 속도 증가 방지
		if(EnableEmotionChange == true)
		{
			ResetEmotion();
			StartCoroutine(EmotionChangeDelay());
		}
	}
	
	private bool EnableEmotionChange = true;
	
	IEnumerator EmotionChangeDelay()
	{
		EnableEmotionChange = false;
		
		yield return new WaitForSeconds(4f);
		
		EnableEmotionChange = true;
	}
	
	public void CalculateEmotion_Attack(int nDamage)
	{
		// Dealing damage lowers the score. Example: a damage value of 3 gives -40 - 15 = -55.
		EmotionPointChange(-40 + nDamage * -5);
	}
	
	public void CalculateEmotion_ShotSuffer(int nDamage)
	{
		// Each hit adds its damage at once and restarts a 1.5 second timer. After a quiet gap,
		// ShotSufferTimer adds 10 per hit in the burst. Example: 4 hits add 40.
		this.CancelInvoke("ShotSufferTimer");

		ShotSufferCnt++;
		
		EmotionPointChange(nDamage);
		
		Invoke("ShotSufferTimer", 1.5f);
	}

	void ShotSufferTimer()
	{
		EmotionPointChange(10 * ShotSufferCnt);
		
		ShotSufferCnt = 0;
	}
	
	protected override void ColorChange(CP_ColorType colorType, float _fTime = 0f)
	{
		// Any new colour first stops a shock flash that is running.
		StopCoroutine("ElectricShockColorChange");
		
		Color spChangeColor = new Color(1f, 1f, 1f, 1f);

		switch(colorType)
		{
		case CP_ColorType.Normal:
			// Normal returns to the tint of the most recent strong debuff and clears the status
			// effects.
			spChangeColor = NowStatColorReturn();
			StatEffectCall(colorType);
			break;
		case CP_ColorType.Poison:
			spChangeColor = new Color(1f, 0.2f, 1f, 1f);
			StatEffectCall(colorType, _fTime);
			break;
			
		case CP_ColorType.Burn:
			spChangeColor = new Color(1f, 0.2f, 0.12f, 1f);
			StatEffectCall(colorType, _fTime);
			break;
			
		// Shock flashes instead of holding one colour, so the tint below is skipped.
		case CP_ColorType.Shock:
			StartCoroutine("ElectricShockColorChange");
			return;
			
		case CP_ColorType.Bleed:
			StatEffectCall(colorType, _fTime);
			break;
			
		case CP_ColorType.Freez:
			spChangeColor = new Color(0, 0.59f, 1f, 1f);
			StatEffectCall(colorType, _fTime);

			break;
		// Slow only tints and creates no effect objects.
		case CP_ColorType.Slow:
			spChangeColor = new Color(0.47f, 1f, 0.47f, 1f);
			break;
			
		default:
			break;
		}
		
		fncSetColor.Invoke(ref spChangeColor);
	}


	IEnumerator ElectricShockColorChange()
	{
		Color spChangeColor = new Color(0f, 0.39f, 1f, 1f);
		fncSetColor.Invoke(ref spChangeColor);

		// 감전 효과 생성
		StatEffectCall(CP_ColorType.Shock);

		yield return new WaitForSeconds(0.2f);

		spChangeColor = new Color(1f, 1f, 1f, 1f);
		fncSetColor.Invoke(ref spChangeColor);
		
		yield return new WaitForSeconds(0.2f);
		
		// Restarts itself by name every 0.4 seconds. The flash goes on until ColorChange stops all
		// coroutines of this name.
		StartCoroutine("ElectricShockColorChange");
	}

	/// <summary>
	/// 버프(debuff 등) 스프라이트 이팩트 색상 변경 (ElectricShockColorChange 참조)
	/// </summary>
	/// <param name="spColor">Sp color.</param>
	public void SetColor(ref Color spColor)
	{
		for(int i = 0; i < spRender.Length; i++)
		{
			spRender[i].color = spColor;
		}
	}

	/// <summary>
	/// 몬스터 상태 이펙트 생성
	/// </summary>
	/// <param name="colorType">Color type.</param>
	private void StatEffectCall(CP_ColorType colorType, float _fTime = 0f)
	{
		// Every call first removes the previous effects, so only one status shows at a time.
		for(int i = 0; i < StatEffectList.Count; ++i)
		{
			if(StatEffectList[i].gameObject.activeSelf == true)
				StatEffectList[i].DeActive();
		}
		StatEffectList.Clear();

		switch(colorType)
		{
			// 일반(아무 버프도 없음) 컬러시 해야하는 처리
		case CP_ColorType.Normal:
			break;
			// 중독
		case CP_ColorType.Poison:
			float fPoisonScala = EffectScaleFunc();

			Effect_Movement Poison 
				= EffectMgr.GetStorageEffect(30101, HitCollider.transform).GetComponent<Effect_Movement>();

			Vector2 vcColliderSize1 = HitCollider.size;

			Poison.OffSet = new Vector3(0, vcColliderSize1.y, 0);

			Vector3 vcPoisonScale = new Vector3(fPoisonScala, fPoisonScala, 1);
			Poison.transform.localScale = vcPoisonScale;

			Poison.SetDeActiveTime(_fTime);
			
			StatEffectList.Add(Poison);
			break;

			
			// 화상
		case CP_ColorType.Burn:
			float fBurnScala = EffectScaleFunc(0);
			
			// Creates 3 to 5 effects, since the int maximum of Random.Range is exclusive. Each one
			// is a random variant of three at a random spot across the collider's width. The shock
			// effects below last 0.2 seconds whatever _fTime is.
			int nBurnNum = Random.Range(3, 6);
			
			for(int i = 0; i < nBurnNum; i++)
			{
				int nRandBurn = Random.Range(0, 3);
				
				float fPlusX = Random.Range(-(HitCollider.size.x / 2.0f), HitCollider.size.x / 2.0f);
				
				float fPlusY = Random.Range(HitCollider.offset.y - (HitCollider.size.y / 2.0f), HitCollider.size.y);
				
				int nBurnUID = 30201;
				
				nBurnUID += nRandBurn;
				
				Effect_Movement Burn 
					= EffectMgr.GetStorageEffect(nBurnUID, HitCollider.transform).GetComponent<Effect_Movement>();
				
				Burn.OffSet = new Vector3(fPlusX, fPlusY, 0);
				
				Vector3 vcBurnScale = new Vector3(fBurnScala, fBurnScala, 1);
				
				Burn.transform.localScale = vcBurnScale;
				
				Burn.SetDeActiveTime(_fTime);
				
				StatEffectList.Add(Burn);
			}
			break;
			
		case CP_ColorType.Shock:
			float fShockScala = EffectScaleFunc(0);
			
			int nShockNum = Random.Range(3, 6);
			
			for(int i = 0; i < nShockNum; i++)
			{
				int nRandShock = Random.Range(0, 3);
				
				float fPlusX = Random.Range(-(HitCollider.size.x / 2.0f), HitCollider.size.x / 2.0f);
				
				float fPlusY = Random.Range(HitCollider.offset.y - (HitCollider.size.y / 2.0f), HitCollider.size.y);
				
				int nShockUID = 30301;
				
				nShockUID += nRandShock;
				
				Effect_Movement Shock 
					= EffectMgr.GetStorageEffect(nShockUID, HitCollider.transform).GetComponent<Effect_Movement>();
				
				Shock.OffSet = new Vector3(fPlusX, fPlusY, 0);
				
				Vector3 vcShockScale = new Vector3(fShockScala, fShockScala, 1);
				
				Shock.transform.localScale = vcShockScale;
				
				Shock.SetDeActiveTime(0.2f);
				
				StatEffectList.Add(Shock);
			}
			break;
			
			// 출혈
		case CP_ColorType.Bleed:
			float fBleedScala = EffectScaleFunc();
			
			Effect_Movement Bleed 
				= EffectMgr.GetStorageEffect(30401, HitCollider.transform).GetComponent<Effect_Movement>();
			
			Vector2 vcColliderSize2 = HitCollider.size;
			
			Bleed.OffSet = new Vector3(0, vcColliderSize2.y, 0);
			
			Vector3 vcBleedScale = new Vector3(fBleedScala, fBleedScala, 1);
			
			Bleed.transform.localScale = vcBleedScale;
			
			Bleed.SetDeActiveTime(_fTime);
			
			StatEffectList.Add(Bleed);
			break;

		case CP_ColorType.Freez:
			float fFrezeScala = EffectScaleFunc();

			Effect_Movement Freez = EffectMgr.GetStorageEffect(30501, this.MyTransform).GetComponent<Effect_Movement>();

			Vector3 vcFreezeScale = new Vector3(fFrezeScala, fFrezeScala, 1);
			Freez.transform.localScale = vcFreezeScale;
			Freez.SetDeActiveTime(_fTime);
			
			StatEffectList.Add(Freez);
			break;
		default:
			break;
		}
		

	}

	/// <summary>
	/// 몬스터 타입 이펙트 숨기기
	/// </summary>
	public void StatEffectHide()
	{
		for(int i = 0; i < StatEffectList.Count; ++i)
		{
			if(StatEffectList[i].gameObject.activeSelf == true)
				StatEffectList[i].DeActive();
		}
		StatEffectList.Clear();

	}
	/// <summary>
	/// [%SetActive] 호출시 몬스터나 버프 타입 이펙트가 비활성화 될때
	/// 버프가 아직 살아있다면 버프타입 이펙트 다시 활성화
	/// </summary>
	public void StatEffectSeek()
	{
		// 추가 되는 버프나 디버프 상걔 이펙트 체크
		for (int i = 0; i < ListBuff.Count; ++i)
		{
			// Each buff with time left shows its effect again. Each StatEffectCall removes the
			// previous set, so only the last such buff in the list stays visible.
			CP_ColorType colorType = ListBuff[i].ColorType;
			if (colorType != CP_ColorType.Normal)
			{
				float fTime = ListBuff[i].BeginTime + ListBuff[i].BuffTime;
				if (fTime > Time.time)
					StatEffectCall(colorType, fTime - Time.time);
			}
		}
	}
	
	protected Color NowStatColorReturn()
	{
		Color spColor = new Color(1f, 1f, 1f, 1f);

		// The latest buff with a status rating of 3 or more sets the tint. Types without their own
		// colour give white.
		Buff_Node bufDebuff = ListBuff.FindLast((Buff_Node Buff) => Buff.nStatRating >= 3);

		if (bufDebuff != null)
		{
			switch (bufDebuff.eBuffType1)
			{
			case E_Buff_Type.CP_POISON:
				spColor = new Color(1f, 0.2f, 1f, 1f);
				break;
				
			case E_Buff_Type.CP_BURN:
				spColor = new Color(1f, 0.2f, 0.12f, 1f);
				break;
				
			case E_Buff_Type.CP_SLOW:
				spColor = new Color(0.47f, 1f, 0.47f, 1f);
				break;
				
			case E_Buff_Type.CP_FREEZ:
				spColor = new Color(0, 0.59f, 1f, 1f);
				break;
			}
			return spColor;
		}
		
		return spColor;
	}

	IEnumerator SuperAmorColorChange()
	{
		// A 0.25 second orange flash marks a hit absorbed by super armor, then the status tint
		// returns.
		Color spChangeColor = new Color(1, 0.3f, 0, 1);
		fncSetColor.Invoke(ref spChangeColor);

		yield return new WaitForSeconds(0.25f);

		spChangeColor = NowStatColorReturn();
		fncSetColor.Invoke(ref spChangeColor);
	}

	#region Attacked

	/// <summary>
	/// 이펙트 스킬 사용
	/// </summary>
	/// <param name="HitSkill">Hit skill.</param>
	private void NoticeFromSkillAttack(Skill_Movement HitSkill)
	{
		// Hits on an invincible or dead monster are dropped before the skill computes damage.
		if (cBuff.nInvincibility > 0 || IsMotion(E_Motion.DEATH))
		{
			return;
		}
		
		stDamage Damage = new stDamage();

		HitSkill.CalculateDamage(this, ref Damage);
		
		CalculateDamage(Damage, nRadeIndex);
	}

	/// <summary>
	/// 이펙트 무적 확인
	/// </summary>
	/// <returns><c>true</c>, if invincibility was checked, <c>false</c> otherwise.</returns>
	/// return true is invincibility
	public virtual bool CheckInvincibility()
	{
		return true;
	}

	public void CalculateDamage(stDamage Damage, int nRadeIndex)
	{
		// 플레이어들을 위한 호출 검사용
		if (NoticeDamage != null)
			NoticeDamage(nRadeIndex, Damage);
		
		// Only buff types numbered 30001 and above are applied to the monster.
		if ((int)Damage.data.eBuffType1 >= 30001)
			AddBuff(Damage.data);
		
		HPChange(-(int)Damage.fDamage);
		EmotionPointChange(30);

		// PVB와 ... 보스를 제외한 - 몬스터
		if(Data.byRating <= (int)NET.NetMonster.Rating.BOSS)
		{
			if(nRadeIndex.Equals(0) == true)
				SetDamageFont((int)Damage.fDamage, false, Damage.Critical);
			else
				NoticeDamageFont.Call(nRadeIndex, (int)Damage.fDamage, Damage.Critical);

			Buble(false);
		}
		else
		{
			nSumDamageBoss += (int)Damage.fDamage;
			if (Damage.Critical)
				bSumDamageCritical = Damage.Critical;

			Buble(true);
		}
		
		// Solo play and the raid host change the down gauge and decide on death, so in a raid only
		// the host kills the monster.
		if(nRadeIndex.Equals(0) == true)
		{
			DownValueChange(-Damage.downValue);
		}
		else if(CharacterStorage.radeHost.Equals(true) == true)
		{
			DownValueChange(-Damage.downValue);
		}
		
		// Without super armor a hit flinches the monster and cancels its skills, unless a
		// knockdown is running.
		if (cBuff.nSuperArmor <= 0)
		{
			if (bExcuteDown == false)
			{
				if (Damage.Critical == false)
					AMTSetPlay(HashIDs.Damage_1);
				else
					AMTSetPlay(HashIDs.Damage_2);

				CancelNowActiveSkill();
			}

		}
		else
		{
			StopCoroutine("SuperAmorColorChange");
			StartCoroutine("SuperAmorColorChange");
		}

		if(nRadeIndex.Equals(0) == true)
		{
			if (nHp <= 0)
			{
				SetDeath();
			}
		}
		else if(CharacterStorage.radeHost.Equals(true) == true)
		{
			if (nHp <= 0)
			{
				SetDeath();
			}
		}
	}

	/// <summary>
	/// Network hits apply HP, buffs and emotion but show no damage font and never call SetDeath.
	/// The flinch is also skipped while a control status routine runs.
	/// </summary>
	public void PveCalculateDamage(stClientSkillData skillData, float fDamage)
	{
		if ( (int)skillData.eBuffType1 >= 30001 )
			AddBuff(skillData);
		
		HPChange(-(int)fDamage);
		EmotionPointChange(30);
		
		if(CharacterStorage.radeHost.Equals(true) == true)
		{
			DownValueChange(-skillData.byDownValue);
		}
		
		if (cBuff.nSuperArmor <= 0)
		{
			if (bExcuteDown == false && bExcuteCntrolStat == false)
			{
				AMTSetPlay(HashIDs.Damage_1);

				CancelNowActiveSkill();
			}

		}
		else
		{
			StopCoroutine("SuperAmorColorChange");
			StartCoroutine("SuperAmorColorChange");
		}
	}

	public void CancelNowActiveSkill(bool mustDeActive = false)
	{
		// mustDeActive chooses MustDeActive over CancleSkill for every active skill.
		if(mustDeActive == true)
		{
			for(int i = 0; i <  ActiveSkill.Count; i++)
			{
				ActiveSkill[i].MustDeActive();
			}
		}
		else
		{
			for(int i = 0; i <  ActiveSkill.Count; i++)
			{
				ActiveSkill[i].CancleSkill();
			}
		}
	}
	
	/// <summary>
	/// Sufferer has only effect.
	/// </summary>
	/// <param name="_SlowTimeOfHit">_slow time of hit.</param>
	public override void HitEvent(float _SlowTimeOfHit)
	{
		SlowTimeOfHit = _SlowTimeOfHit;
		
		// Hit-stop slows movement, animation and active skills to 10% until StopMotionCheck
		// restores them.
		efSlow = 0.1f;
		CalculateSpeed();
		
		for (int i = 0; i <  ActiveSkill.Count; i++)
		{
			ActiveSkill[i].SetAnimSpeed(fAnimationSpeed);
		}

		StartCoroutine(StopMotionCheck(null, SlowTimeOfHit));
	}

	IEnumerator StopMotionCheck(Skill_Movement Stop_Skill, float _SlowTimeOfHit)
	{
		// Overlapping hit-stops share this counter. Example: 0.2 seconds at t = 0 and 0.2 seconds
		// at t = 0.1 restore the speed at t = 0.3.
		StopMotionCnt++;
		
		yield return new WaitForSeconds(_SlowTimeOfHit);
		
		StopMotionCnt--;
		
		if( StopMotionCnt.Equals(0) )
		{
			efSlow = 1f;
			CalculateSpeed();
			
			for (int i = 0; i < ActiveSkill.Count; i++)
			{
				ActiveSkill[i].SetAnimSpeed(fAnimationSpeed);
			}
		}
	}

	#endregion

	public override void OnDestroy()
	{
		base.OnDestroy();

		// The lists are cleared before the references are dropped, so skills and effects are no
		// longer tracked.
		Dispose();

		NoticeDamage = null;
		NoticeDamageFont = null;
		DeathCall = null;
		GetMotionTableCall = null;
		SelectAttackCall = null;

		hpBar = null;
		GaugeEffect = null;

		cGravity = null;

		Target = null;
		TargetMovement = null;
		cInterfaceMgr = null;
		
		stSkillData = null;

		ActiveSkill = null;

		StatEffectList = null;
	}

	// 기본string.Empty나 null값이 들어가는 거 제외 하고 다른 List들 날려주기
	public override void Dispose()
	{
		base.Dispose();

		if (ActiveSkill != null)  
			ActiveSkill.Clear();

		if (StatEffectList != null)
			StatEffectList.Clear();		
	}

	public Collider2D GetCollider()
	{
		return cGravity.GroundCollider;
	}

	public void SetNotMove(bool _bNotMove)
	{
		bNotMove = _bNotMove;
	}

	public void SettingNotMove()
	{
		bNotMove = true;
	}

	public void CancelNotMove()
	{
		bNotMove = false;
	}

	public bool IsNotMove()
	{
		return bNotMove;
	}

	public override void SetBackMove(bool bBackMove)
	{
		this.bBackMove = bBackMove;
	}
	
	public override bool GetInvert()
	{
		return bInvert;
	}
	
	public E_Motion GetMotion()
	{
		return Motion;
	}

	public void SetMotion(E_Motion Motion)
	{
		// Once Motion is DEATH, only DEATH can be set again.
		if (this.Motion.Equals(E_Motion.DEATH))
		{
			if (Motion.Equals(E_Motion.DEATH) == false)
			{
				return;
			}
		}
		
		this.Motion = Motion;
	}
	
	public bool IsMotion(E_Motion _Motion)
	{
		return Motion.Equals(_Motion);
	}
	
	public bool IsDeath()
	{
		return Motion.Equals(E_Motion.DEATH);
	}

	public void SetControlBan(int Value)
	{
		// A counter, not a flag: every +1 needs a matching -1, and control stays banned while the
		// sum is positive.
		ControlBan += Value;
	}

	public bool IsControlBan()
	{
		return ControlBan > 0 ? true : false;
	}

	public void AMTSetPlay(int ID)
	{
		// Plays each animator that has a controller from the start of layer 0. Nothing plays once
		// the monster is dead.
		if (IsDeath())
			return;

		for (int i = 0; i < animator.Length; i++)
		{
			if(animator[i].runtimeAnimatorController)
				animator[i].Play(ID, 0, 0);
		}
	}

	public Transform GetTarget()
	{
		return Target;
	}

	public void SetTarget(CharacterMovement Movemont)
	{
		TargetMovement = Movemont;
		Target = Movemont.MyTransform;
	}
	
	public int GetTargetDir()
	{
		// Returns -1, 0 or 1 by the sign of the horizontal gap.
		float distance = Target.position.x - MyTransform.position.x;

		if (distance < 0) return -1;
		if (distance > 0) return 1;

		return 0;
	}

	public void MovetoTarget()
	{
		// While backing up, the monster walks away from the target.
		if (bBackMove)
		{
			DirMove.x = -GetTargetDir();
		}
		else
		{
			DirMove.x = GetTargetDir();
		}
	}
	
	public float GetTargetDistance()
	{
		// If either ground collider is unknown, the straight distance is returned. Otherwise -1
		// means the target is on another ground collider or dead and should not be chased.
		if (cGravity.GroundCollider == null || TargetMovement.GetCollider() == null)
		{
			return Vector2.Distance(Target.position, MyTransform.position);
		}
		else
		{
			// 같은 타일애 있으면 플레이어 거리 리턴 / 같은 타일에 있지 않으면 -1 반환(몬스터 - 플레이어 쫒지 않음)
			if (cGravity.GroundCollider.transform.Equals(TargetMovement.GetCollider().transform) == false || TargetMovement.bDeath)
			{
				return -1;
			}
			else
			{
				return Vector2.Distance(Target.position, MyTransform.position);
			}
		}
	}
	
	public bool PossibilityMoveToTarget()
	{
		return TargetMovement.IsGrounded();
	}

	public void LookTarget()
	{
		Flip( GetTargetDir() );
	}

	public override float GetResistance(E_Buff_Type eBuffType)
	{
		// The same resistance applies to every buff type.
		return resistance;
	}

	public delegate bool SelectAttackFunce(bool ExcuteNow);
	public delegate void SetColorFunce(ref Color spColor);
	public delegate int[] getMotionTable();
}
