using UnityEngine;

using FenneVo;

/// <summary>
/// Monster region.
/// 부위 파악
/// </summary>
public class MonsterRegion : Monster
{
    /// <summary>
    /// The mother.
    /// 몬스터 그 자체 / 플레이어의 경우 Player
    /// </summary>
    MonsterMovement Mother;

    /// <summary>
    /// The b come out.
    /// 부위가 나와있는 상태의 판단 (잘린 몸체와 같은 효과)
    /// </summary>
    bool bComeOut;

    /// <summary>
    /// The body.
    /// ?
    /// 값이 true 일 경우 다른 부위 때와 다르게 부위(부위 변수 : Core~~ 이런거) 변수의 Hp check를 하지않음 / Death는 몬스터 자체가 죽는다냥
    /// 솔직히 어디에 쓰는지는 잘 모름 나도 참조로 스쳐 지나가야했으니 이 설명이니 일단 넘어감 
    /// </summary>
    public bool body;

    /// <summary>
    /// The apply down value.
    /// ?
    /// </summary>
    public bool applyDownValue;
    /// <summary>
    /// The self damage font.
    /// True 시 해당 damage 수치와 상관없이 
    /// </summary>
    public bool selfDamageFont;

    /// <summary>
    /// The cover.
    /// 이 부페가 잘리기 전에 보이게 될 다른 부위 조각 / 없을 경우 null
    /// </summary>
    public MonsterRegion Cover;

    /// <summary>
    /// Auto : 부위가 보이게 되는 경우.
    /// Null : 부위가 숨겨지는 경우 - (잘린 몸체와 같은 효과)
    /// </summary>
    public System.Action TakenOff;

    /// <summary>
    /// The b death.
    /// 이 부위가 죽어버린 경우(Hp 0) null
    /// </summary>
    bool bDeath;

    public bool IsDeath
    {
        get
        {
            return bDeath;
        }
    }

    /// <summary>
    /// The on death.
    /// 이 부위가 몸통을 제외하고 피가 전부 닳은 경우
    /// </summary>
    public System.Action<int> onDeath;

    /// <summary>
    /// Awake this instance.
    /// Transform 정보 갱신 해줌
    /// EffectManager으로 재지정 해줌
    /// </summary>
    private void Awake()
    {
        // Cached here because Init and SetDeath use MyTransform and EffectMgr, and both may run
        // before Start.
        MyTransform = transform;

        EffectMgr = EffectManager.Instance;
    }

    /// <summary>
    /// Init this instance.
    /// 초기 상태 지정
    /// </summary>
    public void Init()
    {
        // 보스 HP 설정
        // 로드있으면
        if (GlobalController.LoadStage > 0)
        {
            // With a loaded stage, HP is scaled by a small multiplier. A base of 1000 stays 1000
            // on NORMAL, becomes 2500 on HARD and 6200 on HELL.
            switch (GlobalController.LevelOfDifficulty)
            {
                case E_LevelOfDifficulty.NORMAL:
                    break;
                case E_LevelOfDifficulty.HARD:
                    Data.fMaxHP = Data.fMaxHP * 2.5f;
                    break;
                case E_LevelOfDifficulty.HELL:
                    Data.fMaxHP = Data.fMaxHP * 6.2f;
                    break;
            }
        }
		// 로드없으면
		else
		{
			// Without a load, the multipliers are ten times larger, so 1000 becomes 10000, 25000
			// or 62000. Data.fMaxHP is overwritten in place, so calling Init twice compounds the
			// scaling.
			switch (GlobalController.LevelOfDifficulty)
			{
			    case E_LevelOfDifficulty.NORMAL:
				    Data.fMaxHP = Data.fMaxHP * 10;
				    break;
			    case E_LevelOfDifficulty.HARD:
				    Data.fMaxHP = Data.fMaxHP * 25;
				    break;
			    case E_LevelOfDifficulty.HELL:
				    Data.fMaxHP = Data.fMaxHP * 62;
				    break;
			}
		}
        
        // 갱신
        nMaxHp = (int)Data.fMaxHP;
        // The int cast drops the fraction, so 1000.7 becomes 1000.
        nHp = (int)Data.fMaxHP;

        // 위쪽 파츠가 없는 경우 -> 존재는 하나 표시는 하지않는다?
        if (Cover == null)
        {
            bComeOut = true;
        }
        else
        {
            // Until the cover fires TakenOff from its SetDeath, this part stays hidden and ignores
            // every hit.
            Cover.TakenOff += ComeOut;
            bComeOut = false;
        }
    }

    /// <summary>
    /// Links the mother.
    /// 부모 값 취득
    /// </summary>
    /// <param name="Mother">Mother.</param>
    public void LinkMother(MonsterMovement Mother)
    {
        this.Mother = Mother;
        // The part shares its mother's buff object instead of keeping its own.
        cBuff = Mother.cBuff;
    }

    /// <summary>
    /// Gets the invert.
    /// 내가 가리키고 있는지 판단? 90.60 등 X축 glodal X방향 판단
    /// </summary>
    /// <returns><c>true</c>, if invert was gotten, <c>false</c> otherwise.</returns>
    public override bool GetInvert()
    {
        return Mother.GetInvert();
    }

    /// <summary>
    /// Comes the out.
    /// 부위 자체가 나오도록 ?
    /// </summary>
    public void ComeOut()
    {
        bComeOut = true;
    }

