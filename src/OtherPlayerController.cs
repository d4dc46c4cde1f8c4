/*
 * Runs the local side of a one-on-one PvP match between the local player and the object tagged
 * PlayerOther, which may be a bot. Awake positions both fighters, bans their control and routes
 * seven server message types into ReceivePvP_Move. Start sends the ready request, and the server's
 * start reply runs PvpFight, which lifts the bans, then starts either the bot or MyPlayerMove and
 * the match timer. While the match runs, the handler replays the opponent's moves, actions, hits
 * and card skills. A fight-result or time-over message ends the match through PvpWinLose or
 * PvpTimeOver, and PvpWinLose finishes with PvpResult. OnDestroy clears the same seven
 * registrations.
 */
using System.Collections;
using System.Linq;
using FenneVo;
using UnityEngine;

public class OtherPlayerController : MonoBehaviour
{
    InterfaceMgr cInterfaceMgr;
    CharacterMovement OtherPlayerMovement;
    CharacterMovement PlayerMovement;

    /// <summary>
    /// Set from the server's fight result and read by PvpWinLose to pick the win or lose banner.
    /// </summary>
    bool bWinLose;
    /// <summary>
    /// When true, PvpWinLose skips the KO banner and its one-second wait.
    /// </summary>
    bool bTimeOverWinLose;

    public Transform LeftPosition;
    public Transform RigthPosition;
    public AudioClip BgmSound;

    /// <summary>
    /// The last horizontal input that was sent. MyPlayerMove sends a position only when the input
    /// differs from this value.
    /// </summary>
    float playerDir;
    /// <summary>
    /// The match length passed to the timer, also stored as the play time when a time-over happens.
    /// </summary>
    int _limitTime = 99;

