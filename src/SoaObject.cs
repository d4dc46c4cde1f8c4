/*
 * Base behaviour for a damageable game object. It keeps hit points, a down gauge and a list of
 * timed buff and status nodes. It spawns damage numbers and hit effects through EffectMgr, placed
 * around HitCollider, and forwards animation parameters to the Animators in animator. Effects come
 * in through AddBuff, which changes stats with ApplyBuff, stores a Buff_Node in ListBuff and
 * starts CalculateBuffTime; that coroutine later calls DelBuff, which removes the node and runs
 * ApplyBuff with bReverse so the change is undone by adding its negation. The numbers live in
 * cBuff, which ApplyBuff, SetHitEffect and DownValueChange all read, and EffectMgr, MyTransform,
 * HitCollider, cBuff, ListBuff and animator[0] are dereferenced without null checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenneVo;

using UnityEngine.UI;


/// <summary>
/// Derives from CObjectSound and overrides its OnDestroy and Dispose; several hooks below are
/// virtual with empty or minimal bodies so subclasses supply the real behaviour.
/// </summary>
public class SoaObject : CObjectSound
{
    /// <summary>
    /// The AMT setters write to every entry, but their change checks and all getters read only
    /// animator[0], so index 0 must exist and acts as the reference copy.
    /// </summary>
    public Animator[] animator;
    /// <summary>
    /// Every renderer here is faded, tinted or blinked together by Show, SetColorBody, SetAlphaBody
    /// and the invincibility blink; OnDestroy clears their sprites.
    /// </summary>
    public SpriteRenderer[] spRender;

    /*********************************************************************************************************/
    #region < 버프 관련>

    [Header("※버프 관련※")]
    public SoaBuff cBuff;

    /// <summary>
    /// Active timed effects, searched by nUID; for byKind 0 skills the key is the buff type's
    /// integer value, so a later effect of the same type finds the same key.
    /// </summary>
    public List<Buff_Node> ListBuff;

    #endregion
    /*********************************************************************************************************/
    #region < 스텟 관련 >
    /// <summary> 피격 박스 </summary>
	[Header("※피격 박스※")]
    public BoxCollider2D     HitCollider = null;
    /// <summary>최대 체력 </summary>
    [SerializeField]
    [Header("※체력, 다운, 애니메이션 속도, 적용 속성※")]
	protected int nMaxHp = 0;
    /// <summary> 체력</summary>
    [SerializeField]
    protected int nHp = 0;
    /// <summary> 다운 시키는 기준 체력</summary>
    public int nDownGauge = 0;
    /// <summary> 애니메이션 속도 에 곱해지는 값</summary>
    public float fAnimationSpeed = 1.0f;
    /// <summary> 별도의 동작들로 인한 추가 감속</summary>
    public float cpSlow = 1.0f;
    /// <summary> 이펙트 감속골레용</summary>
    public float efSlow = 1.0f;

	[Header("※타격 슬로우 관련※")]
    /// <summary> 타격 슬로우유지 시간</summary>
    public float SlowTimeOfHit = 0f;

    #endregion
    /*********************************************************************************************************/
    #region < 컨트롤 제어 >

	[Tooltip("컨트롤 금지")]
	[Header("※컨트롤 제어※")]

	public int ControlBan = 0x00000000;     //일부 못움직인는다거나 그런.

    [Tooltip("동작금지")]
    public bool bNotMove = false;
    [Tooltip("방향 전환 금지를나타냅니다.")]
    public bool bNotFlip = false;

    [HideInInspector]
    public bool bBackMove = false;

    [Tooltip("키 입력에 따른 방향을 나타냅니다.")]
    [Header("※이동 값※")]
	public Vector2 DirMove = new Vector2(0, 0);

	[Tooltip("이동 속도를 나타냅니다.")]
	public Vector2 DirVelocity = new Vector2(0, 0);

	/// <summary>
	/// Pull adds its per-frame pull speed to the x of this vector.
	/// </summary>
	[Tooltip("예외적으로 이동되는 값을 나타냅니다. (ex 스킬사용시 이동)")]
	public Vector2 DirMoveException = new Vector2(0, 0);

    [Tooltip("이동중 벽을 만날경우 떨림을 막기위해 벽을 체크하는 선을 그리는 벡터를 설정합니다.")]
    public Vector2 DirFloorCheck = new Vector2(1, 2);

    #endregion
    /*********************************************************************************************************/
    #region < 기타 변수들 >

    protected bool          bExcuteCntrolStat = false;  //CC기 사용중 인가.
    [HideInInspector]
    public EffectManager    EffectMgr;    
    [HideInInspector]
    public Transform        MyTransform;
    /// <summary>
    /// While true, DownValueChange ignores all changes; this class never sets it.
    /// </summary>
    protected bool bExcuteDown = false;
    /// <summary>
    /// Pending pulses for BubleRoutine; Buble starts the routine only when this is zero or below,
    /// later calls just add pulses.
    /// </summary>
    private int bubleCnt = 0;
    #endregion




    /*****************************************************************************************/

    public int MaxHp
    {
        get { return nMaxHp; }
    }
    public int Hp
    {
        get { return nHp; }
    }

    /// <summary>
    /// Reports bExcuteCntrolStat, which this class never sets.
    /// </summary>
    public bool IsStun()
    {
        return bExcuteCntrolStat;
    }

    /*****************************************************************************************/

    #region < 비가상화 함수 >

    public virtual bool GetInvert()
    {
        // The base returns true, which makes CreateHitEffect mirror the hit box offset on x and
        // Pull push DirMoveException.x in the positive direction; subclasses can override it.
        return true;
    }

    /// <summary>
    /// Adds the change and calls ExcuteDown once the gauge reaches zero or below; for example,
    /// gauge 30 with change -40 gives -10 and triggers the down. Nothing changes while
    /// cBuff.nIgnoreDown is positive or bExcuteDown is set.
    /// </summary>
    public void DownValueChange( int nChangeValue )
    {
        if (cBuff.nIgnoreDown > 0 || bExcuteDown) return;
        nDownGauge += nChangeValue;
        if (nDownGauge <= 0)
        {
            ExcuteDown();
        }
    }
    /// <summary>
    /// Empty hook; subclasses define what a down does.
    /// </summary>
    public virtual void ExcuteDown() { }

    #endregion
    /*********************************************************************************************************/
   
    #region < 데미지 관련>

    /// <summary> 데미지 숫자 넣어주시면 됩니다. </summary>
    public void SetDamageFont(int nDamage, bool Character = true, bool Critical = false)
    {
        // Zero damage shows nothing; negative values still pass through.
        if (0 == nDamage) return;

        // The x of the normalized scale vector carries the facing sign, so multiplying by the
        // collider's x offset places the number on the matching side; for example, scale (-1,1,1)
        // gives about -0.577.
        float scale = MyTransform.localScale.normalized.x;
        scale *= HitCollider.offset.x;

        // A critical hit spawns two objects from the same effect id at the same spot; the second
        // is sent SetSub before SetDamage.
        if (Critical)
        {
            GameObject DamageFont;
            GameObject DamageSub;

            // Character picks which of the two effect ids is used; the critical and normal cases
            // each have their own pair.
            if (Character)
            {
                DamageFont = EffectMgr.GetStorageEffect(50104, MyTransform);
                DamageSub = EffectMgr.GetStorageEffect(50104, MyTransform);
            }
            else
            {
                DamageFont = EffectMgr.GetStorageEffect(50101, MyTransform);
                DamageSub = EffectMgr.GetStorageEffect(50101, MyTransform);
            }

            // Translate moves in the object's local space, by scale on x and to one unit above the
            // top of the hit box on y (half height plus offset.y plus 1.0).
            DamageFont.transform.Translate(new Vector2(
                        scale, HitCollider.size.y * 0.5f + HitCollider.offset.y + 1.0f));
            // SendMessage with DontRequireReceiver means an effect prefab without a SetDamage
            // handler just ignores the value.
            DamageFont.SendMessage("SetDamage", nDamage, SendMessageOptions.DontRequireReceiver);

            DamageSub.transform.Translate(new Vector2(
                scale, HitCollider.size.y * 0.5f + HitCollider.offset.y + 1.0f));
            DamageSub.SendMessage("SetSub", SendMessageOptions.DontRequireReceiver);
            DamageSub.SendMessage("SetDamage", nDamage, SendMessageOptions.DontRequireReceiver);

        }
        else
        {
            GameObject DamageFont;
            if (Character)
            {
                DamageFont = EffectMgr.GetStorageEffect(50103, MyTransform);
            }
            else
            {
                DamageFont = EffectMgr.GetStorageEffect(50100, MyTransform);
            }
            // Normal hits sit half a unit above the hit box instead of the full unit used for
            // criticals.
            DamageFont.transform.Translate(new Vector2(
                        scale, HitCollider.size.y * 0.5f + HitCollider.offset.y + 0.5f));
            DamageFont.SendMessage("SetDamage", nDamage, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetHitEffect( int nSkillUID, Vector2 SkiilPos, bool bCritical = false )
    {
        // First pass picks a base hit effect by skill id, each group with a critical and a normal
        // variant; a second pass adds an effect for cBuff.eAttribute.
        switch ( nSkillUID )
        {
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACK1:
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACK2:
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACK3:
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACK4:
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACK5:
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACK6:
                {
                    if ( bCritical )
                    {
                        CreateHitEffect( 50003, SkiilPos );
                    }
                    else
                    {
                        CreateHitEffect( 50002, SkiilPos );
                    }
                }
                break;
            // This case spawns the same effect id whether critical or not.
            case (int)E_Skill.E_SYSTEM.E_CHAR_TRIKEATTACK:
                {
                    if ( bCritical )
                    {
                        CreateHitEffect( 50004, SkiilPos );
                    }
                    else
                    {
                        CreateHitEffect( 50004, SkiilPos );
                    }
                }
                break;
            // Jump-down hits spawn two effects: a fixed one plus the normal or critical effect the
            // basic attack cases use.
            case (int)E_Skill.E_SYSTEM.E_CHAR_JUMPDOWN:
                {
                    if ( bCritical )
                    {
                        CreateHitEffect( 50005, SkiilPos );
                        CreateHitEffect( 50003, SkiilPos );
                    }
                    else
                    {
                        CreateHitEffect( 50005, SkiilPos );
                        CreateHitEffect( 50002, SkiilPos );
                    }
                }
                break;


            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACKSTANDING1:
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACKSTANDING2:
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACKSTANDING3:
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACKDASH:
            case (int)E_Skill.E_SYSTEM.E_CHAR_ATTACKJUMP:
                {
                    if ( bCritical )
                    {
                        CreateHitEffect( 50003, SkiilPos );
                    }
                    else
                    {
                        CreateHitEffect( 50002, SkiilPos );
                    }
                }
                break;


            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_1:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_2:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_3:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_4:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_5:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_6:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_7:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_11_1:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_12_1:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_13_1:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_16_1:
            case (int)E_Skill.E_SYSTEM.E_CHAR_SKILL_17_1:
                {
                    if ( bCritical )
                    {
                        CreateHitEffect( 50011, SkiilPos );
                    }
                    else
                    {
                        CreateHitEffect( 50010, SkiilPos );
                    }
                }
                break;
            // Any skill id not listed falls here and still gets its own critical or normal effect.
            default:
                {
                    if ( bCritical )
                    {
                        CreateHitEffect( 50001, SkiilPos );
                    }
                    else
                    {
                        CreateHitEffect( 50000, SkiilPos );
                    }
                }
                break;
        }              

        // 피격 속성에 따른 이펙트
        switch ( cBuff.eAttribute )
        {
            // NON and any attribute not listed add nothing; eAttribute is set by the status cases
            // in ApplyBuff, so a target under burn, freeze, slow and similar states shows an extra
            // effect on every hit.
            case E_Attribute.NON:
                break;
            case E_Attribute.BURN:
                CreateHitEffect( 32001, SkiilPos );
                break;
            case E_Attribute.WATER:
                CreateHitEffect( 32002, SkiilPos );
                break;
            case E_Attribute.WIND:
                CreateHitEffect( 32003, SkiilPos );
                break;
            case E_Attribute.SHOCK:
                CreateHitEffect( 32004, SkiilPos );
                break;
            case E_Attribute.POISON:
                CreateHitEffect( 32005, SkiilPos );
                break;
        }
    }

    public void CreateHitEffect( int EffectID, Vector2 SkillPos )
    {
        // The fetched object must carry Effect_Movement, since GetComponent's result is used
        // directly.
        Effect_Movement cEffect = EffectMgr.GetStorageEffect( EffectID, MyTransform ).GetComponent<Effect_Movement>();

        // Builds the world-space centre of the hit box: the collider offset, with x mirrored when
        // GetInvert is true, plus the object's position.
        Vector2 Offset = HitCollider.offset;
        Offset.x *= ( GetInvert() ? -1 : 1 );
        Offset += (Vector2)MyTransform.position;
        Vector2 Scale = HitCollider.size * 0.5f;

        // Keeps the effect inside the hit box. For example, position (10,0), offset (0.5,1), size
        // (2,4) and GetInvert true give centre (9.5,1) and half size (1,2), so a skill position of
        // (12,5) becomes (10.5,3).
        SkillPos.y = Mathf.Clamp( SkillPos.y , Offset.y - Scale.y , Offset.y + Scale.y );
        SkillPos.x = Mathf.Clamp( SkillPos.x , Offset.x - Scale.x , Offset.x + Scale.x );

        cEffect.SetPosition( SkillPos );
    }

    #endregion
    /*********************************************************************************************************/

    #region < 버프 관련>
    //-----------버프

    public IEnumerator CalculateBuffTime(int nUID , float BeginTime , float BuffTime)
    {
        // Captures the node present when the timer starts, so a later node with the same nUID is
        // not ended by this older timer.
        Buff_Node Owner = ListBuff.Find(item => item.nUID == nUID);
        while (true)
        {
            // Sleeps for the remaining time; after a renewal the loop comes back here with only
            // the extra time.
            yield return new WaitForSeconds(BuffTime);
            Buff_Node Node = null;
            for (int i = 0; i < ListBuff.Count; ++i)
            {
                if (ListBuff[i].nUID == nUID)
                {
                    Node = ListBuff[i];
                    break;
                }
            }
            
            // Node already removed by DelBuff, CP_DeleteAll or ClearBuff, or replaced by a newer
            // node with its own timer, so the coroutine just ends; nothing is reversed twice.
            if (null == Node || Node != Owner) break;
            
            // A renewal moved BeginTime forward, so it waits the difference and checks again. For
            // example, a 5s buff started at 10 and renewed at 13 wakes at 15, waits 13-10=3 more,
            // wakes at 18 and then ends.
            if (Node.BeginTime > BeginTime)
            {
                BuffTime = Node.BeginTime - BeginTime;
                BeginTime = Node.BeginTime;
            }
            else
            {
                // Removes the first node with this nUID and reverses both of its stat changes.
                DelBuff(nUID);
                break;
            }
        }
    }

    /// <summary>
    /// 매개변수 1개짜리가 상속된 버프에 들어감
    /// </summary>
    public void AddBuff(int nUID)
    {
        // Loads skill data by id and runs the same steps as the data overload below; that overload
        // also returns the node.
        FenneVo.stClientSkillData stData;
        SkillData.GetData(nUID, out stData);

        Buff_Node Node = null;
        // byKind 0 handles up to two status effects, each on its own node and timer; any other
        // byKind stores one node carrying both buff types.
        if (0 == stData.byKind)
        {
            // From here on the node key is the buff type, not the skill id.
            nUID = (int)stData.eBuffType1;
            int StatRating = StatRatingInput(stData.eBuffType1);
            // Rating 5 effects act once and are neither stored nor timed.
            if (StatRating == 5)
            {
                ApplyBuff(stData.eBuffType1, stData.BuffValue1);
            }
            else
            {
                // Only the first stored node with rating 3 or higher is removed and reversed, so a
                // new damage-over-time or control effect replaces an existing one rather than
                // stacking.
                for (int i = 0; i < ListBuff.Count; ++i)
                {
                    if (ListBuff[i].nStatRating >= 3)
                    {
                        Node = ListBuff[i];
                        break;
                    }
                }

                if (Node != null)
                    DelBuff(ref Node);

                // Resistance shortens the time proportionally: 4s with resistance 0.25 gives 3s,
                // and resistance 1 gives 0s.
                stData.fBuffTime = stData.fBuffTime - (stData.fBuffTime * GetResistance(stData.eBuffType1));
                // With zero or negative time the effect is not applied, stored or timed.
                if (0 < stData.fBuffTime)
                {
                    ApplyBuff(stData.eBuffType1, stData.BuffValue1, false, stData.fBuffTime);
                    ListBuff.Add(new Buff_Node(nUID, Time.time, stData.fBuffTime, stData.eBuffType1, stData.BuffValue1, E_Buff_Type.NONE, 0.0f, StatRating));
                    StartCoroutine(CalculateBuffTime(nUID, Time.time, stData.fBuffTime));
                }
            }
            // Second effect of the same skill runs the same steps; Node is cleared first so only
            // a node found here is removed.
            if (!stData.eBuffType2.Equals(E_Buff_Type.NONE))
            {
                // fBuffTime here is the value already shortened for the first effect, so it is
                // reduced again; 4s with resistance 0.25 both times ends at 2.25s.
                nUID = (int)stData.eBuffType2;
                StatRating = StatRatingInput(stData.eBuffType2);
                if (StatRating == 5)
                {
                    ApplyBuff(stData.eBuffType2, stData.BuffValue2);
                }
                else
                {
                    Node = null;
                    for (int i = 0; i < ListBuff.Count; ++i)
                    {
                        if (ListBuff[i].nStatRating >= 3)
                        {
                            Node = ListBuff[i];
                            break;
                        }
                    }

                    if (Node != null)
                        DelBuff(ref Node);

                    stData.fBuffTime = stData.fBuffTime - (stData.fBuffTime * GetResistance(stData.eBuffType2));
                    if (0 < stData.fBuffTime)
                    {
                        ApplyBuff(stData.eBuffType2, stData.BuffValue2, false, stData.fBuffTime);
                        ListBuff.Add(new Buff_Node(nUID, Time.time, stData.fBuffTime, stData.eBuffType2, stData.BuffValue2, E_Buff_Type.NONE, 0.0f, StatRating));
                        StartCoroutine(CalculateBuffTime(nUID, Time.time, stData.fBuffTime));
                    }
                }
            }
        }
        else
        {
            // Reapplying a stored skill only restarts its time by moving BeginTime; the running
            // timer sees this and extends, and the stats are not applied again.
            Node = ListBuff.Find(item => item.nUID == nUID);
            if (Node != null)
            {
                Node.BeginTime = Time.time;
            }
            else
            {
                // 스탯 버프인데
                ApplyBuff(stData.eBuffType1, stData.BuffValue1);
                // An unused second slot passes NONE, which matches no case in ApplyBuff and
                // changes nothing.
                ApplyBuff(stData.eBuffType2, stData.BuffValue2);

                // Rating 0 keeps this node out of the rating 3 or higher displacement scan.
                Node = new Buff_Node(nUID, Time.time, stData.fBuffTime, stData.eBuffType1, stData.BuffValue1, stData.eBuffType2, stData.BuffValue2, 0);
                ListBuff.Add(Node);
                // With zero or negative time the node stays until DelBuff, ClearBuff or
                // CP_DeleteAll removes it.
                if (0 < stData.fBuffTime)
                {
                    StartCoroutine(CalculateBuffTime(nUID, Time.time, stData.fBuffTime));
                }
            }
        }
    }

    public Buff_Node AddBuff(FenneVo.stClientSkillData BuffData)
    {
        // The key starts as the skill id from the data; the byKind 0 path replaces it with the
        // buff type.
        int nUID = BuffData.nUID;
        Buff_Node Node = null;
        if (0 == BuffData.byKind)
        {
            nUID = (int)BuffData.eBuffType1;
            int StatRating = StatRatingInput(BuffData.eBuffType1);
            if (StatRating == 5)
            {
                ApplyBuff(BuffData.eBuffType1, BuffData.BuffValue1);
            }
            else
            {
                for (int i = 0; i < ListBuff.Count; ++i)
                {
                    if (ListBuff[i].nStatRating >= 3)
                    {
                        Node = ListBuff[i];
                        break;
                    }
                }

                if (Node != null)
                    DelBuff(ref Node);

                // BuffData is a local copy of the passed struct, so shortening its time here does
                // not change the caller's data.
                BuffData.fBuffTime = BuffData.fBuffTime - (BuffData.fBuffTime * GetResistance(BuffData.eBuffType1));
                if (0 < BuffData.fBuffTime)
                {
                    ApplyBuff(BuffData.eBuffType1, BuffData.BuffValue1, false, BuffData.fBuffTime);
                    ListBuff.Add(new Buff_Node(nUID, Time.time, BuffData.fBuffTime, BuffData.eBuffType1, BuffData.BuffValue1, E_Buff_Type.NONE, 0.0f, StatRating));
                    StartCoroutine(CalculateBuffTime(nUID, Time.time, BuffData.fBuffTime));
                }
            }
            if (!BuffData.eBuffType2.Equals(E_Buff_Type.NONE))
            {
                nUID = (int)BuffData.eBuffType2;
                StatRating = StatRatingInput(BuffData.eBuffType2);
                if (StatRating == 5)
                {
                    ApplyBuff(BuffData.eBuffType2, BuffData.BuffValue2);
                }
                else
                {
                    Node = null;
                    for (int i = 0; i < ListBuff.Count; ++i)
                    {
                        if (ListBuff[i].nStatRating >= 3)
                        {
                            Node = ListBuff[i];
                            break;
                        }
                    }

                    if (Node != null)
                        DelBuff(ref Node);

                    BuffData.fBuffTime = BuffData.fBuffTime - (BuffData.fBuffTime * GetResistance(BuffData.eBuffType2));
                    if (0 < BuffData.fBuffTime)
                    {
                        ApplyBuff(BuffData.eBuffType2, BuffData.BuffValue2, false, BuffData.fBuffTime);
                        ListBuff.Add(new Buff_Node(nUID, Time.time, BuffData.fBuffTime, BuffData.eBuffType2, BuffData.BuffValue2, E_Buff_Type.NONE, 0.0f, StatRating));
                        StartCoroutine(CalculateBuffTime(nUID, Time.time, BuffData.fBuffTime));
                    }
                }
            }
        }
        else
        {
            Node = ListBuff.Find(item => item.nUID == nUID);
            if (Node != null)
            {
                Node.BeginTime = Time.time;
            }
            else
            {
                // 스탯 버프인데
                ApplyBuff(BuffData.eBuffType1, BuffData.BuffValue1);
                ApplyBuff(BuffData.eBuffType2, BuffData.BuffValue2);

                Node = new Buff_Node(nUID, Time.time, BuffData.fBuffTime, BuffData.eBuffType1, BuffData.BuffValue1, BuffData.eBuffType2, BuffData.BuffValue2, 0);
                ListBuff.Add(Node);
                if (0 < BuffData.fBuffTime)
                {
                    StartCoroutine(CalculateBuffTime(nUID, Time.time, BuffData.fBuffTime));
                }
            }
        }
        // On the non-zero byKind path this is the renewed or newly stored node.
        return Node;
    }

    /// <summary>
    /// 리턴값이 0이면 저항력 없음 , 1이면 0%지속시간됨
    /// </summary>
    public virtual float GetResistance(E_Buff_Type eBuffType)
    {
        // The base gives no resistance, so every effect keeps its full time unless a subclass
        // overrides this.
        return 0.0f;
    }

    //강도 3 : 지속 데미지 계열
    //강도 4 : CC기 계열
    //강도 5 : 강력함
    //강도 0 : 그 외
    private int StatRatingInput(E_Buff_Type eType)
    {
        // The rating decides how AddBuff stores an effect; any type not listed rates 0.
        switch (eType)
        {
            case E_Buff_Type.CP_POISON:
            case E_Buff_Type.CP_BURN:
            case E_Buff_Type.CP_SHOCK:
            case E_Buff_Type.CP_BLEED:
                {
                    //중독, 화상, 감전, 출혈
                    return 3;
                }
            case E_Buff_Type.CP_SLOW:
            case E_Buff_Type.CP_STUN:
            case E_Buff_Type.CP_MAEHOG:
            case E_Buff_Type.CP_FREEZ:
            case E_Buff_Type.CP_DOBAL:
                {
                    //슬로우, 스턴, 매혹, 냉각, 도발
                    return 4;
                }
            case E_Buff_Type.CP_NOCKBACK:
            case E_Buff_Type.CP_AIRBON:
                {
                    //넉백, 공중에뜸
                    return 5;
                }

        }

        return 0;
    }
    /// <summary>
    /// Removes only the first match; an nUID that is not present does nothing.
    /// </summary>
    public void DelBuff(int nUID)
    {
        Buff_Node Node = null;

        for (int i = 0; i < ListBuff.Count; ++i)
        {
            if (ListBuff[i].nUID == nUID)
            {
                Node = ListBuff[i];
                break;
            }
        }

        if (Node != null)
        {
            ListBuff.Remove(Node);
            ApplyBuff(Node.eBuffType1, Node.BuffValue1, true);
            ApplyBuff(Node.eBuffType2, Node.BuffValue2, true);
        }
    }
    /// <summary>
    /// Membership is not checked: the reverse ApplyBuff calls run even if Remove finds nothing, so
    /// pass only a node taken from ListBuff.
    /// </summary>
    public void DelBuff(ref Buff_Node Node)
    {
        ListBuff.Remove(Node);
        ApplyBuff(Node.eBuffType1, Node.BuffValue1, true);
        ApplyBuff(Node.eBuffType2, Node.BuffValue2, true);
    }
    public void CP_DeleteAll()
    {
        // Walks backwards so RemoveAt does not shift unvisited entries.
        for (int i = ListBuff.Count - 1; i >= 0; --i)
        {
            // Only nodes whose first buff type is at or above this value are removed, and only
            // their first type is reversed.
            if ((int)ListBuff[i].eBuffType1 >= 30001)
            {
                Buff_Node Node = ListBuff[i];
                ListBuff.RemoveAt(i);
                ApplyBuff(Node.eBuffType1, Node.BuffValue1, true);
            }
        }
    }

    /// <summary>
    /// 버프및 디버프를 삭제시켜줍니다.
    /// </summary>
    public void ClearBuff()
    {
        // Nodes keyed at or above the threshold are reversed for their first type only; every
        // other node goes through DelBuff and has both types reversed. After the loop ListBuff is
        // empty.
        for (int i = ListBuff.Count - 1; i >= 0; --i)
        {
            if (ListBuff[i].nUID >= 30001)
            {
                Buff_Node Node = ListBuff[i];
                ListBuff.RemoveAt(i);
                ApplyBuff(Node.eBuffType1, Node.BuffValue1, true);
            }
            else
            {
                Buff_Node Node = ListBuff[i];
                DelBuff(ref Node);
            }
        }
    }
    private void ApplyBuff(E_Buff_Type eBuffType, float BuffValue, bool bReverse = false, float _fTime = 0)
    {
        // Removal reuses the same switch with the value negated: an Attack_Up of 0.2 adds 0.2 when
        // applied and -0.2 when removed.
        if (bReverse)
            BuffValue = -BuffValue;

        switch (eBuffType)
        {
            case E_Buff_Type.Attack_Up:
                {
                    cBuff.fBufAttack += BuffValue;
                    // The cap applies only when adding; the later reversal subtracts the full
                    // value.
                    if (cBuff.fBufAttack > 1.0f)
                        cBuff.fBufAttack = 1.0f;
                }break;
            case E_Buff_Type.Defence_Up:
                {
                    cBuff.fBufDefence += BuffValue;
                    if (cBuff.fBufDefence > 1.0f)
                        cBuff.fBufDefence = 1.0f;
                } break;
            case E_Buff_Type.AttackSpeed_Up:
                {
                    cBuff.fBufAttackSpeed += BuffValue;
                } break;
            case E_Buff_Type.MoveSpeed_Up:
                {
                    cBuff.fBufMoveSpeed += BuffValue;
                } break;
            case E_Buff_Type.Damage_Drop:
                {
                    cBuff.fBuffDamageDrop += BuffValue;
                } break;
            case E_Buff_Type.RecoverHP_Up:
                {
                    cBuff.fBufRecovery += BuffValue;
                } break;
            case E_Buff_Type.MaxHP_Up:
                {
                    cBuff.fBufHP += BuffValue;
                } break;

            // A counter rather than a flag, so overlapping super armor buffs need one removal each
            // before it drops to zero.
            case E_Buff_Type.Superarmor:
                {
                    if (bReverse)
                        cBuff.nSuperArmor--;
                    else
                        cBuff.nSuperArmor++;
                }break;
            case E_Buff_Type.Invincibility:
                {
                    if (bReverse)
                        cBuff.nInvincibility--;
                    else
                    {
                        // Gaining invincibility also strips the listed status effects and starts
                        // the blink, which stops when the counter returns to zero.
                        cBuff.nInvincibility++;
                        CP_DeleteAll();                        
                        StartCoroutine(InvincibilityRoutine());
                    }
                }break;
            case E_Buff_Type.Critical_Up:
                {
                    cBuff.fBufCritical += BuffValue;
                }break;
            case E_Buff_Type.HPRecover:
                {
                    // Heals once and is not undone; for example, MaxHp 1000 and value 0.15 heal
                    // 150, truncated to int.
                    if (!bReverse)
                        HPChange((int)(MaxHp * BuffValue), false, true);
                }break;
            case E_Buff_Type.AngerCharge:
                {
                    // Runs on removal too, with the negated value, so a stored anger charge is
                    // taken back when its node is deleted.
                    AngerChange((int)BuffValue, false, true);
                }break;
            case E_Buff_Type.ResetCoolTime:
            {
                if (!bReverse)
                    ResetCoolTime();
            }break;
            //----------------------------------------------------------------
            case E_Buff_Type.CP_POISON:
                {
                    if (bReverse)
                    {
                        // CancelInvoke by name stops every pending StatCheck call, including one
                        // started by a different status.
                        CancelInvoke("StatCheck");
                        cBuff.nDamageStat = 0;
                        cBuff.eAttribute = E_Attribute.NON;
                        ColorChange(CP_ColorType.Normal);
                    }
                    else
                    {
                        // StatCheck then runs every half second for poison and bleed, and every
                        // second for burn and shock.
                        InvokeRepeating("StatCheck", 0.5f, 0.5f);
                        cBuff.nDamageStat = 1;
                        cBuff.eAttribute = E_Attribute.POISON;
                        // The status number set just above doubles as the CP_ColorType passed to
                        // ColorChange, along with the effect time.
                        ColorChange((CP_ColorType)cBuff.nDamageStat, _fTime);
                    }
                }break;
            case E_Buff_Type.CP_BURN:
                {
                    if (bReverse)
                    {
                        CancelInvoke("StatCheck");
                        cBuff.nDamageStat = 0;
                        cBuff.eAttribute = E_Attribute.NON;
                        ColorChange(CP_ColorType.Normal);
                    }
                    else
                    {
                        InvokeRepeating("StatCheck", 1.0f, 1.0f);
                        cBuff.nDamageStat = 2;
                        cBuff.eAttribute = E_Attribute.BURN;
                        ColorChange((CP_ColorType)cBuff.nDamageStat, _fTime);
                    }
                }break;
            case E_Buff_Type.CP_SHOCK:
                {
                    if (bReverse)
                    {
                        CancelInvoke("StatCheck");
                        cBuff.nDamageStat = 0;
                        cBuff.eAttribute = E_Attribute.NON;
                        ColorChange(CP_ColorType.Normal);
                    }
                    else
                    {
                        InvokeRepeating("StatCheck", 1.0f, 1.0f);
                        cBuff.nDamageStat = 3;
                        cBuff.eAttribute = E_Attribute.SHOCK;
                        ColorChange((CP_ColorType)cBuff.nDamageStat, _fTime);
                    }
                }break;
            case E_Buff_Type.CP_BLEED:
                {
                    if (bReverse)
                    {
                        CancelInvoke("StatCheck");
                        cBuff.nDamageStat = 0;
                        // Bleed lowers recovery by 0.2 while active and adds it back here.
                        cBuff.fBufRecovery += 0.2f;
                        ColorChange(CP_ColorType.Normal);
                    }
                    else
                    {
                        InvokeRepeating("StatCheck", 0.5f, 0.5f);
                        cBuff.nDamageStat = 4;
                        cBuff.fBufRecovery -= 0.2f;
                        cBuff.eAttribute = E_Attribute.NON;
                        ColorChange((CP_ColorType)cBuff.nDamageStat, _fTime);
                    }
                }break;
            //----------------------------------------------------------------
            case E_Buff_Type.CP_NOCKBACK:
                {
                    // Super armor blocks the knockback; the value is passed to ExcuteKnockback as
                    // its degree.
                    if (cBuff.nSuperArmor > 0) return;
                    StartCoroutine(ExcuteKnockback(BuffValue));
                }break;
            case E_Buff_Type.CP_AIRBON:
                {
                    if (cBuff.nSuperArmor > 0) return;
                    // Airborne is also skipped while nControlStat is 4.
                    if (cBuff.nControlStat == 4) return;
                    StartCoroutine(ExcuteAirBon(BuffValue));
                }break;
            //----------------------------------------------------------------
            case E_Buff_Type.CP_SLOW:
                {
                    if (bReverse)
                    {
                        ControlStatCheck(bReverse);
                        cBuff.nControlStat = 0;
                        cBuff.eAttribute = E_Attribute.NON;
                        ColorChange(CP_ColorType.Normal);
                    }
                    else
                    {
                        cBuff.eAttribute = E_Attribute.WIND;
                        // The attribute is set even under super armor, so hit effects still
                        // change, but the control state and tint are applied only without it.
                        if (cBuff.nSuperArmor == 0)
                        {
                            // The control state is the buff type's integer value minus 30006, so
                            // each control type gets its own number; ControlStatCheck runs after
                            // it is set when applying and before it is cleared when removing.
                            cBuff.nControlStat = (int)eBuffType - 30006;
                            ControlStatCheck(bReverse);
                            ColorChange(CP_ColorType.Slow,_fTime);
                        }
                    }
                }break;
            case E_Buff_Type.CP_STUN:
                {
                    if (bReverse)
                    {
                        ControlStatCheck(bReverse);
                        cBuff.nControlStat = 0;
                    }
                    else
                    {
                        cBuff.nControlStat = (int)eBuffType - 30006;
                        ControlStatCheck(bReverse);
                    }
                }break;
            case E_Buff_Type.CP_MAEHOG:
                {
                    if (bReverse)
                    {
                        ControlStatCheck(bReverse);
                        cBuff.nControlStat = 0;
                        cBuff.fBufDefence += 0.1f;
                    }
                    else
                    {
                        cBuff.nControlStat = (int)eBuffType - 30006;
                        ControlStatCheck(bReverse);
                        // Defence drops by 0.1 during this state and is restored when it is
                        // removed.
                        cBuff.fBufDefence -= 0.1f;
                    }
                }break;
            case E_Buff_Type.CP_FREEZ:
                {
                    if (bReverse)
                    {
                        ControlStatCheck(bReverse);
                        cBuff.eAttribute = E_Attribute.NON;
                        cBuff.nControlStat = 0;
                        ColorChange(CP_ColorType.Normal);
                    }
                    else
                    {
                        cBuff.eAttribute = E_Attribute.WATER;
                        if (cBuff.nSuperArmor == 0)
                        {
                            cBuff.nControlStat = (int)eBuffType - 30006;
                            ControlStatCheck(bReverse);
                            ColorChange(CP_ColorType.Freez,_fTime);
                        }
                    }
                }break;
            case E_Buff_Type.CP_DOBAL:
                {
                    if (bReverse)
                    {
                        ControlStatCheck(bReverse);
                        cBuff.nControlStat = 0;
                    }
                    else
                    {
                        cBuff.nControlStat = (int)eBuffType - 30006;
                        ControlStatCheck(bReverse);
                    }
                }break;
        }
    }
    /// <summary>
    /// Toggles visibility every 0.2s while nInvincibility is positive, then leaves the renderers
    /// fully visible.
    /// </summary>
    private IEnumerator InvincibilityRoutine()
    {
        bool show = true;
        while (true)
        {
            if (cBuff.nInvincibility <= 0) break;
            show = !show;
            Show(show);
            yield return new WaitForSeconds(0.2f);
        }
        Show(true);
    }
    protected void Show(bool show)
    {
        // Changes only alpha, so any tint from SetColorBody stays in place.
        float Alpha = show ? 1 : 0;
        for (int i = 0; i < spRender.Length; ++i)
        {
            Color Alp = spRender[i].color;
            Alp.a = Alpha;
            spRender[i].color = Alp;
        }
    }
    protected void SetColorBody(Color color)
    {
        for (int i = 0; i < spRender.Length; ++i)
        {
            // Replaces the whole colour, alpha included.
            spRender[i].color = color;
        }
    }
    protected void SetAlphaBody(float Alpha)
    {
        for (int i = 0; i < spRender.Length; ++i)
        {
            Color Alp = spRender[i].color;
            Alp.a = Alpha;
            spRender[i].color = Alp;
        }
    }
    public virtual void SetBackMove(bool bBackMove)
    {
        this.bBackMove = bBackMove;
    }
    public bool IsBackMove()
    {
        return bBackMove;
    }
    public virtual void ResetCoolTime()
    {

    }
    public virtual void AngerChange(int nChageAnger, bool Smooth = true, bool effect = false)
    {
    }
    /// <summary>
    /// Clamps to 0..nMaxHp; for example, hp 90 of 100 plus 30 gives 100, and minus 120 gives 0.
    /// Smooth and effect are unused in the base.
    /// </summary>
    public virtual void HPChange(int nChangeHP, bool Smooth = true, bool effect = false)
    {
        nHp += nChangeHP;
        nHp = Mathf.Clamp(nHp, 0, nMaxHp);
    }
    protected virtual void StatCheck()
    {
    }
    protected virtual void CalculateSpeed()
    {
    }
    protected virtual IEnumerator ExcuteKnockback(float Degree)
    {
        yield return null;
    }
    protected virtual IEnumerator ExcuteAirBon(float Degree)
    {
        yield return null;
    }
    protected virtual void ControlStatCheck(bool bReverse)
    {
    }
    protected virtual void ColorChange(CP_ColorType colorType,float _fTime = 0)
    {
    }
    public float EffectScaleFunc(int _nType = 1)
    {
        // Each chain takes the first threshold either side of the hit box is under, so the smaller
        // side decides; for example, size (3, 0.8) gives 0.5 for type 0 and 1.2 for type 1. Any
        // other type returns 1.0.
        switch (_nType)
        {
            case 0:
                if (HitCollider.size.x < 0.5 || HitCollider.size.y < 0.5)
                {
                    return 0.3f;
                }
                else if (HitCollider.size.x < 1 || HitCollider.size.y < 1)
                {
                    return 0.5f;
                }
                else if (HitCollider.size.x < 1.5 || HitCollider.size.y < 1.5)
                {
                    return 0.7f;
                }
                else if (HitCollider.size.x < 2 || HitCollider.size.y < 2)
                {
                    return 1.0f;
                }
                else
                {
                    return 1.5f;
                }
            case 1:
                if (HitCollider.size.x < 0.5 || HitCollider.size.y < 0.5)
                {
                    return 1;
                }
                else if (HitCollider.size.x < 1 || HitCollider.size.y < 1)
                {
                    return 1.2f;
                }
                else if (HitCollider.size.x < 1.5 || HitCollider.size.y < 1.5)
                {
                    return 1.5f;
                }
                else if (HitCollider.size.x < 2 || HitCollider.size.y < 2)
                {
                    return 2.0f;
                }
                else
                {
                    return 2.5f;
                }
            default:
                return 1.0f;
        }
    }
    public void StatDownFunc()
    {
        // Spawns a fixed effect scaled on x and y by the type 1 factor from the hit box size.
        float scale = EffectScaleFunc(1);

        Vector3 vec3 = new Vector3(scale, scale, 1);
        Effect_Movement ef = EffectMgr.GetStorageEffect(31104, MyTransform).GetComponent<Effect_Movement>();
        ef.transform.localScale = vec3;
    }
    //----------------------------------------------------------------
    public void StockCPEffect(E_Buff_Type eBuffType)
    {
        // Passes the effect ids used by each status type to EffectMgr.StockEffect; MAEHOG, DOBAL
        // and types not listed pass none.
        switch (eBuffType)
        {
            case E_Buff_Type.CP_POISON:         //맹독버프
                {
                    EffectMgr.StockEffect(32005);
                    EffectMgr.StockEffect(30101);
                }break;
            case E_Buff_Type.CP_BURN:           //화상버프
                {
                    EffectMgr.StockEffect(32001);
                    EffectMgr.StockEffect(30201);
                }break;
            case E_Buff_Type.CP_SHOCK:          //감전버프
                {
                    EffectMgr.StockEffect(32004);
                    EffectMgr.StockEffect(30301);
                }break;
            case E_Buff_Type.CP_BLEED:          //출혈버프
                {
                    EffectMgr.StockEffect(30401);
                }break;
            //----------------------------------------------------------------
            case E_Buff_Type.CP_NOCKBACK:       //넉백
                {
                    EffectMgr.StockEffect(31101);
                }break;
            case E_Buff_Type.CP_AIRBON:         //공중에 뜸
                {
                    EffectMgr.StockEffect(31104);
                }break;
            case E_Buff_Type.CP_SLOW:           //슬로우
                {
                    EffectMgr.StockEffect(32003);
                    EffectMgr.StockEffect(31103);
                }break;
            case E_Buff_Type.CP_STUN:           //기절
                {
                    EffectMgr.StockEffect(31102);
                }break;
            case E_Buff_Type.CP_MAEHOG:         //매혹
                {
                }break;
            case E_Buff_Type.CP_FREEZ:          //동빙
                {
                    EffectMgr.StockEffect(32002);
                    EffectMgr.StockEffect(30501);
                }break;
            case E_Buff_Type.CP_DOBAL:          //도발
                {
                }break;
        }
    }
    //----------------------------------------------------------------
    public virtual bool IsSkillUse()
    {
        return false;
    }
    private IEnumerator Pull(Vector3 targetPos)
    {
        // Does nothing under super armor or while IsSkillUse is true; the base IsSkillUse returns
        // false.
        if (cBuff.nSuperArmor > 0) yield break;
        if (IsSkillUse()) yield break;

        // The target's z is not a position here but the stopping tolerance on x.
        float deviation = targetPos.z;
        float gap = targetPos.x - MyTransform.position.x;

        // The pull must finish within 0.2s; the loop also ends once the x gap is within the
        // tolerance.
        float lastTime = 0.2f;                // 해당시간 안에 이동이 끝나게할것
        while (Mathf.Abs(gap) > deviation)          // 최소이동량
        {
            yield return new WaitForEndOfFrame();

            gap = targetPos.x - MyTransform.position.x;
            // Each frame covers the gap spread over the frames left, and multiplying by
            // 1/deltaTime turns that into speed; for example, gap 2, 0.2s left and 0.02s frames
            // give count 10, dist 0.2 and 10 added to DirMoveException.x.
            float count = lastTime / Time.deltaTime;
            float dist = gap / count;

            float recov = 1 / Time.deltaTime;     // 보정 (60fps 기준) 
            DirMoveException.x += (dist * (GetInvert() ? recov : -recov));

            lastTime -= Time.deltaTime;
            if (lastTime <= 0) break;
        }
    }

    public void Buble(bool big)
    {
        // Only the first call starts the routine; later calls add pulses that keep it expanding.
        if (bubleCnt <= 0)
            StartCoroutine(BubleRoutine(big));
        bubleCnt++;
    }
    private IEnumerator BubleRoutine(bool big)
    {
        // The base size is taken from y when the routine starts and written back to x with the
        // current sign, while z is always set to 1.
        float standScale = MyTransform.localScale.y;
        float changeScale = 0;
        float speed;
        float expandScale;

        // A big bubble grows 0.0175 at 0.4 per second and a small one 0.05 at 1.1 per second, each
        // reaching its peak in about 0.045s.
        if (big)
        {
            speed = 0.4f;
            expandScale = 0.0175f;
        }
        else
        {
            speed = 1.1f;
            expandScale = 0.05f;
        }
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (bubleCnt > 0)
            {
                changeScale += Time.deltaTime * speed;
                // At the peak it holds 0.05s and uses up one pulse; with pulses left it stays at
                // the peak, otherwise it starts shrinking.
                if (changeScale >= expandScale)
                {
                    changeScale = expandScale;
                    yield return new WaitForSeconds(0.05f);
                    bubleCnt--;
                }
                if (MyTransform.localScale.x < 0)
                    MyTransform.localScale = new Vector3(-standScale - changeScale, standScale + changeScale, 1);
                else
                    MyTransform.localScale = new Vector3(standScale + changeScale, standScale + changeScale, 1);
            }
            else
            {
                // Shrinks at the same speed and ends once the extra scale reaches zero; the scale
                // is written once more after the loop.
                changeScale -= Time.deltaTime * speed;
                if (MyTransform.localScale.x < 0)
                    MyTransform.localScale = new Vector3(-standScale - changeScale, standScale + changeScale, 1);
                else
                    MyTransform.localScale = new Vector3(standScale + changeScale, standScale + changeScale, 1);

                if (changeScale <= 0)
                {
                    changeScale = 0;
                    break;
                }
            }
        }
        if (MyTransform.localScale.x < 0)
            MyTransform.localScale = new Vector3(-standScale - changeScale, standScale + changeScale, 1);
        else
            MyTransform.localScale = new Vector3(standScale + changeScale, standScale + changeScale, 1);
    }

    //----------------------------------------------------------------

    public void AMTSetValue(int ID, float Value)
    {
        // Skips the whole update when animator[0] already holds the value; only animators with a
        // controller are written.
        if (animator[0].GetFloat(ID) == Value) return;

        for (int i = 0; i < animator.Length; ++i)
        {
            if (animator[i].runtimeAnimatorController)
            {
                animator[i].SetFloat(ID, Value);
            }
        }
    }
    public void AMTSetValue(int ID, int Value)
    {
        if (animator[0].GetInteger(ID) == Value) return;

        for (int i = 0; i < animator.Length; ++i)
        {
            if (animator[i].runtimeAnimatorController)
            {
                animator[i].SetInteger(ID, Value);
            }
        }
    }
    public void AMTSetValue(int ID, bool Value)
    {
        if (animator[0].GetBool(ID) == Value) return;

        for (int i = 0; i < animator.Length; ++i)
        {
            if (animator[i].runtimeAnimatorController)
            {
                animator[i].SetBool(ID, Value);
            }
        }
    }
    /// <summary>
    /// Triggers have no change check, so every call fires them again.
    /// </summary>
    public void AMTSetValue(int ID)
    {
        for (int i = 0; i < animator.Length; ++i)
        {
            if (animator[i].runtimeAnimatorController)
            {
                animator[i].SetTrigger(ID);
            }
        }
    }
    public void AMTSetSpeed(float Speed)
    {
        // Speed is set even on animators without a controller.
        if (animator[0].speed == Speed) return;

        for (int i = 0; i < animator.Length; ++i)
        {
            animator[i].speed = Speed;
        }
    }


    public float AMTGetFloat(int ID)
    {
        return animator[0].GetFloat(ID);
    }
    public int AMTGetInteger(int ID)
    {
        return animator[0].GetInteger(ID);
    }
    public bool AMTGetBool(int ID)
    {
        return animator[0].GetBool(ID);
    }


    public bool IsAMTCurrentState(int ID)
    {
        // Compares the full path hash of the current state on layer 0 of animator[0].
        return animator[0].GetCurrentAnimatorStateInfo(0).fullPathHash == ID;
    }
    public int GetAMTCurrentState()
    {
        return animator[0].GetCurrentAnimatorStateInfo(0).fullPathHash;
    }
    public float GetAMTLength()
    {
        return animator[0].GetCurrentAnimatorStateInfo(0).length;
    }
    public float GetAMTNormalizedTime()
    {
        return animator[0].GetCurrentAnimatorStateInfo(0).normalizedTime;
    }   

    //----------------------------------------------------------------

    #endregion

    public override void OnDestroy()
    {
        // Drops references and clears sprites after the base cleanup; any method here that uses
        // them afterwards would throw.
        base.OnDestroy();

        cBuff = null;

        EffectMgr = null;
        MyTransform = null;

        HitCollider = null;

        for (int i = 0; i < spRender.Length; ++i)
        {
            if (spRender[i] != null)
                spRender[i].sprite = null;
        }
        spRender = null;
        animator = null;

        ListBuff = null;
    }
    public override void Dispose()
    {
        // Only empties the buff list; stat changes in cBuff are not reversed here.
        if (null != ListBuff) ListBuff.Clear();
    }    
}
