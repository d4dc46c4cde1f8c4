/*
 * Thief behaviour built on CharacterMovement: an avoid whose cooldown can stack, a short counter
 * window opened by each avoid, a final attack run while game time is stopped, and the thief's own
 * hit handling. AvoidBegin adds cooldown to tempAvoidDelay and starts ThiefAvoidCheck, which
 * counts it down and drives the avoid button and the progress bar. CameraCullingOut undoes the
 * time stop and interface hiding done by ExcuteFinalAttack.
 */
using UnityEngine;
using System.Collections;
using FenneVo;
using HashTable=System.Collections.Generic.Dictionary<string, object>;

public class Thief : CharacterMovement {
	/// <summary>
	/// Remaining avoid cooldown in seconds; a second avoid during cooldown pushes it above
	/// AvoidDelay, but always below twice AvoidDelay.
	/// </summary>
	private float tempAvoidDelay;
	private GameObject Blade;

	private float CounterTime = 0.25f; // 카운터 되는 시간

	private int ID_Cutin = 273;

	/// <summary>
	/// Number of AvoidDelay spans the progress bar covers.
	/// </summary>
	private int avoidLoad = 2;

	protected override void OriginalInit()
	{
		EffectMgr.StockEffect(AvoidID);
		EffectMgr.StockEffect(ID_Cutin);

		EffectMgr.StockEffect(50010);
		EffectMgr.StockEffect(50011);

		haveSkill[9].SetMultiFloat(1.0f);

		haveSkill[11].RegisterTriggerCallBack(TriggerCallBack_Skill_3);
	}
	public override void LoadShareEffect() {
		base.LoadShareEffect();

		EffectMgr.StockEffect(AvoidID + 1);
		EffectMgr.StockEffect(100000 + AvoidID + 1);
	}
	public void TriggerCallBack_Skill_3()
	{
		CameraEffect(E_CCE.Vibration);
	}
	public override void AvoidBegin()
	{
		base.AvoidBegin();
		beginAvoid = true;
		StartCoroutine(CheckAvoidTime());

		// Example with AvoidDelay 1: from 0 the delay becomes exactly 1, so a countdown starts.
		// With 0.4 left, it becomes 1.4 and the countdown already running keeps going, but avoid
		// is disabled until the delay falls back to 1.
		if(tempAvoidDelay < AvoidDelay) // 쿨타임중에 공격시
		{
			tempAvoidDelay += AvoidDelay; // 딜레이 초기화
			
			if(tempAvoidDelay == AvoidDelay) // 쿨이 돌고 있지 않았다면.
			{
				StartCoroutine(ThiefAvoidCheck());
			}
		}

		EffectMgr.GetStorageEffect(AvoidID, MyTransform);
	}

	protected override void AvoidEnd(){
		beginAvoid = false;
	}

	/// <summary>
	/// Avoid is usable while the remaining delay is at most one AvoidDelay; the button is only
	/// updated when bEnableAvoid flips.
	/// </summary>
	IEnumerator ThiefAvoidCheck()
	{
		while(true)
		{
			if(tempAvoidDelay <= AvoidDelay)
			{
				if(!bEnableAvoid)
				{
					bEnableAvoid = true;

					//회피 버튼
					if(bMyCharacter)
						cInterfaceMgr.AvoidBtn.SetCoolTime(false);	
				}
			}
			
			else
			{
				if(bEnableAvoid)
				{
					bEnableAvoid = false;
				
					//회피 버튼
					if(bMyCharacter)
						cInterfaceMgr.AvoidBtn.SetCoolTime(true);
				}
			}
			
			if(bMyCharacter)
				cInterfaceMgr.SetAvoidProgeress(tempAvoidDelay / (AvoidDelay * avoidLoad));
			
			if(tempAvoidDelay <= 0)
			{
				tempAvoidDelay = 0;
				//딜레이 끝
				if(bMyCharacter)
					cInterfaceMgr.SetAvoidProgeress(0);
				
				yield break;
			}
			
			yield return null;
			// The decrement comes after the frame yield, so the first pass reports the full delay.
			// Because deltaTime is scaled, the cooldown pauses while the time scale is zero.
			tempAvoidDelay -= Time.deltaTime;
		}
	}
	IEnumerator CheckAvoidTime() // 피격 체크가 유효한 시간
	{
		CancelAttack();
		
		//체크 유효
		eCounterState = CounterState.ENABLE;
		
		yield return new WaitForSeconds(CounterTime);
		
		// ENABLE is cleared only if no counter has changed the state during the window.
		if(eCounterState.Equals(CounterState.ENABLE))
			//체크 만료
			eCounterState = CounterState.DISABLE;

		yield return new WaitForSeconds(
			AvoidDelay - CounterTime); // 회피의 잔여시간 만큼 기다림. 도적의 회피는 잔상을 남기므로.
		
	}
	
