/*
 * Runs a spawned skill object that moves, follows its caster, switches its child movers on and off
 * and works out hit damage. SetSkillData turns the skill record into an elemental attribute, a
 * penetration count, a squared range, a scale and launch speed and distance, and gives these to
 * this object, to its children or to both. Init then places the object on the subject and may
 * start follow or buff-timer coroutines. Children report back when they deactivate, and teardown
 * (MustDeActive, then DeActiveCallBack) waits until the parent is marked inactive as well. The
 * CalculateDamage methods read stSkillData and SubjectMovement, which SetSkillData sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenneVo;
using Random = UnityEngine.Random;

public class Skill_Movement : Skill_Root
{
    #region 변수

    /// <summary>
    /// When set, Init starts the CalculateFollow coroutine, which keeps this object on the subject
    /// until CancelFollowSubject stops it.
    /// </summary>
    [Tooltip("주체를 따라다님")]
    public bool bFollowSubject;

    [Tooltip("부드럽게 따라다님")]
    public bool bSmoothFollow;

    /// <summary>
    /// While true, CancleSkill returns at once. CancleBan sets it and Init clears it for each new
    /// use.
    /// </summary>
    protected bool notCancle;

    /// <summary>
    /// SetSkillData reads this to decide who gets the launch speed and distance: this object, every
    /// child, or both with the same values.
    /// </summary>
    public E_Who_Will_Move eWhoWillMove;
    public enum E_Who_Will_Move
    {
        ONESELF,    //부모 움직임
        CHILD,      //자식들 움직임
        TOGETHER    //따로
    }

    /// <summary>
    /// Awake wires each child's deactivate and target-notice callbacks back to this object. The
    /// array length is the number of child reports CheckDeActive waits for.
    /// </summary>
    public Skill_Child_Movement[] Child;
    /// <summary>
    /// These take the skill's scale-change vector, unless both of its components are zero.
    /// </summary>
    public Transform[] ScaleChangeObj;

    [SerializeField]
    private stClientSkillData stSkillData;
    public stClientSkillData StSkillData
    {
        get { return stSkillData; }
        set { stSkillData = value; }
    }

    /// <summary>
    /// SetSkillData derives this from the two buff types. It never resets it when neither matches,
    /// so the earlier value stays in that case.
    /// </summary>
    private E_Attribute applyAttribute = E_Attribute.NON;

    /// <summary>
    /// bActiveParent is cleared by DeActive. nDeAtciveChildCount counts child deactivation reports.
    /// bActiveChild records whether any child was ever shown.
    /// </summary>
    private bool bActiveParent;
    private int nDeAtciveChildCount;
    private bool bActiveChild;
    /// <summary>
    /// A value of -1 means there is no card: damage then uses the caster's power and the skill
    /// attribute instead of a card's attack and attribute.
    /// </summary>
    private int nCardIndex = -1;
    /// <summary>
    /// Init multiplies this by the subject's scale.
    /// </summary>
    private Vector2 OriginalScale;

    public float MaxRange { get { return stSkillData.fMaxRange; } }
    public float MinRange { get { return stSkillData.fMinRange; } }

    public Action<Transform, int> EndCardSkill;
    public Transform SummonReturnPos;

    /// <summary>
    /// The damage methods cast this to CharacterMovement or MonsterMovement, depending on which
    /// side is attacking.
    /// </summary>
    private SoaObject SubjectMovement;
    /// <summary>
    /// Holds the squared maximum range, which lets distances be compared without a square root. It
    /// is 4 (range 2) until SetSkillData sets it; an fMaxRange of 3 gives 9.
    /// </summary>
    private float sqrRange = 4.0F;

    #endregion
    #region 초기화

    protected override void Awake()
    {
        base.Awake();

        MyTransform = transform;
        MyGameObject = gameObject;
        // Read here, before any Init rescales the transform, so every Init builds on the prefab's
        // own scale and scales never compound.
        OriginalScale = MyTransform.localScale;
        MyAnimator = GetComponent<Animator>();

        EffectMgr = EffectManager.Instance;

        for (int i = 0; i < Child.Length; i++)
        {
            Child[i].DeActiveCall = OnChildDeActive;
            Child[i].NoticeTargetAttackCall = NoticeTargetAttackCall;
            Child[i].SetEffectMgr(ref EffectMgr);
        }

        for (int i = 0; i < customEffect.Length; i++)
            EffectMgr.StockEffect(customEffect[i] + 100000);

        AssetManager.RestorShader_Sprite(gameObject);
    }

    public void SetSkillData(SoaObject SubjectMovement, stClientSkillData Data, int _nCardIndex = -1)
    {
        this.SubjectMovement = SubjectMovement;
        stSkillData = Data;

        // The first match wins, checked in the order burn, freeze, slow, shock, poison across both
        // buff slots. For example, eBuffType1 = CP_SLOW with eBuffType2 = CP_BURN gives BURN.
        if (stSkillData.eBuffType1 == E_Buff_Type.CP_BURN || stSkillData.eBuffType2 == E_Buff_Type.CP_BURN)
            applyAttribute = E_Attribute.BURN;
        else if (stSkillData.eBuffType1 == E_Buff_Type.CP_FREEZ || stSkillData.eBuffType2 == E_Buff_Type.CP_FREEZ)
            applyAttribute = E_Attribute.WATER;
        else if (stSkillData.eBuffType1 == E_Buff_Type.CP_SLOW || stSkillData.eBuffType2 == E_Buff_Type.CP_SLOW)
            applyAttribute = E_Attribute.WIND;
        else if (stSkillData.eBuffType1 == E_Buff_Type.CP_SHOCK || stSkillData.eBuffType2 == E_Buff_Type.CP_SHOCK)
            applyAttribute = E_Attribute.SHOCK;
        else if (stSkillData.eBuffType1 == E_Buff_Type.CP_POISON || stSkillData.eBuffType2 == E_Buff_Type.CP_POISON)
            applyAttribute = E_Attribute.POISON;

        nCardIndex = _nCardIndex;

        nPenetration = stSkillData.byApplyObjectCount;
        sqrRange = stSkillData.fMaxRange * stSkillData.fMaxRange;

        Vector2 Scale = new Vector2(stSkillData.fScaleChage_x, stSkillData.fScaleChage_y);
        // The check is an exact comparison against zero, so (0, 1) still counts as a change and is
        // written to every ScaleChangeObj.
        if (!Scale.Equals(Vector2.zero))
        {
            for (int i = 0; i < ScaleChangeObj.Length; i++)
                ScaleChangeObj[i].localScale = Scale;
        }

        float Speed = stSkillData.fLaunchSpeed;

        // Only the magnitude of the subject's x scale is used below. With fLaunchSpeed 5 and a
        // subject x scale of -2, MoveSpeed.x is -10.
        Speed = -Speed;

        switch (eWhoWillMove)
        {
            case E_Who_Will_Move.ONESELF:
                MoveSpeed.x = Speed * Mathf.Abs(SubjectMovement.transform.localScale.x);
                MoveDistance = stSkillData.fLaunchDistance;
                break;

            case E_Who_Will_Move.CHILD:
                for (int i = 0; i < Child.Length; i++)
                {
                    Child[i].MoveSpeed.x = Speed * Mathf.Abs(SubjectMovement.transform.localScale.x);
                    Child[i].MoveDistance = stSkillData.fLaunchDistance;
                }
                break;

            // Children copy the parent's computed values, so parent and children move at the same
            // speed over the same distance.
            case E_Who_Will_Move.TOGETHER:
                MoveSpeed.x = Speed * Mathf.Abs(SubjectMovement.transform.localScale.x);
                MoveDistance = stSkillData.fLaunchDistance;
                for (int i = 0; i < Child.Length; i++)
                {
                    Child[i].MoveSpeed.x = MoveSpeed.x;
                    Child[i].MoveDistance = MoveDistance;
                }
                break;
        }

        // Every child gets the penetration count whichever mode was chosen.
        for (int i = 0; i < Child.Length; i++)
            Child[i].nPenetration = nPenetration;
    }

    /// <summary>
    /// Works like the other overload but takes the scale from a plain Transform and leaves
    /// SubjectMovement as it was. Damage calculation and IsSubjectBot keep using any earlier
    /// SubjectMovement, or null.
    /// </summary>
    public void SetSkillData(Transform subject, stClientSkillData Data, int _nCardIndex = -1)
    {
        stSkillData = Data;

        if (stSkillData.eBuffType1 == E_Buff_Type.CP_BURN || stSkillData.eBuffType2 == E_Buff_Type.CP_BURN)
            applyAttribute = E_Attribute.BURN;
        else if (stSkillData.eBuffType1 == E_Buff_Type.CP_FREEZ || stSkillData.eBuffType2 == E_Buff_Type.CP_FREEZ)
            applyAttribute = E_Attribute.WATER;
        else if (stSkillData.eBuffType1 == E_Buff_Type.CP_SLOW || stSkillData.eBuffType2 == E_Buff_Type.CP_SLOW)
            applyAttribute = E_Attribute.WIND;
        else if (stSkillData.eBuffType1 == E_Buff_Type.CP_SHOCK || stSkillData.eBuffType2 == E_Buff_Type.CP_SHOCK)
            applyAttribute = E_Attribute.SHOCK;
        else if (stSkillData.eBuffType1 == E_Buff_Type.CP_POISON || stSkillData.eBuffType2 == E_Buff_Type.CP_POISON)
            applyAttribute = E_Attribute.POISON;

        nCardIndex = _nCardIndex;

        nPenetration = stSkillData.byApplyObjectCount;
        sqrRange = stSkillData.fMaxRange * stSkillData.fMaxRange;

        Vector2 Scale = new Vector2(stSkillData.fScaleChage_x, stSkillData.fScaleChage_y);
        if (!Scale.Equals(Vector2.zero))
        {
            for (int i = 0; i < ScaleChangeObj.Length; i++)
                ScaleChangeObj[i].localScale = Scale;
        }

        float Speed = stSkillData.fLaunchSpeed;

        Speed = -Speed;

        switch (eWhoWillMove)
        {
            case E_Who_Will_Move.ONESELF:
                MoveSpeed.x = Speed * Mathf.Abs(subject.localScale.x);
                MoveDistance = stSkillData.fLaunchDistance;
                break;

            case E_Who_Will_Move.CHILD:
                for (int i = 0; i < Child.Length; i++)
                {
                    Child[i].MoveSpeed.x = Speed * Mathf.Abs(subject.localScale.x);
                    Child[i].MoveDistance = stSkillData.fLaunchDistance;
                }
                break;

            case E_Who_Will_Move.TOGETHER:
                MoveSpeed.x = Speed * Mathf.Abs(subject.localScale.x);
                MoveDistance = stSkillData.fLaunchDistance;
                for (int i = 0; i < Child.Length; i++)
                {
                    Child[i].MoveSpeed.x = MoveSpeed.x;
                    Child[i].MoveDistance = MoveDistance;
                }
                break;
        }

        for (int i = 0; i < Child.Length; i++)
            Child[i].nPenetration = nPenetration;
    }

    public void RegisterTriggerCallBack(Action TriggerCallBack)
    {
        // The same callback goes to the parent and to every child, so a trigger on any of them
        // reaches one handler.
        this.TriggerCallBack = TriggerCallBack;
        for (int i = 0; i < Child.Length; i++)
            Child[i].TriggerCallBack = TriggerCallBack;
    }

    public void Init(Transform Subject)
    {

        this.Subject = Subject;

        // Any x scale below 1 inverts, including positive ones such as 0.8, not only negative
        // ones.
        Flip(Subject.localScale.x < 1 ? true : false);

        MyTransform.position = Subject.position;

        bActiveParent = true;
        bActiveChild = false;
        nDeAtciveChildCount = 0;
        notCancle = false;

        // This replaces the x scale that Flip just negated, so the final sign comes from the
        // subject. A subject x of -1 with OriginalScale.x 2 gives -2. Flip's other effects
        // (bInvert, fDrop_Angle and the children) remain.
        MyTransform.localScale = new Vector2(Subject.localScale.x * OriginalScale.x, Subject.localScale.y * OriginalScale.y);

        for (int i = 0; i < Child.Length; i++)
        {
            if (Child[i].LinkSubject)
                Child[i].Subject = Subject;

            // Every child starts hidden. ActiveChild and ActiveGroup show them later.
            Child[i].MyGameObject.SetActive(false);
        }

        InitPos = MyTransform.position;

        CommonInit();

        // Started by name so that StopCoroutine("CalculateFollow") in CancelFollowSubject can stop
        // it; Unity's string form only stops coroutines started by string.
        if (bFollowSubject)
            StartCoroutine("CalculateFollow");

        // Kind 1 ends the object by itself through ActiveFinish once fBuffTime seconds have
        // passed.
        if (stSkillData.byKind == 1)
            StartCoroutine("SetBuffTime", stSkillData.fBuffTime);
    }

    public void CancelFollowSubject()
    {
        StopCoroutine("CalculateFollow");
    }

    IEnumerator SetBuffTime(float fBuffTime)
    {
        yield return new WaitForSeconds(fBuffTime);

        ActiveFinish();
    }

    IEnumerator CalculateFollow()
    {
        while (true)
        {
            // Using deltaTime as the Lerp factor closes about that fraction of the remaining gap
            // each frame, roughly 1/60 at 60 fps, so the object trails the subject.
            if (bSmoothFollow)
                MyTransform.position = Vector2.Lerp(MyTransform.position, Subject.position, Time.deltaTime);
            else
                MyTransform.position = Subject.position;

            // The loop has no exit, so it runs until it is stopped or the object is disabled or
            // destroyed.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 대상의 위치 및 속성을 그대로 따라한다. 단 머리 부분의 스킬 사용시 사용
    /// </summary>
    /// <param name="Target"></param>
    public void TranformCopycat(Transform Target)
    {
        // Stopping first means only one copy routine runs, and a new call replaces the previous
        // target.
        StopCoroutine("TranformCopycatRoutine");
        StartCoroutine("TranformCopycatRoutine", Target);
    }
    public IEnumerator TranformCopycatRoutine(Transform Target)
    {
        while (true)
        {
            MyTransform.position = Target.position;
            Vector3 eulerAngles = Target.eulerAngles;
            MyTransform.eulerAngles = eulerAngles;
            // Facing follows Subject, not Target, so Init must already have set Subject.
            Flip(Subject.localScale.x < 1 ? true : false);

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Acts only when the value changes, so calling it every frame does not toggle back and forth.
    /// It mirrors the drop angle and x scale and passes the new state to each child.
    /// </summary>
    public void Flip(bool _bInvert)
    {
        if (bInvert != _bInvert)
        {
            bInvert = _bInvert;

            fDrop_Angle = -fDrop_Angle;

            Vector3 temp = MyTransform.localScale;
            temp.x = -temp.x;
            MyTransform.localScale = temp;

            for (int i = 0; i < Child.Length; i++)
                Child[i].Flip(bInvert);
        }
    }

    public void ActiveChild(int nIndex)
    {
        // Once the parent is inactive, a request to show a child counts as a child deactivation
        // instead, which moves teardown forward.
        if (bActiveParent == false)
        {
            OnChildDeActive();
            return;
        }

        // A Unity object converts to false when null or destroyed, so missing entries are skipped.
        if (Child[nIndex])
        {
            Child[nIndex].MyGameObject.SetActive(true);
            bActiveChild = true;
        }
    }

    public void ActiveGroup(int Key)
    {
        if (bActiveParent == false)
        {
            OnChildDeActive();
            return;
        }

        // The key holds a start index and a count. Key 203 gives start 2 and count 3, so children
        // 2 to 4, cut down to Child.Length; with 4 children only 2 and 3 are shown.
        int nBeginIndex = Key / 100;
        int nActiveCount = Key % 100;

        int nClamp = Child.Length < (nBeginIndex + nActiveCount) ? Child.Length : (nBeginIndex + nActiveCount);

        for (int i = nBeginIndex; i < nClamp; i++)
        {
            if (Child[i])
            {
                Child[i].MyGameObject.SetActive(true);
                bActiveChild = true;
            }
        }
    }

    protected override bool IsEnableEffectCall()
    {
        // Effect calls are allowed only until DeActive clears the parent flag.
        return bActiveParent;
    }

    #endregion
    #region DeActive

    private void OnChildDeActive()
    {
        // Children call this through DeActiveCall, and ActiveChild and ActiveGroup call it after
        // the parent is inactive.
        nDeAtciveChildCount++;
        CheckDeActive();
    }

    private void CheckDeActive()
    {
        if (bActiveParent == false)
        {
            // Teardown starts only after the parent is inactive, and then once every child has
            // reported or no child was ever shown.
            if (nDeAtciveChildCount >= Child.Length || bActiveChild == false)
                MustDeActive();
        }
    }

    public override void CallDeActive()
    {
        DeActive();
    }

    public override void MustDeActive()
    {
        base.MustDeActive();

        DeActiveCallBack.Call(this);
    }

    public Action<Skill_Movement> DeActiveCallBack;

    /// <summary>
    /// Only marks the parent inactive. The real teardown may wait for children still running.
    /// Retrun also calls this by name through Invoke.
    /// </summary>
    public void DeActive()
    {
        bActiveParent = false;
        CheckDeActive();
    }

    public void CancleSkill()
    {
        if (notCancle == true)
            return;

        DeActive();
    }

    public void CancleBan()
    {
        notCancle = true;
    }

    public void Retrun()
    {
        // EndCardSkill must be assigned before this call. DeActive then follows 0.6 seconds later.
        EndCardSkill(SummonReturnPos, nCardIndex);
        Invoke("DeActive", 0.6f);
    }

    public void MoveToTargetXpos()
    {
        // Assumes the subject is a MonsterMovement. Moves to the target's x and keeps this
        // object's own y.
        MyTransform.position = new Vector2(((MonsterMovement)SubjectMovement).GetTarget().position.x, MyTransform.position.y);
    }

    public struct ReturnAttribute
    {
        /// <summary>
        /// 상성에 의해 변동된 값
        /// </summary>
        public float Value;
        /// <summary>
        /// 유리(1), 불리(2), 아무상관없음(0)
        /// </summary>
        public int Relationships;
    }

    /// <summary>
    /// Returns a damage multiplier from the defender's attribute (MyAttribute) and the incoming
    /// one, then adjusts it by PercentState indexed by the attribute's enum value. With Monster set
    /// it subtracts entry 10 + attribute, otherwise it adds entry attribute.
    /// </summary>
    private ReturnAttribute GetAttributeInteraction(E_Attribute ApplyAttribute, E_Attribute MyAttribute, ref AddItemState_Percent PercentState, bool Monster = false)
    {
        ReturnAttribute Temp = new ReturnAttribute();
        Temp.Value = 1.0F;
        Temp.Relationships = 0;

        // Forms a cycle in which each attribute deals 1.5 to the next and 0.5 the other way round:
        // water beats burn, burn beats wind, wind beats shock, shock beats poison, poison beats
        // water. A NON defender takes 1.2 from any attribute.
        switch (MyAttribute)
        {
            case E_Attribute.NON:
                if (ApplyAttribute != E_Attribute.NON)
                {
                    Temp.Value = 1.2F;
                    Temp.Relationships = 0;
                }
                break;
            case E_Attribute.BURN:
                if (ApplyAttribute == E_Attribute.WATER) { Temp.Value = 1.5F; Temp.Relationships = 1; }
                else if (ApplyAttribute == E_Attribute.WIND) { Temp.Value = 0.5F; Temp.Relationships = 2; }
                break;
            case E_Attribute.WATER:
                if (ApplyAttribute == E_Attribute.POISON) { Temp.Value = 1.5F; Temp.Relationships = 1; }
                else if (ApplyAttribute == E_Attribute.BURN) { Temp.Value = 0.5F; Temp.Relationships = 2; }
                break;
            case E_Attribute.WIND:
                if (ApplyAttribute == E_Attribute.BURN) { Temp.Value = 1.5F; Temp.Relationships = 1; }
                else if (ApplyAttribute == E_Attribute.SHOCK) { Temp.Value = 0.5F; Temp.Relationships = 2; }
                break;
            case E_Attribute.SHOCK:
                if (ApplyAttribute == E_Attribute.WIND) { Temp.Value = 1.5F; Temp.Relationships = 1; }
                else if (ApplyAttribute == E_Attribute.POISON) { Temp.Value = 0.5F; Temp.Relationships = 2; }
                break;
            case E_Attribute.POISON:
                if (ApplyAttribute == E_Attribute.SHOCK) { Temp.Value = 1.5F; Temp.Relationships = 1; }
                else if (ApplyAttribute == E_Attribute.WATER) { Temp.Value = 0.5F; Temp.Relationships = 2; }
                break;
        }

        // Example: a BURN defender hit with WATER gives 1.5, and a PercentState entry of 0.1 makes
        // it 1.6.
        if (Monster)
            Temp.Value -= PercentState[10 + (int)ApplyAttribute];
        else
            Temp.Value += PercentState[(int)ApplyAttribute];

        return Temp;
    }
    #endregion
    #region 데미지계산

    public void CalculateDamage(Monster Monster, ref stDamage Damage)
    {
        CharacterMovement CharacterMovement = ((CharacterMovement)SubjectMovement);

        Damage.data = stSkillData;
        Damage.downValue = stSkillData.byDownValue;

        // Only a null SubjectMovement reaches this return, and fDamage keeps what the caller
        // passed in.
        if (CharacterMovement == null)
            return;

        Damage.attackerIndex = CharacterMovement.nIndex;

        float Power = 0.0F;

        if (nCardIndex > -1)
        {
            // A card supplies both attack and attribute. A NON card attribute leaves the monster's
            // current one unchanged.
            Power = CharacterMovement.MonsterCard[nCardIndex].nAttack;
            if (CharacterMovement.MonsterCard[nCardIndex].eCardAttribute != E_Attribute.NON)
                Monster.cBuff.eAttribute = CharacterMovement.MonsterCard[nCardIndex].eCardAttribute;
        }
        else
        {
            Power = CharacterMovement.GetPower();
            if (applyAttribute != E_Attribute.NON)
                Monster.cBuff.eAttribute = applyAttribute;
        }

        float Defense = Monster.GetDefence();

        // If Power does not exceed Defense, fDamage keeps the caller's value and the floor below
        // raises it to at least 1.
        if (Power > Defense)
        {
            ReturnAttribute Return = GetAttributeInteraction(Monster.cBuff.eAttribute, Monster.Data.eAttribute, ref CharacterMovement.PercentState);
            // Example: Power 100, Defense 40, fAttack 1.5 and Value 1.5 give 135, then the random
            // factor puts it between 128.25 and 141.75.
            Damage.fDamage = ((Power - Defense) * stSkillData.fAttack) * Return.Value * Random.Range(0.95F, 1.05F);

            if (Monster.Data.byRating > 0)
                Damage.fDamage += Damage.fDamage * CharacterMovement.PercentState.BossDamageUp;

            if (!stSkillData.bPnetrationDownIgnore)
            {
                // Cuts damage by 10% for each unit of penetration count above 2, up to 70%. A
                // count of 5 gives 30% less, and any count of 9 or more gives 70% less.
                int curPenetrateNum = nPenetration - nPenetrationCount;
                if (curPenetrateNum > 2)
                {
                    float penetrateMinusRatio = (curPenetrateNum - 2) * 0.1f;
                    penetrateMinusRatio = Mathf.Clamp(penetrateMinusRatio, 0, 0.7f);
                    Damage.fDamage -= Damage.fDamage * penetrateMinusRatio;
                }
            }

            //상성메세지
            if (Return.Relationships == 1)
                CharacterMovement.PlayAni(E_PlayAni_Type.ATTRIBUTE_WEAKNESS_ANI);
            else if (Return.Relationships == 2)
                CharacterMovement.PlayAni(E_PlayAni_Type.ATTRIBUTE_RESIST_ANI);
        }

        // The crit chance is strike chance minus resistance, plus a bonus against rated monsters,
        // clamped to 0. A chance of 0.25 makes the ×1.3 crit happen about a quarter of the time.
        float StrikeChance = CharacterMovement.GetStrikeChance() - Monster.GetStrikeResistance();

        if (Monster.Data.byRating > 0)
            StrikeChance += CharacterMovement.PercentState.BossStrikeChanceUp;

        if (StrikeChance < 0.0F)
            StrikeChance = 0.0F;

        float Chance = Random.Range(0.0F, 1.0F);

        if (Chance < StrikeChance)
        {
            Damage.fDamage *= 1.3F;
            Damage.Critical = true;

            //크리티컬 문구
            CharacterMovement.PlayAni(E_PlayAni_Type.CRITICAL_ANI);
        }

        // The minimum of 1 is applied after the crit, so every hit deals at least 1.
        if (Damage.fDamage < 1.0F)
            Damage.fDamage = 1.0F;

        // Heals the attacker by a fraction of the damage, cut to an int: 135 × 0.05 = 6.75 heals
        // 6.
        CharacterMovement.HPChange((int)(Damage.fDamage * CharacterMovement.PercentState.HpAbsorbUp));
        CharacterMovement.ReplaceHpGaugeBar();

        if (!stSkillData.bAngerIgnore)
            CharacterMovement.AngerChange(6);

        CharacterMovement.ShotSufferCheck();
        CharacterMovement.ReplaceAngerGaugeBar();

        // Positive when the attacker is to the right of the monster.
        Damage.fDir = CharacterMovement.MyTransform.position.x - Monster.MyTransform.position.x;


        if (stSkillData.SlowTimeOfHit > 0.0F)
        {
            // The target always gets the hit slow when SlowTimeOfHit is positive. The attacker
            // gets it too only when the launch distance is exactly 0.
            if (stSkillData.fLaunchDistance == 0.0F)
                CharacterMovement.HitEvent(stSkillData.SlowTimeOfHit);
            Monster.HitEvent(stSkillData.SlowTimeOfHit);
        }
    }

    /// <summary>
    /// This is the monster-attacks-character path. The defender is always treated as NON with the
    /// Monster flag set, so the multiplier is 1.2 (or 1.0 for NON) minus the character's resist
    /// entry.
    /// </summary>
    public void CalculateDamage(CharacterMovement Character, ref stDamage Damage)
    {
        MonsterMovement MonsterSubject = ((MonsterMovement)SubjectMovement);

        Damage.data = stSkillData;
        Damage.downValue = stSkillData.byDownValue;

        Damage.attackerIndex = MonsterSubject.GetRadeIndex();

        float Power = MonsterSubject.GetPower();
        float Defense = Character.GetDefence();

        if (applyAttribute != E_Attribute.NON)
            Character.cBuff.eAttribute = applyAttribute;

        if (Power > Defense)
        {
            ReturnAttribute Return = GetAttributeInteraction(Character.cBuff.eAttribute, E_Attribute.NON, ref Character.PercentState, true);
            Damage.fDamage = ((Power - Defense) * stSkillData.fAttack) * Return.Value * Random.Range(0.95F, 1.05F);
            // Each cut applies to what is left: 100 with DamageDrop 0.2 and then BossDamageDrop
            // 0.1 gives 80 and then 72.
            Damage.fDamage -= Damage.fDamage * Character.PercentState.DamageDrop;

            if (MonsterSubject.Data.byRating > 0)
                Damage.fDamage -= Damage.fDamage * Character.PercentState.BossDamageDrop;

            //속성 공격에 대한 데미지 감소
            Damage.fDamage -= Damage.fDamage * Character.cBuff.fBuffDamageDrop;
        }

        float StrikeChance = MonsterSubject.GetStrikeChance() - Character.GetStrikeResistance();

        if (StrikeChance < 0.0F)
            StrikeChance = 0.0F;

        float Chance = Random.Range(0.0F, 1.0F);

        if (Chance < StrikeChance)
        {
            Damage.fDamage *= 1.3F;
            Damage.Critical = true;
        }

        if (Damage.fDamage < 1.0F)
            Damage.fDamage = 1.0F;

        MonsterSubject.HPChange((int)(Damage.fDamage * Character.PercentState.HpAbsorbUp));
        MonsterSubject.SetInterface();

        Character.AngerChange(100, true, false);

        MonsterSubject.CalculateEmotion_Attack((int)Damage.fDamage);

        Damage.fDir = MonsterSubject.MyTransform.position.x - Character.MyTransform.position.x;


        if (stSkillData.SlowTimeOfHit > 0.0F)
        {
            if (stSkillData.fLaunchDistance == 0.0F)
                MonsterSubject.HitEvent(stSkillData.SlowTimeOfHit);
            Character.HitEvent(stSkillData.SlowTimeOfHit);
        }
    }

    /// <summary>
    /// This is the character-versus-character path. Defense is halved, and card hits ignore fAttack
    /// and are scaled by 0.25 where skill hits are scaled by 0.5. For example, Power 100 against
    /// Defense 60 (halved to 30) with fAttack 1 and Value 1 gives 35, give or take 5%.
    /// </summary>
    public void PvPCalculateDamage(CharacterMovement Character, ref stDamage Damage)
    {
        CharacterMovement CharacterMovement = ((CharacterMovement)SubjectMovement);

        Damage.data = stSkillData;
        Damage.downValue = stSkillData.byDownValue;

        float Power = 0.0F;
        float Defense = Character.GetDefence() * 0.5f;

        if (nCardIndex > -1)
        {
            Power = CharacterMovement.MonsterCard[nCardIndex].nAttack;
            // Unlike the monster path, this sets the card attribute even when it is NON.
            Character.cBuff.eAttribute = CharacterMovement.MonsterCard[nCardIndex].eCardAttribute;

            if (Power > Defense)
            {
                ReturnAttribute Return = GetAttributeInteraction(Character.cBuff.eAttribute, E_Attribute.NON, ref Character.PercentState, true);
                Damage.fDamage = ((Power - Defense)) * Return.Value * Random.Range(0.95f, 1.05f) * 0.25f;
                Damage.fDamage -= Damage.fDamage * Character.PercentState.DamageDrop;
                Damage.fDamage -= Damage.fDamage * Character.cBuff.fBuffDamageDrop;
            }
        }
        else
        {
            Power = CharacterMovement.GetPower();
            if (applyAttribute != E_Attribute.NON)
                Character.cBuff.eAttribute = applyAttribute;


            if (Power > Defense)
            {
                ReturnAttribute Return = GetAttributeInteraction(Character.cBuff.eAttribute, E_Attribute.NON, ref Character.PercentState, true);
                Damage.fDamage = ((Power - Defense) * stSkillData.fAttack) * Return.Value * Random.Range(0.95f, 1.05f) * 0.5f;
                Damage.fDamage -= Damage.fDamage * Character.PercentState.DamageDrop;
                Damage.fDamage -= Damage.fDamage * Character.cBuff.fBuffDamageDrop;
            }
        }

        float StrikeChance = CharacterMovement.GetStrikeChance() - Character.GetStrikeResistance();

        if (StrikeChance < 0.0F)
            StrikeChance = 0.0F;

        float Chance = Random.Range(0.0F, 1.0F);

        if (Chance < StrikeChance)
        {
            Damage.fDamage *= 1.3F;
            Damage.Critical = true;
        }

        if (Damage.fDamage < 1.0F)
            Damage.fDamage = 1.0F;

        CharacterMovement.HPChange((int)(Damage.fDamage * CharacterMovement.PercentState.HpAbsorbUp));

        Character.AngerChange(100, true, false);

        if (!stSkillData.bAngerIgnore)
            CharacterMovement.AngerChange(6);

        Damage.fDir = CharacterMovement.MyTransform.position.x - Character.MyTransform.position.x;


        if (stSkillData.SlowTimeOfHit > 0.0F)
        {
            if (stSkillData.fLaunchDistance == 0.0F)
                CharacterMovement.HitEvent(stSkillData.SlowTimeOfHit);
            Character.HitEvent(stSkillData.SlowTimeOfHit);
        }
    }


    #endregion
    #region Getset

    public float GetCoolTime()
    {
        // Cooldown is doubled in Achievement stages; 3 seconds becomes 6.
        if (GlobalController.LoadStageType == StageType.Achievement)
            return stSkillData.fCoolTime * 2;

        return stSkillData.fCoolTime;
    }

    public byte GetKind()
    {
        return stSkillData.byKind;
    }

    public float GetSqrRange()
    {
        return sqrRange;
    }

    public float GetRange()
    {
        return stSkillData.fMaxRange;
    }

    public bool IsSubjectBot()
    {
        return ((CharacterMovement)SubjectMovement).IsBot();
    }

    /// <summary>
    /// 이스킬에 맞은 Target에게 어택처리 해달라고 Target에게 말함
    /// </summary>
    public void NoticeTargetAttack()
    {
        // SendMessageUpwards calls NoticeFromSkillAttack on the target and each of its parents.
        // DontRequireReceiver means no error is raised when none has it.
        Target.SendMessageUpwards("NoticeFromSkillAttack", this, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Children pass in the transform they hit, and the message still carries this parent skill.
    /// </summary>
    public void NoticeTargetAttackCall(Transform Target)
    {
        Target.SendMessageUpwards("NoticeFromSkillAttack", this, SendMessageOptions.DontRequireReceiver);
    }

    #endregion

    public void SelfDestroy()
    {
        // Unity destroys the object at the end of the frame, which then runs OnDestroy below.
        Destroy(MyGameObject);
    }

    public override void OnDestroy()
    {
        // Clears the delegates and references after the base cleanup, so a callback running later
        // finds null here.
        base.OnDestroy();

        Child = null;
        ScaleChangeObj = null;

        EndCardSkill = null;
        SummonReturnPos = null;

        SubjectMovement = null;

        DeActiveCallBack = null;
    }
}