    /// <summary>
    /// By the death.
    /// 내가 죽었어 부위에서 헬스가 0이 됐어
    /// </summary>
    public void SetDeath()
    {
        // onDeath runs before bDeath is set, so handlers still see this part as alive.
        onDeath.Call(nRadeIndex);

        // 애니메이션 진행
        Animator RegionAnim = GetComponent<Animator>();
        if (RegionAnim != null)
        {
            RegionAnim.Play(HashIDs.Destroy, 0, 0f);
            Mother.RemoveAnimator(ref RegionAnim);
            // Speed is set back to 1 after the animator is handed to the mother, so the destroy
            // clip plays at normal speed.
            RegionAnim.speed = 1f;

        }

        // 내 상태를 고치나봄
        bComeOut = false;
        bDeath = true;

        // 확률 제거에는 취득한 index 값을 초기화 시킴 = 0
        for (int i = 0; i < Data.nProcureID.Length; ++i)
        {
            // nProcureID is read up to the first zero, and entries after it are ignored.
            if (Data.nProcureID[i] == 0)
            {
                break;
            }
            Mother.SetZeroProbability(Data.nProcureID[i]);
        }

        // 레이어를 뿌리나봄 / 오토가 null 인 경우가 어노님에서 켜지는것(잘려짐)
        TakenOff.Call();

        // TimeScale Effect 연출
        GlobalController.Instance.SetTimeScale(0.2f, 1f);

        // 카메라 연출 - 팔 죽을시 카메라가 연출됨
        ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomInOut, AnimatorUpdateMode.Normal, 1.8f, 2f, 0.2f, 15, new ChangeTargetInfo(MyTransform, E_TargetType.BossRegion)));

        // hard effect
        EffectMgr.GetStorageEffect(60006, MyTransform);
        EffectMgr.GetStorageEffect(160006, MyTransform);
    }

    /// <summary>
    /// Gets the mother.
    /// 부모 취득
    /// </summary>
    public MonsterMovement GetMother()
    {
        return Mother;
    }

    /// <summary>
    /// Raises the trigger enter2d event.
    /// 여기서 플레이어 상태 Hit 의 연출을 하는거겠지?
    /// </summary>
    /// <param name="Col">Col.</param>
    private void OnTriggerEnter2D(Collider2D Col)
    {
        // 나온 상태(AKA 눈부신 상태) 가 아닌경우 ( AKA : 몬스터 내부에 숨겨진 상태)
        if (!bComeOut)
        {
            // A hidden part ignores player attacks and skill effects alike.
            return;
        }

        switch (Col.gameObject.layer)
        {
            case (int)E_Layer_Index.Playerattack:
                // 플레이어 무적 확인 // 플레이어의 동작을 판단
                if (Mother.CheckInvincibility() || Mother.IsMotion(E_Motion.DEATH))
                {
                    return;
                }

                // HacCheck = 본인을 타격했는지 판정
                TriggerInfo Checktrigger = new TriggerInfo(MyTransform, true);
                Col.SendMessage("TriggerEnter2D", Checktrigger, SendMessageOptions.DontRequireReceiver);

                // Once isHitCheck is set, the same hit is not applied to this part again.
                if (Checktrigger.isHitCheck)
                    return;

                // Monster 중 Boss와 플레이어는 충돌판단을 다르게 함 // Monster Index 값으로 체크
                Skill_Movement PlayerSkill = Col.transform.root.GetComponent<Skill_Movement>();
                stDamage Damage = new stDamage();
                Damage.selfDamageFont = selfDamageFont;

                // 데미지 확인
                PlayerSkill.CalculateDamage(this, ref Damage);

                // 현재 부위에 체력 변화체크
                HPChange(-(int)Damage.fDamage, true);

                // The part has already taken its HP loss, so clearing downValue here only affects
                // what the mother receives.
                if (applyDownValue == false)
                {
                    Damage.downValue = 0;
                }
                // 별개로 보스의 부위가 피해를 받는 경우 등 
                // 몸통으로도 데미지가 전달됨 - 숨어있는 head & body 처리일듯
                Mother.CalculateDamage(Damage, nRadeIndex);

                // 히트 이펙트 생성
                SetHitEffect(Damage.data.nUID, Col.transform.position, Damage.Critical);

                // 몸체가 아닌 경우
                if (body == false)
                {
                    // 부위가 눈에뛰는 기본상태일때
                    if (nRadeIndex.Equals(0))
                    {
                        // 체력이 0 이하다
                        if (nHp <= 0)
                        {
                            // 부위 본격 파괴
                            SetDeath();
                        }
                    }
                    // 숨어 있는 팔과 같은 경우
                    else
                    {
                        // 라드 호스트가 true 인 경우(일반전투일듯...) && 현재 체력이 0 이하
                        if (CharacterStorage.radeHost == true && nHp <= 0)
                        {
                            // 부위 본격 파괴
                            SetDeath();
                        }
                    }
                }
                // A part at rade index 0 breaks on any client. Other parts break only when
                // radeHost is set.
                break;

            case (int)E_Layer_Index.AllyPlayerAttack:

                Skill_Movement SkillData = Col.transform.root.GetComponent<Skill_Movement>();
                stDamage SkillDamage = new stDamage();

                SkillData.CalculateDamage(this, ref SkillDamage);
                SetHitEffect(SkillDamage.data.nUID, Col.transform.position, SkillDamage.Critical);

                // Skill-effect hits never change this part's HP. The mother is damaged only when
                // the skill's subject is a bot.
                if (SkillData.IsSubjectBot() == true)
                    Mother.CalculateDamage(SkillDamage, nRadeIndex);

                break;
        }
    }
}