	protected override void CounterCalculate()
	{
		AMTSetValue(HashIDs.bAvoidBtn,false);
		
		//카운터 발동
		eCounterState = CounterState.COUNTERATTACK;
		
		//카운터 쉐도우 이펙트 나오는 동안 잠시 멈춤.

		GlobalController.Instance.SetTimeScale(1f, 0f);
		
		Vector2 approachMonsterGap = new Vector2();
		FindApproachMonster(ref approachMonsterGap);
		
		// A non-zero gap means a monster was found, so the thief turns toward it before
		// countering.
		if(approachMonsterGap != Vector2.zero)
		{
			LookAtPos(approachMonsterGap.x);
		}
		
		StartCoroutine(StayCounterAttack());
	}
	/// <summary>
	/// Controls are locked for just one frame while the counter animation starts. Skill index 7 is
	/// then set and sent to the server in Pvp and Rade modes.
	/// </summary>
	IEnumerator StayCounterAttack()
	{
		SetControlBan(1);
		PlayCounterAttack();
		
		yield return null;
		
		SetControlBan(-1);
		SetSkillIndex(7);
		
		if(eGameMode == GameMode.Pvp)
			NetworkScript.Instance.SendAction((bInvert)?1:0, 7, 0);
		else if(eGameMode == GameMode.Rade)
			NetworkScript.Instance.SendPveAction(nIndex, (bInvert)?1:0, 7, 0);
		
		eCounterState = CounterState.DISABLE;
	}
	void PlayCounterAttack()
	{
		AMTSetPlay(HashIDs.CounterAttack);
	}
	public override void ExcuteFinalAttack()
	{
		if(bDeath)
			return;
		
		cInterfaceMgr.SetActive(false);
		
		CP_DeleteAll();
		ColorChange(CP_ColorType.Normal, 0);
		SetAlphaBody(1);
		
		SetSkillIndex(12);
		SkillIndexChangeBan = true;
		
		//캐릭터 잔상
		EffectMgr.GetStorageEffect(ID_FinalAttackStart, MyTransform);
		
		//캐릭터 키입력 잠금
		SetControlBan(1);
		
		// Started by name, so it can also be stopped by name.
		StartCoroutine("ExcuteFinalAttackRoutine");
		
		GlobalController.Instance.TimeStop();
	}
	IEnumerator ExcuteFinalAttackRoutine()
	{
		//캐릭터 잔상 이펙트 진행 중 일 때 컷씬 준비 하고 있는다.
		//객체 숨기고
		EffectMgr.GetStorageEffect(ID_Cutin, MyTransform).SendMessage("SetPosition", new Vector2(0, -100), SendMessageOptions.DontRequireReceiver);

		// Game time is stopped, so the pacing here uses unscaled time: the bundle load and the
		// cut-in together take at least 0.8 s.
		float loadTime = Time.unscaledTime;
		
		BundleMgrInfo Info = AssetManager.CreateBundle(EffectManager.GetEffectPath(271));
		Info.Use();
		AssetBundleRequest request = Info.assetBundle.LoadAssetAsync(
			"Eff_cha3_skill4",
			typeof(GameObject));
		yield return request;
		
		while(Time.unscaledTime - loadTime < 0.8f)//0.8
			yield return new WaitForEndOfFrame();

		// If the character dies during the wait, the routine ends before the attack is installed.
		if(bDeath)
			yield break;
		
		yield return StartCoroutine(FinalAttackInstall(request.asset));

		Info.UnUse();
		
		//캐릭터 키입력 풀어주고
		SetControlBan(-1);
		
		///////////////////////////////
		fSkillSpeed = 1.0f;
		efSlow = 1.0f;
		CalculateSpeed();
		AMTSetPlay(HashIDs.Skill[3]);
		
		//안전한 지연
		
		yield return new WaitForEndOfFrame();
		
		// Skill index changes are allowed again only one frame after the skill animation is
		// played.
		SkillIndexChangeBan = false;
		
		//캐릭터 카메라 뒤로 빼고
		//카메라에 포커스도 맞추고
		
		AngerChange(-1000, true, false);
		if(FuncFullGauge != null) FuncFullGauge("FullGauge", false);
		
		ScrollCamera.Instance.Culling(true);
		
		ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomIn,
		                                                AnimatorUpdateMode.UnscaledTime, 1.8f, 4.5f, 0, 30, new ChangeTargetInfo(MyTransform, E_TargetType.OtherPlayerFA)));
		
		//발동 도중 취소됐을 경우를 대비한 초기화.
		CancelAttack();
		
		////////////////////////
		//검 발사하고
		AMTSetUpdateMode(AnimatorUpdateMode.UnscaledTime);
		
		Info = AssetManager.CreateBundle("PrefabSkill/Character/Eff_cha3_skill4_blade");
		Info.Use();
		request = Info.assetBundle.LoadAssetAsync(
			"Eff_cha3_skill4_blade",
			typeof(GameObject));
		yield return request;
		
		Blade = GameObject.Instantiate(request.asset) as GameObject;

		Blade.SetActive(false);
		
		//파일 언로드할 수 있게 저장해두고
		Info.UnUse();
	}
	/// <summary>
	/// Needs Blade from ExcuteFinalAttackRoutine; places it at the character and restores the
	/// camera zoom.
	/// </summary>
	void CameraZoomRestore()
	{
		EffectMgr.EffectCommonInit(Blade, MyTransform, 0);
		Blade.SendMessage("SetPosition", new Vector2(0, -100f), SendMessageOptions.DontRequireReceiver);
		//캐릭터 및 스크린 전부 원위치
		ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomRestore,
		                                                AnimatorUpdateMode.UnscaledTime, 0, 4.5f, 0, 30, null));

	}
	/// <summary>
	/// Restores culling, then one frame later restarts game time, returns the animator to normal
	/// updates and shows the interface again.
	/// </summary>
	IEnumerator CameraCullingOut()
	{
		ScrollCamera.Instance.Culling(false);
		
		///////////////
		//컷신 끝나면

		//조금 대기하고 타임 다시 타이머에 들어가고
		yield return new WaitForEndOfFrame();
		
		GlobalController.Instance.TimeStart();
		AMTSetUpdateMode(AnimatorUpdateMode.Normal);
		
		//동작 활성화
		fSkillSpeed = 1.0f;
		CalculateSpeed();

		cInterfaceMgr.SetActive(true);
	}


	void OnTriggerEnter2D (Collider2D Col)
	{
		E_Layer_Index Layer_Num = (E_Layer_Index)Col.gameObject.layer;
		
		if(TriggerIgnore(Layer_Num))
			return;

		switch(Layer_Num)
		{
		case E_Layer_Index.Playerattack:
		case E_Layer_Index.OtherPlayerAttack:
		case E_Layer_Index.MonsterAttack:
			HitCall.Call();
			
			if(CheckInvincibility())
				return;
			
			// The hitting skill is handled first through a TriggerEnter2D message; if it sets
			// isHitCheck, handling stops here.
			TriggerInfo e = new TriggerInfo(MyTransform, true);
			Col.SendMessage("TriggerEnter2D", e, SendMessageOptions.DontRequireReceiver);
			if(e.isHitCheck)
				return;

			Skill_Movement hitSkill = Col.transform.root.GetComponent<Skill_Movement> ();

			// A hit during an avoid never deals damage. Inside the counter window it starts a
			// counter with slowed time and a zoom. A target-following skill is deactivated whether
			// or not the counter fires.
			if(beginAvoid ||
				CurrentAnim == HashIDs.Avoid_1)
			{
				if(eCounterState.Equals(CounterState.ENABLE))
				{
					StartCoroutine(ExcuteCounter(CounterTime));
				
					//카운터 도중 그림자 이펙트 나오는 동안 타임 스탑
					GlobalController.Instance.SetTimeScale(0.4f, 1f);
					
					ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomInOut,
					                                                AnimatorUpdateMode.Normal, 1.8f, 3, 0, 0, null));
					
					SetAvoidEffect(true);
				}
				
				if (hitSkill.ePenetratAfter == Skill_Root.E_PenetrateFinish.MOVE_AFTER_TARGETFOLLOW)
				{
					hitSkill.MustDeActive();
				}
				return;
			}
			
			stDamage dc = new stDamage();

			if(Layer_Num == E_Layer_Index.MonsterAttack)
			{
				hitSkill.CalculateDamage(this, ref dc);
			}
			else if(Layer_Num == E_Layer_Index.OtherPlayerAttack || 
					Layer_Num == E_Layer_Index.Playerattack)
			{
				hitSkill.PvPCalculateDamage(this, ref dc);
			}
			
			SetHitEffect(dc.data.nUID, Col.transform.position, dc.Critical);
			
			CalculateDamage(ref dc,false);
			
			MustFlip(dc.fDir);
			
			break;
		case E_Layer_Index.FallingRock:
			Falling();
			break;
		}
	}
	
	public override bool CheckInvincibility()
	{
		return base.CheckInvincibility();
	}
	
	public override void CheckAfterHit()
	{
		if(CheckInvincibility() || bDeath)
		{
			return;
		}
		
		// 도적의 회피는 범위판정 체크를 하지 않는다
		// 도적이 회피 후 카운터가 나가는 동안 피격연출 발생 시 씹힘
		
		if(AMTGetBool(HashIDs.bAvoidBtn))
		{
			return;
		}
		
		if(!IsPossibleHitMotion())
		{
			return;
		}

		AMTSetPlay(HashIDs.Damage_1);
		CancelAttack();
	}
}