    void Awake ()
    {
        cInterfaceMgr = InterfaceMgr.Instance;
        OtherPlayerMovement = GameObject.FindWithTag("PlayerOther").GetComponent<CharacterMovement>();
        PlayerMovement = CharacterMovement.Gamer;
		
        // A bot opponent gets auto skills and a PvpAutoBot driving its movement, and stays banned
        // until PvpFight releases it.
        if( OtherPlayerMovement.IsBot( ) )
        {
            OtherPlayerMovement.cBuff.bAutoSkill = true;
            PvpAutoBot pa = GameObject.FindWithTag("PlayerOther").AddComponent<PvpAutoBot>();
            pa.thisMovement = OtherPlayerMovement;
            OtherPlayerMovement.SetControlBan(1);
        }
        // The local player also stays banned until PvpFight lifts the ban after the fight banner.
        PlayerMovement.SetControlBan(1);
		
        // leftRight decides which spawn point each fighter takes, and each fighter faces the
        // other.
        if( CharacterStorage.Current.leftRight )
        {
            PlayerMovement.MustFlip(1);
            OtherPlayerMovement.MustFlip(-1);

            PlayerMovement.MyTransform.position = LeftPosition.position;
            OtherPlayerMovement.MyTransform.position = RigthPosition.position;
        }
        else
        {
            PlayerMovement.MustFlip(-1);
            OtherPlayerMovement.MustFlip(1);

            PlayerMovement.MyTransform.position = RigthPosition.position;
            OtherPlayerMovement.MyTransform.position = LeftPosition.position;
        }
		
        if( BgmSound != null )
            SoundMgr.Instance.PlayBgm( BgmSound );

        #region PVP server
        // All seven types share one handler, which switches on message.type.
        NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.PVP_START, this.ReceivePvP_Move );
        NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.POSITION_SYNC, this.ReceivePvP_Move );
        NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.ACTION, this.ReceivePvP_Move );
        NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.ATTACK_HIT, this.ReceivePvP_Move );
        NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.MONSTERCARD_ACTION, this.ReceivePvP_Move );
        NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.PVP_FIGHT_RESULT, this.ReceivePvP_Move );
        NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.PVP_TIMEOVER_SC, this.ReceivePvP_Move );
        #endregion
    }	
	
    // Use this for initialization
    public void Start ()
    {
        cInterfaceMgr.SendMessage( "ImgDestroy", SendMessageOptions.DontRequireReceiver );
		
        CharacterMovement.Gamer.ApplyAfterInGame( );
        OtherPlayerMovement.ApplyAfterInGame( );
		
        OtherPlayerMovement.BodyCollider.gameObject.layer = 24;

        // The server answers this request with PVP_START, and that reply is what begins the fight.
        SendPvpReady();
    }

    void SetOtherPlayerMove( Vector2 pos )
    {
        // The horizontal direction is packed in the fourth decimal of y. For y = 1.2342 the
        // rounded value is 12342, the last digit 2 minus 1 gives 1 (right), and digits 0 and 1
        // give -1 and 0.
        float PosValue = Mathf.Round( Mathf.Abs( pos.y ) * 10000 );
        int dir = ( (int)(PosValue % 10) ) - 1; // -1 == left, 1 == right
        OtherPlayerMovement.RemoteDirMove.x = dir;
		
        if( !OtherPlayerMovement.bNotMove )
        {
            Vector2 Gap = pos - (Vector2)OtherPlayerMovement.MyTransform.position;
            Vector2 GapAbs = new Vector2( Mathf.Abs( Gap.x ), Mathf.Abs( Gap.y ) );

            Vector2 MyTransPos = (Vector2)OtherPlayerMovement.MyTransform.position;

            // A gap under one unit snaps x. A larger gap is spread over frames by Interpolation.
            if( GapAbs.x < 1.0f )
            {
                MyTransPos.x = pos.x;
            }
            else
            {
                // Starting by name lets this stop any interpolation still running before the new
                // one begins.
                StopCoroutine( "Interpolation" );
                StartCoroutine( "Interpolation", new InterpolationInfo( OtherPlayerMovement.MyTransform, Gap.x ) );
                InterfaceMgr.Instance.SetNetWorkSate( );
			
            }
			
            // The vertical position is left alone while the opponent is in its FristJump state,
            // and otherwise changes only when it is off by more than 0.2.
            if( !OtherPlayerMovement.bFristJump )
            {
                if( GapAbs.y > 0.2f )
                {
                    MyTransPos.y = pos.y;
                }
            }
			
            // In the interpolation case x is written back unchanged here, and the coroutine then
            // adds the gap in steps.
            OtherPlayerMovement.MyTransform.position = MyTransPos;
        }
    }

    IEnumerator Interpolation( InterpolationInfo interInfo )
    {
        int InterplationFrame = 20;
        // The gap is added as 20 equal relative steps, one per end of frame. A gap of 3 moves 0.15
        // per frame.
        float splitGap = interInfo.gapX / InterplationFrame;
        int i = 0;
		
        while( i < InterplationFrame )
        {
            Vector3 pos = interInfo.transform.position;
            pos.x += splitGap;
            interInfo.transform.position = pos;

            yield return new WaitForEndOfFrame( );
            ++i;
        }
    }

    IEnumerator MyPlayerMove()
    {
        while ( true )
        {
            // Sends the position only when the horizontal input changes, not every frame.
            if( playerDir != PlayerMovement.DirMove.x )
            {
                int dir = 0;
                if( PlayerMovement.DirMove.x > 0.0f )
                {
                    dir = 1;
                }
                else if( PlayerMovement.DirMove.x < 0.0f )
                {
                    dir = -1;
                }
				
                Vector2 pos = PlayerMovement.MyTransform.position;
                // Encodes the direction for SetOtherPlayerMove. y is cut to three decimals toward
                // zero, and then 0, 0.0001 or 0.0002 is added for left, none or right, away from
                // zero. Example: y = -1.23456 moving right gives -1.2342.
                int temp = (int)(pos.y * 1000);
                pos.y = temp / 1000.0f;
                if( pos.y >= 0 )
                    pos.y += 0.0001f + (0.0001f * dir);
                else
                    pos.y -= 0.0001f + (0.0001f * dir);
				
                NetworkScript.Instance.SendPositionSync ( pos );
				
                playerDir = PlayerMovement.DirMove.x;
            }
			
            yield return null;
        }
    }

    public void PvpResult()
    {
        // Stops the timer and position syncing before the stage-clear flow.
        cInterfaceMgr.PvpTimeCountStop( );
        StopCoroutine( "MyPlayerMove");
        GlobalController.Instance.StageClear( );
    }

    void ReceivePvP_Move( com.zalronix.p2.OneMessage message )
    {
        switch ( message.type )
        {
            #region PVP
            case com.zalronix.p2.OneMessage.Type.PVP_START :
                // Every case acts only on a successful result code.
                if( message.result.Equals( com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    StartCoroutine( PvpFight( ));
                    // Two souls are spent on every successful match start.
                    CharacterStorage.AddSoul(-2);
                }
                break;
            case com.zalronix.p2.OneMessage.Type.POSITION_SYNC :
                if( message.result.Equals( com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    SetOtherPlayerMove( new Vector2( message.positionSync.x, message.positionSync.y ) );
                }
                break;
            case com.zalronix.p2.OneMessage.Type.ACTION :
                if( message.result.Equals( com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    // A direction of 1 faces the opponent one way and any other value the other
                    // way. Flipping is then locked so the action plays in that facing.
                    OtherPlayerMovement.MustFlip( ( message.action.direction == 1 ) ? 1 : -1 );
                    OtherPlayerMovement.SetttingNotFlip();

                    switch( (FenneVo.E_Action_Index)message.action.actionID )
                    {
                        case E_Action_Index.ATTACK_1 :
                            OtherPlayerMovement.AMTSetPlay( HashIDs.Attack1);
                            break;
						
                        case E_Action_Index.ATTACK_2 :
                            OtherPlayerMovement.AMTSetPlay( HashIDs.Attack2);
                            break;

                        case E_Action_Index.ATTACK_3 :
                            OtherPlayerMovement.AMTSetPlay( HashIDs.Attack3);
                            break;

                        case E_Action_Index.ATTACK_4 :
                            OtherPlayerMovement.AMTSetPlay( HashIDs.Attack4);
                            break;

                        case E_Action_Index.ATTACK_5 :
                            OtherPlayerMovement.AMTSetPlay( HashIDs.Attack5);
                            break;

                        case E_Action_Index.ATTACK_6 :
                            OtherPlayerMovement.AMTSetPlay( HashIDs.Attack6);
                            break;

                        case E_Action_Index.JUMP_ATTACK :
                            OtherPlayerMovement.AMTSetPlay( HashIDs.JumpAttack);
                            break;

                        case E_Action_Index.COUNTER_ATTACK :
                            OtherPlayerMovement.SetSkillIndex( 7 );
                            OtherPlayerMovement.AMTSetPlay( HashIDs.CounterAttack);
                            break;

                        case E_Action_Index.COUNTER_BUFF :
                            StartCoroutine( OtherPlayerMovement.CreateSkill(8));
                            OtherPlayerMovement.AngerChange(200, true);
                            break;

                        case E_Action_Index.SKILL_1:
                        case E_Action_Index.SKILL_2:
                        case E_Action_Index.SKILL_3:
                            OtherPlayerMovement.SetSkillIndex( message.action.actionID );
                            // The Skill hash slot is the action id minus 9, so the enum values of
                            // these three actions decide which animation plays.
                            OtherPlayerMovement.AMTSetPlay( HashIDs.Skill[(int)message.action.actionID - 9]);
                            break;

                        case E_Action_Index.FINAL_STRIKE :
                            // While either fighter plays the Skill[3] state, this return leaves
                            // the whole handler and the strike is ignored.
                            if( PlayerMovement.GetAMTCurrentState() == HashIDs.Skill[ 3 ]
                                || OtherPlayerMovement.GetAMTCurrentState() == HashIDs.Skill[ 3 ] ) return;

                            // The option field holds the uid of the fighter who performs the
                            // strike.
                            if( message.action.option == (int)CharacterStorage.Current.uid1)
                            {
                                PlayerMovement.ExcuteFinalAttack( );
                            }
                            else
                            {
                                OtherPlayerMovement.ExcuteFinalAttack( );
                            }
                            break;

                        case E_Action_Index.AVOID :
                            if(message.action.option == 0)
                            {
                                OtherPlayerMovement.AMTSetValue( HashIDs.bAvoidBtn, false );
                            }
                            else
                            {
                                OtherPlayerMovement.AMTSetValue( HashIDs.bAvoidBtn, true );
                            }
                            break;

                        case E_Action_Index.DOWN :
                            OtherPlayerMovement.ExcuteDown( );
                            break;

                        case E_Action_Index.JUMP :
                        case E_Action_Index.DOUBLE_JUMP :
                            OtherPlayerMovement.DirMove.y = 1;
                            OtherPlayerMovement.JumpRutine( );
                            break;
                        case E_Action_Index.DOWN_JUMP :
                            OtherPlayerMovement.DirMove.y = -1;
                            OtherPlayerMovement.JumpRutine( );
                            break;

                        case E_Action_Index.COUNTER_EXCUTE :
                            OtherPlayerMovement.EffectMgr.GetStorageEffect( OtherPlayerMovement.AvoidID + 1, OtherPlayerMovement.MyTransform );
                            OtherPlayerMovement.EffectMgr.GetStorageEffect( (int)FenneVo.EffectPos.Ckeke, OtherPlayerMovement.MyTransform );
                            break;
                    }
                }
                break;
            case com.zalronix.p2.OneMessage.Type.ATTACK_HIT :
                if( message.result.Equals( com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    // A positive skill id also buffs the opponent. A non-positive id is negated,
                    // so the rest of the handler works with a positive id and no buff is added.
                    int skilId = message.attackHit.skillID;
                    if( skilId > 0 ) OtherPlayerMovement.AddBuff( skilId );
                    else skilId = -skilId;

                    OtherPlayerMovement.SetDamageFont( message.attackHit.damage );

                    // Turns the opponent toward the local player, who dealt the hit.
                    OtherPlayerMovement.MustFlip( PlayerMovement.MyTransform.position.x - OtherPlayerMovement.MyTransform.position.x );
                    OtherPlayerMovement.CheckAfterHit( );
                    OtherPlayerMovement.HPChange( -message.attackHit.damage, true );
                    OtherPlayerMovement.AngerChange( 100, true );

                    // The local attacker gains 6 anger per hit unless the skill is marked to
                    // ignore anger, while the opponent always gains 100.
                    if( !SkillData.IsAngerIgnore( skilId ) )
                    {
                        PlayerMovement.AngerChange( 6, true );
                    }

                    Vector2 pos = PlayerMovement.MyTransform.position;
                    pos.y += 0.5f;
                    OtherPlayerMovement.SetHitEffect( skilId, pos );

                    // The local player's trigger action for this skill is invoked with the
                    // opponent's transform.
                    System.Action< TriggerInfo > pvpHitAction = PlayerMovement.PvpTriggerCheck( skilId );

                    pvpHitAction.Call( new TriggerInfo( OtherPlayerMovement.MyTransform, true ) );

                    // Skill ids of 1000 or more give no life steal. For example, 200 damage at an
                    // HpAbsorbUp of 0.1 heals 20, cut to an int.
                    if( skilId < 1000 )
                        PlayerMovement.HPChange( (int)(message.attackHit.damage * PlayerMovement.PercentState.HpAbsorbUp), true );
                }
                break;
            case com.zalronix.p2.OneMessage.Type.MONSTERCARD_ACTION :
                if( message.result.Equals( com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    Vector2 vPos = new Vector2( message.monstercardAction.x, message.monstercardAction.y );
                    // Card actions start at id 14. An index outside the opponent's card list ends
                    // this case with no effect.
                    int idx = message.monstercardAction.actionID - 14;
                    if( idx < 0 || idx >= OtherPlayerMovement.MonsterCard.Count() )
                        break;

                    if( message.monstercardAction.direction == 0 )
                    {
                        OtherPlayerMovement.ExcuteCardSkill( vPos, idx, false );
                    }
                    else
                    {
                        OtherPlayerMovement.ExcuteCardSkill( vPos, idx, true );
                    }

                    if( message.monstercardAction.buff )
                    {
                        OtherPlayerMovement.ExcuteCardBuff( OtherPlayerMovement.MonsterCard[ idx ].BuffUID );
                    }
                }
                break;
            case com.zalronix.p2.OneMessage.Type.PVP_FIGHT_RESULT :
                if( message.result.Equals( com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    if( message.pvpFightResult.isWin )
                    {
                        bWinLose = true;
                        if( !OtherPlayerMovement.bDeath )
                        {
                            // SendDeath is unhooked from the opponent's DeathCall before the death
                            // is forced locally.
                            OtherPlayerMovement.DeathCall -= OtherPlayerMovement.SendDeath;
                            OtherPlayerMovement.SetDeath( );
                        }
                    }
                    else
                    {
                        bWinLose = false;
                    }

                    PlayerMovement.SetControlBan( 1 );

                    // An unearned result skips the KO banner, in the same way a time-over does.
                    if( message.pvpFightResult.isUnearned )
                    {
                        bTimeOverWinLose = true;
                    }

                    StartCoroutine( PvpWinLose( ) );
                }
                break;
            case com.zalronix.p2.OneMessage.Type.PVP_TIMEOVER_SC :
                if( message.result.Equals( com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    bTimeOverWinLose = true;
                    // Syncing and control stop at once, so nothing more is sent while the
                    // time-over flow runs.
                    StopCoroutine( "MyPlayerMove" );
                    PlayerMovement.SetControlBan( 1 );

                    StartCoroutine( PvpTimeOver( ) );
                }
                break;
            #endregion
        }
    }

    IEnumerator PvpFight( )
    {
        cInterfaceMgr.guide.SetActive( false );
        Instantiate( AssetManager.Load< GameObject >("PrefabSkill/UI/PvP_fight_1"), new Vector3( 0, -100, 0 ), Quaternion.identity );
        yield return new WaitForSeconds( 1.5f );
        PlayerMovement.SetControlBan(-1);
        if( OtherPlayerMovement.IsBot( ) )
        {
            PvpAutoBot.Level AiLevel;
            // The bot's level comes from the local winning count: 0–1 VeryEasy, 2–3 Easy, 4–5
            // Normal, 6–7 Hard, and 8 or more VeryHard. For example, a winning count of 5 gives
            // Normal.
            if( CharacterStorage.Current.winning < 2 )
            {
                AiLevel = PvpAutoBot.Level.VeryEasy;
            }
            else if( CharacterStorage.Current.winning < 4 )
            {
                AiLevel = PvpAutoBot.Level.Easy;
            }
            else if( CharacterStorage.Current.winning < 6 )
            {
                AiLevel = PvpAutoBot.Level.Normal;
            }
            else if( CharacterStorage.Current.winning < 8 )
            {
                AiLevel = PvpAutoBot.Level.Hard;
            }
            else
            {
                AiLevel = PvpAutoBot.Level.VeryHard;
            }
			
            OtherPlayerMovement.SetControlBan( -1 );
            // The message goes to every component on the opponent's object, which includes the
            // PvpAutoBot added in Awake.
            OtherPlayerMovement.SendMessage( "StartPvpAutoBot", AiLevel, SendMessageOptions.DontRequireReceiver );

        }
        else
        {
            // Started by name so that PvpResult and the time-over handler can stop it by the same
            // name. Bot matches never send positions.
            StartCoroutine( "MyPlayerMove" );
        }

        cInterfaceMgr.PvpTimeCountStart( _limitTime );
    }

    IEnumerator PvpWinLose( )
    {
        if( !bTimeOverWinLose )
        {
            Instantiate( AssetManager.Load< GameObject >("PrefabSkill/UI/PvP_ko"), new Vector3( 0, -100, 0 ), Quaternion.identity );

            yield return new WaitForSeconds( 1 );
        }

        if( bWinLose )
        {
            Instantiate( AssetManager.Load< GameObject >("PrefabSkill/UI/PvP_win"), new Vector3( 0, -100, 0 ), Quaternion.identity );
        }
        else
        {
            Instantiate( AssetManager.Load< GameObject >("PrefabSkill/UI/PvP_lose"), new Vector3( 0, -100, 0 ), Quaternion.identity );
        }

        yield return new WaitForSeconds( 1 );

        PvpResult();
    }

    IEnumerator PvpTimeOver()
    {
        InterfaceMgr.Instance.PvpTimeCountStop();
        // A time-over always records the full limit as the play time.
        GlobalController.InGamePlayTime = _limitTime;

        Instantiate( AssetManager.Load< GameObject >("PrefabSkill/UI/PvP_timeover"), new Vector3( 0, -100, 0 ), Quaternion.identity );
        yield return new WaitForSeconds( 1 );
        // Against a human, only the local HP percent is sent, such as 45 for 450 of 1000 HP.
        if( !CharacterStorage.OtherCharacter[0].bIsBot )
        {
            int nPerHP = (int)( (float)PlayerMovement.Hp / (float)PlayerMovement.MaxHp * 100 );
            NetworkScript.Instance.SendPVPTimeOverCS( nPerHP );
        }
        else
        {
            int nPerHP = (int)( (float)PlayerMovement.Hp / (float)PlayerMovement.MaxHp * 100 );
            int nPerHPBot = (int)( (float)OtherPlayerMovement.Hp / (float)OtherPlayerMovement.MaxHp * 100 );
            // Against a bot, both HP percents are compared locally, and one of three fixed codes
            // goes to the server for higher, lower or equal.
            if( nPerHP > nPerHPBot )
            {
                NetworkScript.Instance.SendPVPTimeOverCS( 200 );
            }
            else if( nPerHP < nPerHPBot )
            {
                NetworkScript.Instance.SendPVPTimeOverCS( 300 );
            }
            else
            {
                NetworkScript.Instance.SendPVPTimeOverCS( 400 );
            }
        }
    }

    void SendPvpReady( )
    {
        NetworkScript.Instance.SendPVPReady( );
        // Clears the HP bar's smoothing callback. The guide stays visible until PvpFight hides it.
        cInterfaceMgr.HpBar.OnEndSmoothChage = null;
        cInterfaceMgr.guide.SetActive( true );
    }

    public void OnDestroy( )
    {
        OtherPlayerMovement = null;
        PlayerMovement = null;
        cInterfaceMgr = null;

        // The seven handlers are unregistered only when NetworkScript reports an instance.
        if( NetworkScript.IsInstance )
        {
            #region PVP
            NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.PVP_START, null );
            NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.POSITION_SYNC, null );
            NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.ACTION, null );
            NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.ATTACK_HIT, null );
            NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.MONSTERCARD_ACTION, null );
            NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.PVP_FIGHT_RESULT, null );
            NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.PVP_TIMEOVER_SC, null );
            #endregion
        }
    }
}
