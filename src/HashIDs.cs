/*
 * Caches Animator hashes for parameter names and state paths, plus a combined layer mask, in
 * static fields. This lets other code compare or set animator values by int instead of hashing
 * strings each time. Every field stays 0 until Setting runs, so Setting must be called before any
 * lookup. Running it again produces the same values.
 */
using UnityEngine;

public static class HashIDs
{
    /// <summary>
    /// Parameter hashes, filled in Setting from bare parameter names such as "MoveSpeed".
    /// </summary>
    public static int fMoveSpeed;
    public static int fAggro;
    public static int bFristJump;
    public static int bDrop;
    public static int nSkillIndex;
    public static int bAttackBtn;
    public static int bAvoidBtn;
    public static int nLevelSkill_1;
    public static int nLevelSkill_2;
    public static int nLevelSkill_3;
    public static int bLoading;
    public static int bLoop;

    /// <summary>
    /// Full-path state hashes. Setting prefixes the layer and any sub-state machine, as in "Base
    /// Layer.Attack.Stand By", so each matches only a hash built from the same full path.
    /// </summary>
    public static int Idle;
    public static int StandBy;
    public static int Death;
    public static int Destroy;
    public static int DownJump;
    public static int DoubleJump;
    public static int JumpAttack;
    public static int Avoid_1;
    public static int Avoid_2;
    public static int Landing;
    public static int Damage_1;
    public static int Damage_2;
    public static int KnockedOut;
    public static int KnockDown;
    public static int Stand;
    public static int LobbyStop;

    public static int Attack1;
    public static int Attack2;
    public static int Attack3;
    public static int Attack4;
    public static int Attack5;
    public static int Attack6;
    public static int CounterAttack;
	/// <summary>
	/// Its length sets how many skill state hashes Setting computes.
	/// </summary>
	public static int[] Skill = new int[4];
    public static int Extinction;
    public static int Crash;

    public static int Hit;

    public static int LayerMask_Wall;

    // TalkBox.SetFace 얼굴 번호: 1 안내원 (레나)
    public const int GUIDE = 1;

    public static void Setting()
    {
        fMoveSpeed = Animator.StringToHash("MoveSpeed");
        fAggro = Animator.StringToHash("Aggro");
        bFristJump = Animator.StringToHash("FristJump");
        bDrop = Animator.StringToHash("Drop");
        nSkillIndex = Animator.StringToHash("SkillIndex");
        bAttackBtn = Animator.StringToHash("AttackBtn");
        bAvoidBtn = Animator.StringToHash("AvoidBtn");
        nLevelSkill_1 = Animator.StringToHash("LevelSkill1");
        nLevelSkill_2 = Animator.StringToHash("LevelSkill2");
        nLevelSkill_3 = Animator.StringToHash("LevelSkill3");
        bLoading = Animator.StringToHash("Loading");
        bLoop = Animator.StringToHash("Loop");


        // StringToHash does not check that a state exists, so a path that differs by one character
        // gives a different hash with no error.
        Idle = Animator.StringToHash("Base Layer.Idle");
        StandBy = Animator.StringToHash("Base Layer.Attack.Stand By");
        Death = Animator.StringToHash("Base Layer.Death");
        Destroy = Animator.StringToHash("Base Layer.Destroy");
        DownJump = Animator.StringToHash("Base Layer.DownJump");
        DoubleJump = Animator.StringToHash("Base Layer.DoubleJump");
        JumpAttack = Animator.StringToHash("Base Layer.Attack.JumpAttack");
        Avoid_1 = Animator.StringToHash("Base Layer.Skill.Avoid_1");
        Avoid_2 = Animator.StringToHash("Base Layer.Skill.Avoid_2");
        Landing = Animator.StringToHash("Base Layer.Landing");
        Damage_1 = Animator.StringToHash("Base Layer.State.Damage_1");
        Damage_2 = Animator.StringToHash("Base Layer.State.Damage_2");
        KnockedOut = Animator.StringToHash("Base Layer.State.KnockedOut");
        KnockDown = Animator.StringToHash("Base Layer.State.KnockDown");
        Stand = Animator.StringToHash("Base Layer.State.Stand");
        LobbyStop = Animator.StringToHash("Base Layer.LobbyStop");

        Attack1 = Animator.StringToHash("Base Layer.Attack.Attack1");
        Attack2 = Animator.StringToHash("Base Layer.Attack.Attack2");
        Attack3 = Animator.StringToHash("Base Layer.Attack.Attack3");
        Attack4 = Animator.StringToHash("Base Layer.Attack.Attack4");
        Attack5 = Animator.StringToHash("Base Layer.Attack.Attack5");
        Attack6 = Animator.StringToHash("Base Layer.Attack.Attack6");
        CounterAttack = Animator.StringToHash("Base Layer.Skill.CounterAttack");

        // Index i holds Skill_(i+1), so with 4 slots the paths run from "Base Layer.Skill.Skill_1"
        // to "Base Layer.Skill.Skill_4".
        for (int i = 0; i < Skill.Length; i++)
        {
            Skill[i] = Animator.StringToHash("Base Layer.Skill.Skill_" + (i+1));
        }
        // These three are hashed from bare names without the layer path, unlike the states above.
        Extinction = Animator.StringToHash("Extinction");
        Crash = Animator.StringToHash("Crash");
        Hit = Animator.StringToHash("Hit");

        // Produces one bitmask with the bits of both the MonsterWall and Ground layers set.
        LayerMask_Wall = LayerMask.GetMask("MonsterWall", "Ground");
    }
}
