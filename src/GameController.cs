/*
 * Sets up a stage scene, tracks how far it has been cleared, and can steer the player on its own.
 * OnEnable builds monsters and seal walls for each tagged block from the chapter data, then counts
 * the coins the stage can give; EatCoin, which each block calls back, turns coins eaten into
 * GlobalController.ClearRatio. TeachTarget keeps the navigation arrows updated, while AutoHunting
 * and Hunting drive the player through the Remote* inputs of CharacterMovement. When BlockClear
 * has counted every block down, StageClear either finishes the stage or loads the boss stage. For
 * the boss stage, GlobalController.LoadBossStage makes the next instance's OnEnable keep the
 * static coin counts and makes its Start skip the opening animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using FenneVo;

public class GameController : MonoBehaviour, IDisposable
{	
	/// <summary>
	/// Looks up a monster for a position. AutoHunting passes the transform of the player's collider
	/// as the optional second argument when it has one, and TeachTarget passes only the position.
	/// </summary>
	public delegate MonsterMovement FindMonsterNearBy(Vector2 Stand, Transform ground = null);
	public delegate BlockController GetBlockController();

	/// <summary>
	/// Combo pattern that Hunting is playing: 0 means none is chosen yet, and 1 to 3 each pick a
	/// different chain of attack animations.
	/// </summary>
	private int attackType = 0;
	
	public Transform				StartPosition;
	public Transform				GoalPosition;
	public List<Transform>			listGround = new List<Transform>();

	public bool StandByBossStage = false;

	public FindMonsterNearBy		FindMonster;
	public GetBlockController		getBlockCtrl;

	public AudioClip				BgmSound;

	/// <summary>
	/// Largest coin count the stage can give, summed by SetTotalCoin. It is static, so it keeps its
	/// value when a new instance is made for the boss stage.
	/// </summary>
	private static int				nBlockTotalCoin = 0;

	/// <summary>
	/// Target as it was before the last refresh in AutoHunting. A change of target drops the cached
	/// detour in passGround.
	/// </summary>
	private MonsterMovement			prevTarget;
	private MonsterMovement			Target;

	
	private CharacterMovement		PlayerMovement;
	private InterfaceMgr			cInterfaceMgr;
	
	/// <summary>
	/// Blocks not yet cleared. OnEnable sets it from the tagged objects, and BlockClear counts it
	/// down.
	/// </summary>
	private int						TatalBlockCnt;

	
	/// <summary>
	/// Coins eaten so far. It is static like nBlockTotalCoin, so a boss stage carries on the ratio
	/// of the stage before it.
	/// </summary>
	private static int				nBlockCoin;

	
	private BlockController[]		blockCtrl;  
	public BlockController[] BlockCtrl { get { return blockCtrl; } }
	
	private static GameController			instance; 
	public static GameController Instance{ get { return instance; } }

    /// <summary>
    /// Bit mask for the "Ground" and "MGround" layers, used by every raycast in AutoHunting.
    /// </summary>
    private int nGroundLayerMask;
    /// <summary>
    /// Cached hit on lower ground found under a high ledge. While passGround is set, AutoHunting
    /// walks toward pass.point instead of the target.
    /// </summary>
    private RaycastHit2D pass;
    private Collider2D passGround;

	/// <summary>
	/// Counts AutoHunting passes between target lookups. A lookup happens only when it is 0.
	/// </summary>
	private int delayCount = 0;

	/// <summary>
	/// Needs CharacterMovement.Gamer to exist already, since the player is moved to StartPosition
	/// here. TeachTarget starts here and runs for the whole life of the object.
	/// </summary>
	void Awake()
	{
		instance = this;
		this.cInterfaceMgr = InterfaceMgr.Instance;
        PlayerMovement = CharacterMovement.Gamer;
        PlayerMovement.MyTransform.position = StartPosition.position;

        nGroundLayerMask = LayerMask.GetMask("Ground", "MGround");

        if (BgmSound != null)
        {
            SoundMgr.Instance.PlayBgm(BgmSound);
        }

        StartCoroutine(TeachTarget());
	}

	void OnEnable()
	{
		// Each block must carry a BlockController and is found by its tag. Each block's
		// FuncCoinPlus is pointed at EatCoin, so coins eaten in any block reach this instance.
		var Blocks = GameObject.FindGameObjectsWithTag("BlockController");

		blockCtrl = new BlockController[Blocks.Length];
        TatalBlockCnt = Blocks.Length;

        for(int i = 0; i < TatalBlockCnt; i++)
        {
            blockCtrl[i] = Blocks[i].GetComponent<BlockController>();
            blockCtrl[i].FuncCoinPlus = EatCoin;
        }

        // The chapter data is looked up by the name of the scene at load index 1, not by the
        // active scene.
        Scene currentScene = SceneManager.GetSceneAt(1); 
        string currentSceneName = currentScene.name;

        List<FenneVo.PDBlockData> pdBlockData = ChapterData.GetPDData(currentSceneName);
        for (int nIndex = 0; nIndex < blockCtrl.Length; nIndex++)
        {
            // Matches the chapter entry to the block by the block's GameObject name.
            FenneVo.PDBlockData pdData = pdBlockData.Find(delegate(FenneVo.PDBlockData item) {
                return item.name == blockCtrl[nIndex].name;
            });
            for (int monsterIndex = 0; monsterIndex < pdData.monsterData.Count; monsterIndex++)
            {
                int uid;
                // Prefab ids for monsters that are not raid monsters add the attribute value to
                // the id. For example, nUID 1000 with attribute 2 loads "PrefabMonster/Mon1002".
                // Raid monsters use nUID as it is.
                if (pdData.monsterData[monsterIndex].data.byRating != (int)NET.NetMonster.Rating.RAID)
                    uid = pdData.monsterData[monsterIndex].data.nUID + (byte)pdData.monsterData[monsterIndex].data.eAttribute;
                else
                    uid = pdData.monsterData[monsterIndex].data.nUID;

                GameObject monster = AssetManager.Load<GameObject>("PrefabMonster/Mon" + uid);
                // A monster whose prefab does not load is skipped, and its data is not used.
                if (monster == null) continue;
                monster = Instantiate(monster) as GameObject;
                monster.transform.SetParent(blockCtrl[nIndex].MonsterCollect);
                monster.transform.localPosition = new Vector3(pdData.monsterData[monsterIndex].x, pdData.monsterData[monsterIndex].y, 0f);
                // A scale other than 1 is applied to x and y only, and such a monster gets a
                // Rigidbody2D mass of 1000.
                if (pdData.monsterData[monsterIndex].s != 1f)
                {
                    monster.transform.localScale = new Vector3(pdData.monsterData[monsterIndex].s, pdData.monsterData[monsterIndex].s, 1);
                    monster.GetComponent<Rigidbody2D>().mass = 1000;
                }
                MonsterMovement mm = monster.GetComponent<MonsterMovement>();
                mm.Data = pdData.monsterData[monsterIndex].data;
                mm.Init(true);
                // The MonsterRegion children of a raid monster take the entries that come right
                // after it in monsterData, one per region. monsterIndex moves forward with them so
                // the outer loop does not build those entries as monsters.
                if (mm.Data.byRating == (int)NET.NetMonster.Rating.RAID)
                {
                    MonsterRegion[] mrs = mm.GetComponentsInChildren<MonsterRegion>();
                    for (int region = 0; region < mrs.Length; region++)
                    {
                        monsterIndex++;
                        mrs[region].Data = pdData.monsterData[monsterIndex].data;
                        mrs[region].Init();
                    }
                }
            }
            if (pdData.wall != null)
            {
                Transform wall = blockCtrl[nIndex].transform.FindChild("Wall");

                // There are only two SealWall slots. Wall entries 0 and 1 create effect walls, and
                // every later entry creates a trigger box.
                blockCtrl[nIndex].SealWall = new SealWall[2];
                for (int k = 0; k < pdData.wall.Length; k++)
                {
                    if (k < 2)
                    {
                        GameObject gengoObj = AssetManager.Load<GameObject>("PrefabSkill/EffectGen/Eff_map_wall");
                        gengoObj = Instantiate(gengoObj) as GameObject;
                        gengoObj.transform.SetParent(wall);
                        gengoObj.transform.localPosition = new Vector3(pdData.wall[k].x, pdData.wall[k].y, 0f);
                        blockCtrl[nIndex].SealWall[k] = gengoObj.GetComponent<SealWall>();
                    }
                    else
                    {
                        GameObject triggerObj = new GameObject("Trigger");
                        triggerObj.transform.SetParent(wall);
                        triggerObj.transform.localPosition = new Vector3(pdData.wall[k].x, pdData.wall[k].y, 0f);

                        BoxCollider2D box = triggerObj.AddComponent<BoxCollider2D>();
                        box.isTrigger = true;
                        // The box is 2 wide and 15 tall, with its centre 5 above the wall point,
                        // so it reaches from 2.5 below that point to 12.5 above it. Each later
                        // trigger replaces the block's Trigger, so the last entry is the one kept.
                        box.offset = new Vector2(0, 5f);
                        box.size = new Vector2(2, 15f);
                        blockCtrl[nIndex].Trigger = box;
                    }
                }
            }

            blockCtrl[nIndex].Init();
        }

        // When a boss stage is loading, the coin counts and ClearRatio from the stage before are
        // kept, so progress carries over.
        if (GlobalController.LoadBossStage == true)
        {
            return;
        }

        GlobalController.ClearRatio = 0.0f;
        GameController.nBlockTotalCoin = 0; // 0으로 초기화
        GameController.nBlockCoin = 0; // 0으로 초기화

        // TotalCoin 구하는 코드
        // 노말
        SetTotalCoin(pdBlockData);

        // A stage that leads into a boss stage also counts the coins of the "b" data of the same
        // scene, so the ratio covers both parts.
        if(StandByBossStage == true)
        {
            pdBlockData = ChapterData.GetPDData(currentSceneName + "b");
            SetTotalCoin(pdBlockData);
        }
	}

    /// <summary>
    /// Adds coin weights for each monster entry in the data: NORMAL 1, ELITE 5, BOSS and RAID 20
    /// each. For example, three normals, one elite and one boss make 3 + 5 + 20 = 28. Entries with
    /// any other rating add nothing, and the same weights are used in EatCoin.
    /// </summary>
    private void SetTotalCoin(List<FenneVo.PDBlockData> pdBlockData)
    {
        for (int nIndex = 0; nIndex < pdBlockData.Count; nIndex++)
        {
            for (int monsterIndex = 0; monsterIndex < pdBlockData[nIndex].monsterData.Count; monsterIndex++)
            {
                switch (pdBlockData[nIndex].monsterData[monsterIndex].data.byRating)
                {
                    case (int)NET.NetMonster.Rating.NORMAL:
                        GameController.nBlockTotalCoin++;
                        break;
                    case (int)NET.NetMonster.Rating.ELITE:
                        GameController.nBlockTotalCoin += 5;
                        break;
                    case (int)NET.NetMonster.Rating.BOSS:
                        GameController.nBlockTotalCoin += 20;
                        break;
                    case (int)NET.NetMonster.Rating.RAID:
                        GameController.nBlockTotalCoin += 20;
                        break;
                }
            }
        }
    }
    
    void Start()
    {
        InterfaceMgr.Instance.SendMessage("ImgDestroy", SendMessageOptions.DontRequireReceiver);
        CharacterMovement.Gamer.ApplyAfterInGame();

		// The boss stage flag is cleared here, after OnEnable has read it, so the start animation
		// and the reset of play time happen only on a normal start.
		if(GlobalController.LoadBossStage == true)
		{
			GlobalController.LoadBossStage = false;
		}
		else
		{
			GlobalController.InGamePlayTime = 0.0f;

			StartCoroutine(GameStartAnimation());
		}
        InterfaceMgr.Instance.SetAutoHunting();
    }

	public IEnumerator GameStartAnimation()
	{
		// Input is banned while the camera settles. The SetControlBan(1) call is paired with the
		// SetControlBan(-1) call below.
		CharacterMovement.Gamer.SetControlBan(1);

        Vector2 vcPreCameraPosition = Camera.main.transform.position;

		// Waits two frames first, so that the camera has had a chance to start moving before the
		// distance is checked.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		while(true)
		{
			// The camera counts as settled once it moves less than 0.05 units in one frame. Only
			// then is control given back and the start banner created.
			if( Vector2.Distance( vcPreCameraPosition, Camera.main.transform.position ) < 0.05f )
			{
				CharacterMovement.Gamer.SetControlBan(-1);

                if (GlobalController.LoadStageType == StageType.PVB)
                {
                    // A PVB stage starts a count of 3 * 60 = 180 instead of showing a difficulty
                    // banner.
                    cInterfaceMgr.PvbTimeCountStart(3 * 60);
                    Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/Raid_start"), new Vector3(0, -100, 0), Quaternion.identity); // 스테이지 시작 UI 생성
                }
                else
                {
                    switch (GlobalController.LevelOfDifficulty)
                    {
                        case E_LevelOfDifficulty.NORMAL:
                            Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/Stage_start_Nomal"), new Vector3(0, -100, 0), Quaternion.identity); // 스테이지 시작 UI 생성
                            break;
                        case E_LevelOfDifficulty.HARD:
                            Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/Stage_start_Hard"), new Vector3(0, -100, 0), Quaternion.identity); // 스테이지 시작 UI 생성
                            break;
                        case E_LevelOfDifficulty.HELL:
                            Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/Stage_start_Hell"), new Vector3(0, -100, 0), Quaternion.identity); // 스테이지 시작 UI 생성
                            break;
                    }
                }
				break;
			}

			vcPreCameraPosition = Camera.main.transform.position;
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Called back by blocks with the rating of a monster that gave a coin, using the same weights
	/// as SetTotalCoin. With a total of 28, eating one elite and two normals gives 7 / 28 = 0.25.
	/// </summary>
	public void EatCoin(int nRating)
	{
		switch(nRating)
		{
		case (int)NET.NetMonster.Rating.NORMAL:
			nBlockCoin++;
			break;
		case (int)NET.NetMonster.Rating.ELITE:
			nBlockCoin += 5;
			break;
		case (int)NET.NetMonster.Rating.BOSS:
			nBlockCoin += 20;
			break;
		case (int)NET.NetMonster.Rating.RAID:
			nBlockCoin += 20;
			break;

		}
		GlobalController.ClearRatio = (float)nBlockCoin / (float)nBlockTotalCoin;
	}

    /// <summary>
    /// Updates the guide arrows. While a monster lookup is set, the navigator arrow points to the
    /// found monster every 1.5 seconds if it is more than 4 units away. Otherwise the sign arrow is
    /// shown or hidden every 0.8 seconds, depending on whether a block is returned.
    /// </summary>
    IEnumerator TeachTarget()
    {
        while (true)
        {
			if(FindMonster != null)
			{
				cInterfaceMgr.signArrow.SetActive(false);

				MonsterMovement FindTarget = FindMonster(PlayerMovement.MyTransform.position);

				if(FindTarget != null && Vector2.Distance(FindTarget.MyTransform.position, PlayerMovement.MyTransform.position) > 4.0f)
				{
					cInterfaceMgr.navigatorArrow.SetActive(true);
					cInterfaceMgr.navigatorArrow.SetTarget(FindTarget.MyTransform, PlayerMovement.MyTransform);
				}
				else
				    cInterfaceMgr.navigatorArrow.SetActive(false);

				yield return new WaitForSeconds(1.5f);
			}
			else
			{
				cInterfaceMgr.navigatorArrow.gameObject.SetActive(false);
				
				if(getBlockCtrl != null)
				{
					var Block = getBlockCtrl();
					
					if(Block != null)
					{
						if(this.FindMonster != new FindMonsterNearBy(Block.FindMonsterNearBy))
						{
							cInterfaceMgr.signArrow.SetActive(true);
							
						}
					}
					else
						cInterfaceMgr.signArrow.SetActive(false);
				}
				else
					cInterfaceMgr.signArrow.SetActive(true);
				yield return new WaitForSeconds(0.8f);
			}
        }
    }

    /// <summary>
    /// Started and stopped by name, because StopCoroutine with a string stops only coroutines that
    /// were started with that string.
    /// </summary>
    public void StartAutoHunting()
    {
        StartCoroutine("AutoHunting");
    }

    /// <summary>
    /// Also stops Hunting, which AutoHunting starts by name, and then clears every remote input so
    /// the player does not keep moving or attacking.
    /// </summary>
    public void EndAutoHunting()
    {
        StopCoroutine("AutoHunting");
        StopCoroutine("Hunting");
        AutoHuntingInit();
    }

    private void AutoHuntingInit()
    {
        passGround = null;
        PlayerMovement.RemoteDirMove = Vector2.zero;
        PlayerMovement.RemoteAttack = false;
        PlayerMovement.RemoteJump = false;
    }

    /// <summary>
    /// Each pass either walks toward GoalPosition when there is no target, fights when the target
    /// shares the player's collider transform, or finds a way to the target by casting a ray from
    /// the player to it against the ground layers.
    /// </summary>
    IEnumerator AutoHunting()
    {
        while (true)
        {
            var p_collider = PlayerMovement.GetCollider();
            if (FindMonster != null)
            {
                // delayCount가 0이 되면 몬스터 정보를 새로 갱신한다.
                if (delayCount == 0)
                {
                    prevTarget = Target;
                    if (p_collider != null)
                    {
                        Target = FindMonster(PlayerMovement.MyTransform.position, p_collider.transform);
                    }
                    else
                    {
                        Target = FindMonster(PlayerMovement.MyTransform.position);
                    }
                }
                this.delayCount++;
                if(this.delayCount > 21)
                {
                    delayCount = 0;
                }
            }
            else
            {
                Target = null;
            }

            // 몬스터 찾기
            if (Target == null)
            {
                // The return value of RemoteMoveX is compared with 0.5. Above that, the player
                // keeps walking and jumps when touching a wall. Otherwise the player stops and
                // jumps only if the goal is more than 1.5 higher.
                if (PlayerMovement.RemoteMoveX(GoalPosition.position, 0.5f) > 0.5f)
                {
                    if (PlayerMovement.bTouchWall == true)
                    {
                        if (PlayerMovement.bFristJump == false)
                        {
                            PlayerMovement.RemoteDirMove.y = 1;
                            PlayerMovement.RemoteJump = true;

                            // Holds the jump input for two frames so the first jump is registered
                            // before the next pass.
                            yield return new WaitForEndOfFrame();
                            yield return new WaitForEndOfFrame();
                        }
                        else if (PlayerMovement.bFristJump == true && PlayerMovement.bDoubleJump == false)
                        {
                            // The second jump is pressed only once the player is falling, which
                            // means the gravity velocity is below 0.
                            if (PlayerMovement.GetGravityVelocity().y < 0)
                            {
                                PlayerMovement.RemoteDirMove.y = 1;
                                PlayerMovement.RemoteJump = true;
                            }
                        }
                    }
                }
                else
                {
                    PlayerMovement.RemoteDirMove = Vector2.zero;
                    if (GoalPosition.position.y - PlayerMovement.MyTransform.position.y > 1.5f)
                    {
                        if (PlayerMovement.bFristJump == false)
                        {
                            PlayerMovement.RemoteDirMove.y = 1;
                            PlayerMovement.RemoteJump = true;

                            yield return new WaitForEndOfFrame();
                            yield return new WaitForEndOfFrame();
                        }
                        else if (PlayerMovement.bFristJump == true && PlayerMovement.bDoubleJump == false)
                        {
                            if (PlayerMovement.GetGravityVelocity().y < 0)
                            {
                                PlayerMovement.RemoteDirMove.y = 1;
                                PlayerMovement.RemoteJump = true;
                            }
                        }
                    }
                }

                PlayerMovement.RemoteAttack = false;

                
            }
            else
            {
                var t_collider = Target.GetCollider();
                if (t_collider != null && p_collider != null && t_collider.transform == p_collider.transform)
                {
                    // Waits until Hunting ends, which happens when the target dies or leaves the
                    // player's collider transform. It is started by name so that EndAutoHunting
                    // can stop it.
                    yield return StartCoroutine("Hunting");
                }
                else
                {
                    var gap = Target.MyTransform.position.y - PlayerMovement.MyTransform.position.y;

                    Vector2 playerRayPos = PlayerMovement.MyTransform.position;
                    // Both ends of the ray are raised by 0.1, so ground right under the feet of
                    // the player or the target is not hit.
                    playerRayPos.y += 0.1f;
                    Vector2 targetRayPos = Target.MyTransform.position;
                    targetRayPos.y += 0.1f;

                    Vector2 v2Gap = targetRayPos - playerRayPos;

                    if (passGround != null && p_collider != null)
                    {
                        // The cached detour is dropped once the player stands on that ground or
                        // the target has changed since the last lookup.
                        if(passGround.transform == p_collider.transform || prevTarget != Target)
                        {
                            passGround = null;
                        }
                    }

                    RaycastHit2D hit;

                    // While a detour is cached, its old hit is used instead of a new ray, and the
                    // walk target becomes the detour point.
                    if (passGround != null)
                    {
                        hit = pass;


                        targetRayPos = pass.point;
                    }
                    else
                        hit = Physics2D.Raycast(playerRayPos, v2Gap, v2Gap.magnitude, nGroundLayerMask);
                    
                    if (hit.collider == null)
                    {
                        PlayerMovement.RemoteMoveX(Target.MyTransform.position, 0.5f);

                    }
                    else if (hit.collider.tag.Equals("Floor"))
                    {
                        // A "Floor" hit means a wall between the player and the target. The player
                        // walks with a tolerance of 0.2 and, when touching the wall, does a full
                        // double jump.
                        PlayerMovement.RemoteMoveX(targetRayPos, 0.2f);
                        if (PlayerMovement.bTouchWall)
                        {
                            // Jump sequence: the jump is held for up to 0.3 seconds until the
                            // first jump registers, then the player waits while still rising, then
                            // the jump is held for up to 0.3 seconds again for the double jump.
                            float prev = Time.time;
                            while (!PlayerMovement.bFristJump)
                            {
                                PlayerMovement.RemoteDirMove.y = 1;
                                PlayerMovement.RemoteJump = true;
                                yield return null;
                                if (Time.time - prev > 0.3f) break;
                            }

                            while (PlayerMovement.GetGravityVelocity().y > 0)
                            {
                                yield return null;
                            }

                            prev = Time.time;
                            while (!PlayerMovement.bDoubleJump)
                            {
                                PlayerMovement.RemoteDirMove.y = 1;
                                PlayerMovement.RemoteJump = true;
                                yield return null;
                                if (Time.time - prev > 0.3f) break;
                            }

                        }
                    }
                    else if (hit.point.y - playerRayPos.y > 0)
                    {
                        // Ground that is less than 3.7 above the ray start is climbed by jumping.
                        // Ground that is higher starts the search for a detour below.
                        if (hit.point.y - playerRayPos.y < 3.7f)
                        {
                            float gapLength = PlayerMovement.RemoteMoveX(targetRayPos, 0.5f);

                            // For an edge collider, the ledge spans from the lowest to the highest
                            // x of its points, offset by the object's position only, and then
                            // widened by 1.2 on each side. The player jumps when inside that span
                            // or touching a wall.
                            float min = 100f, max = -100f;
                            if (hit.collider is EdgeCollider2D)
                            {
                                EdgeCollider2D edge = hit.collider as EdgeCollider2D;
                                for (int i = 0; i < edge.points.Length; i++)
                                {
                                    if (edge.points[i].x + edge.transform.position.x < min)
                                    {
                                        min = edge.points[i].x + edge.transform.position.x;
                                    }

                                    if (edge.points[i].x + edge.transform.position.x > max)
                                    {
                                        max = edge.points[i].x + edge.transform.position.x;
                                    }
                                }

                                min -= 1.2f;
                                max += 1.2f;
                                if ((PlayerMovement.MyTransform.position.x > min && PlayerMovement.MyTransform.position.x < max) || PlayerMovement.bTouchWall)
                                {

                                    float prev = Time.time;
                                    while (!PlayerMovement.bFristJump)
                                    {
                                        PlayerMovement.RemoteDirMove.y = 1;
                                        PlayerMovement.RemoteJump = true;
                                        yield return null;
                                        if (Time.time - prev > 0.3f) break;
                                    }

                                    while (PlayerMovement.GetGravityVelocity().y > 0)
                                    {
                                        yield return null;
                                    }

                                    prev = Time.time;
                                    while (!PlayerMovement.bDoubleJump)
                                    {
                                        PlayerMovement.RemoteDirMove.y = 1;
                                        PlayerMovement.RemoteJump = true;
                                        yield return null;
                                        if (Time.time - prev > 0.3f) break;
                                    }
                                }
                            }
                            else if (Mathf.Abs(gapLength) < 0.5f || PlayerMovement.bTouchWall)
                            {
                                float prev = Time.time;
                                while (!PlayerMovement.bFristJump)
                                {
                                    PlayerMovement.RemoteDirMove.y = 1;
                                    PlayerMovement.RemoteJump = true;
                                    yield return null;
                                    if (Time.time - prev > 0.3f) break;
                                }

                                while (PlayerMovement.GetGravityVelocity().y > 0)
                                {
                                    yield return null;
                                }

                                prev = Time.time;
                                while (!PlayerMovement.bDoubleJump)
                                {
                                    PlayerMovement.RemoteDirMove.y = 1;
                                    PlayerMovement.RemoteJump = true;
                                    yield return null;
                                    if (Time.time - prev > 0.3f) break;
                                }
                            }
                        }
                        else
                        {
                            // Searches for lower ground under the points of the high edge. Rays of
                            // length 3.7 are cast first straight down, then down and to the left
                            // along (-4,-1), then down and to the right along (1,-1). The first
                            // hit is cached as the detour.
                            if (hit.collider is EdgeCollider2D)
                            {
                                EdgeCollider2D edge = hit.collider as EdgeCollider2D;
                                for (int i = 0; i < edge.points.Length; i++)
                                {
                                    Vector2 startPos = (Vector2)edge.points[i] + (Vector2)edge.transform.position;
                                    startPos.y -= 0.1f;
                                    pass = Physics2D.Raycast(startPos, new Vector2(0, -1), 3.7f, nGroundLayerMask);

                                    if(pass.collider != null)
                                    {
                                        passGround = pass.collider;
                                        break;
                                    }
                                }

                                if(pass.collider == null)
                                {
                                    for (int i = 0; i < edge.points.Length; i++)
                                    {
                                        Vector2 startPos = (Vector2)edge.points[i] + (Vector2)edge.transform.position;
                                        startPos.y -= 0.1f;
                                        pass = Physics2D.Raycast(startPos, new Vector2(-4, -1), 3.7f, nGroundLayerMask);

                                        if (pass.collider != null)
                                        {
                                            passGround = pass.collider;
                                            break;
                                        }
                                    }
                                }

                                if (pass.collider == null)
                                {
                                    for (int i = 0; i < edge.points.Length; i++)
                                    {
                                        Vector2 startPos = (Vector2)edge.points[i] + (Vector2)edge.transform.position;
                                        startPos.y -= 0.1f;
                                        pass = Physics2D.Raycast(startPos, new Vector2(1, -1), 3.7f, nGroundLayerMask);

                                        if (pass.collider != null)
                                        {
                                            passGround = pass.collider;
                                            break;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    else if (hit.point.y - playerRayPos.y < 0 && PlayerMovement.bFristJump == false)
                    {
                        PlayerMovement.RemoteMoveX(targetRayPos, 0.5f);

                        PlayerMovement.RemoteDirMove.y = -1;
                        PlayerMovement.RemoteJump = true;

                        float prev = Time.time;
                        while (!PlayerMovement.IsGrounded())
                        {
                            yield return null;
                            if (Time.time - prev > 0.3f) break;
                        }

                    }
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Runs one attack step every two frames until the target is null, dies, or no longer shares
    /// the player's collider transform, and releases the attack input whenever it stops.
    /// </summary>
    IEnumerator Hunting()
    {
        
        while (true)
        {
            if (Target == null || Target.IsDeath() == true)
            {
                PlayerMovement.RemoteAttack = false;
                break;
            }
            
			if(Target.GetCollider() != null && PlayerMovement.GetCollider() != null && Target.GetCollider().transform != PlayerMovement.GetCollider().transform) 
            {
				PlayerMovement.RemoteAttack = false;
                break;
            }
            

            E_Action_Index selectSkill = E_Action_Index.ATTACK_1;
            int skillIndex = 0;
            // With auto skill on, the first skill button that is active and not cooling down is
            // used. Otherwise the plain ATTACK_1 combo is used.
            if (PlayerMovement.cBuff.bAutoSkill == true)
            {
                for (int nIndex = 0; nIndex < cInterfaceMgr.SkillBtn.Length; nIndex++)
                {
                    if (cInterfaceMgr.SkillBtn[nIndex].IsActiveObj() == true)
                    {
                        if (cInterfaceMgr.SkillBtn[nIndex].IsCoolTime() == false)
                        {
                            selectSkill = (E_Action_Index)nIndex + 9; //0번째면 9번째 인덱스므로 그냥 9 더해줌(자동적으로 형변환일어남)
                            skillIndex = nIndex;
                            break;
                        }
                    }
                }
            }
            
            // The range check uses the next attack of the chosen combo. For example, in pattern 1,
            // while Attack1 is playing the range of ATTACK_2 is used, and otherwise the range of
            // ATTACK_3.
            E_Action_Index lengthSkill = selectSkill;
            if (selectSkill == E_Action_Index.ATTACK_1) // 스킬이 아니면 콤보공격을 날리자
            {
                if (attackType == 1)
                {
                    if (PlayerMovement.CurrentAnim == HashIDs.Attack1)
                    {
                        lengthSkill = E_Action_Index.ATTACK_2;
                    }
                    else
                    {
                        lengthSkill = E_Action_Index.ATTACK_3;
                    }
                }
                else if (attackType == 2)
                {
                    if (PlayerMovement.CurrentAnim == HashIDs.Attack1)
                    {
                        lengthSkill = E_Action_Index.ATTACK_4;
                    }
                    else
                    {
                        lengthSkill = E_Action_Index.ATTACK_5;
                    }
                }
                else if (attackType == 3)
                {
                    if (PlayerMovement.CurrentAnim == HashIDs.Attack1)
                    {
                        lengthSkill = E_Action_Index.ATTACK_2;
                    }
                    else
                    {
                        lengthSkill = E_Action_Index.ATTACK_6;
                    }
                }
            }

            if (Mathf.Abs(PlayerMovement.RemoteMoveX(Target.MyTransform.position, 1.0f)) < PlayerMovement.GetSkillRange(lengthSkill))
            {
                PlayerMovement.RemoteDirMove.x = 0; // 무브에서 자동으로 방향을 정해주지만 한 번 더 적어주기.
                PlayerMovement.LookAtPos(Target.MyTransform.position.x);

                //스킬 버튼 누르기
                if (selectSkill != E_Action_Index.ATTACK_1)
                {
                    cInterfaceMgr.SkillBtn[skillIndex].SetButtonDown();
                }

                // Random.Range with integers leaves out the upper bound, so the new pattern is 1,
                // 2 or 3.
                if (attackType == 0)
                {
                    attackType = UnityEngine.Random.Range(1, 4);
                }
                // Each pattern holds the attack input until its last animation plays and then goes
                // back to 0. Pattern 1 ends on Attack3, pattern 2 ends on Attack5, and pattern 3
                // ends on Attack6. Patterns 2 and 3 also release the attack input during Attack1
                // and Attack2.
                if (attackType == 1)
                {
                    if (PlayerMovement.CurrentAnim == HashIDs.Attack3)
                    {
                        attackType = 0;
                    }
                    else
                        PlayerMovement.RemoteAttack = true;

                }
                else if (attackType == 2)
                {
                    if (PlayerMovement.CurrentAnim == HashIDs.Attack1)
                    {
                        PlayerMovement.RemoteAttack = false;
                    }
                    else if (PlayerMovement.CurrentAnim == HashIDs.Attack5)
                    {
                        attackType = 0;
                    }
                    else
                        PlayerMovement.RemoteAttack = true;

                }
                else if (attackType == 3)
                {
                    if (PlayerMovement.CurrentAnim == HashIDs.Attack2)
                    {
                        PlayerMovement.RemoteAttack = false;
                    }
                    else if (PlayerMovement.CurrentAnim == HashIDs.Attack6)
                    {
                        attackType = 0;
                    }
                    else
                        PlayerMovement.RemoteAttack = true;
                }
            }
            else
            {
                //공격을 멈춰 주세요
                PlayerMovement.RemoteAttack = false;
            }

            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
        }
    }

	/// <summary>
	/// Called once for each cleared block. When the count reaches 0 or below, auto hunting ends and
	/// StageClear starts. The target is always cleared, and AutoHunting keeps it null until its
	/// next lookup.
	/// </summary>
	public void BlockClear()
	{
        TatalBlockCnt--;
        if (TatalBlockCnt <= 0)
        {
            EndAutoHunting();
            StartCoroutine(StageClear());
        }
		Target = null;
	}

	public IEnumerator StageClear()
	{
        // PVB stages show the win banner and wait 2 extra seconds, so they wait 4 seconds in all
        // before leaving.
        if (GlobalController.LoadStageType == StageType.PVB)
        {
            Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/PvP_win"), new Vector3(0, -100, 0), Quaternion.identity);
            yield return new WaitForSeconds(2.0f);
        }
        
		yield return new WaitForSeconds(2.0f);

		if(this.StandByBossStage == false)
		{
            switch(GlobalController.LoadStageType)
            {
                case StageType.General:
                    GlobalController.Instance.StageClear();
                    break;
                case StageType.Tutorial:
                    // A tutorial clear sends the tutorial update, starts the timer and goes back
                    // to the lobby loading scene without calling StageClear.
                    NetworkScript.Instance.SendTutorialUpdate(10, 0, 0, GlobalController.Instance.IsStageTutortialSkip);
			        GlobalController.Instance.TimeStart();
                    AssetManager.LoadLevel("LobbyLoading");
                    break;
                case StageType.PVB:
                    cInterfaceMgr.PvpTimeCountStop();
                    GlobalController.Instance.StageClear();
                    break;
            }
		}
		else
		{
			// For the boss stage, the flag is set before the load so that the next instance keeps
			// the coin counts. The player object is kept across the scene load.
			GlobalController.LoadBossStage = true;

			GlobalController.Instance.TimeCheck();

			AssetManager.LoadLevel("InGameUI");

			DontDestroyOnLoad(CharacterMovement.Gamer.gameObject);
		}
	}

	/// <summary>
	/// Draws a red X at StartPosition and a blue X at GoalPosition, each 1.2 across. Each X is
	/// drawn about fifteen times, shifted by 0.01 steps, to make a thick line. The outlines of the
	/// "Land" colliders are drawn in yellow.
	/// </summary>
	void OnDrawGizmos()
	{
		Vector2 StartPos = GameObject.Find("StartPosition").transform.position;
		Vector2 EndPos = GameObject.Find("GoalPosition").transform.position;
		float length = 0.6f;
		Gizmos.color = Color.red;
		for(float i = -0.05f; i < 0.1f; i+=0.01f)
		{
			Gizmos.DrawLine(new Vector2(StartPos.x - length + i, StartPos.y + length), new Vector2(StartPos.x + length+ i, StartPos.y - length) ); 
			Gizmos.DrawLine(new Vector2(StartPos.x - length + i, StartPos.y - length), new Vector2(StartPos.x + length+ i, StartPos.y + length) );
		}
		
		Gizmos.color = Color.blue;
		for(float i = -0.05f; i < 0.1f; i+=0.01f)
		{
			Gizmos.DrawLine(new Vector2(EndPos.x - length + i, EndPos.y + length), new Vector2(EndPos.x + length+ i, EndPos.y - length) ); 
			Gizmos.DrawLine(new Vector2(EndPos.x - length + i, EndPos.y - length), new Vector2(EndPos.x + length+ i, EndPos.y + length) );
		}
		

		
		GameObject land = GameObject.Find("Land");
		EdgeCollider2D[] edges = land.GetComponentsInChildren<EdgeCollider2D>();
		BoxCollider2D[] boxs = land.GetComponentsInChildren<BoxCollider2D>();
		PolygonCollider2D[] polys = land.GetComponentsInChildren<PolygonCollider2D>();
		
		for(int edgeCnt = 0; edgeCnt < edges.Length; edgeCnt++)
		{ 
			int pointCnt = 0;
			// Edge colliders are drawn as open lines: each point is joined to the next one, and
			// the last point starts no segment.
			foreach(Vector2 v2 in edges[edgeCnt].points)
			{
				if(pointCnt != edges[edgeCnt].points.Length - 1)
				{
					Vector2 start = v2;
					Vector2 end = edges[edgeCnt].points[pointCnt + 1];
						
					Vector3 v3Start = new Vector3(start.x + edges[edgeCnt].transform.position.x, start.y + edges[edgeCnt].transform.position.y, 0); 
					Vector3 v3End = new Vector3(end.x + edges[edgeCnt].transform.position.x, end.y + edges[edgeCnt].transform.position.y,0); 
						

					Gizmos.color = Color.yellow;
					Gizmos.DrawLine(v3Start, v3End);
						
					pointCnt++;
				}
			}
		}
		
		for(int boxCnt = 0; boxCnt < boxs.Length; boxCnt++)
		{
			// Box colliders on layer 1 are not drawn. Other boxes are drawn from their lower left
			// corner at position + offset - size / 2, without rotation or scale.
			if(boxs[boxCnt].gameObject.layer == 1)
				continue;

			Vector2 start = (Vector2)boxs[boxCnt].transform.position + boxs[boxCnt].offset - boxs[boxCnt].size / 2.0f;

			Gizmos.color = Color.yellow;
			Gizmos.DrawLine(start, start + new Vector2(boxs[boxCnt].size.x, 0));
			Gizmos.DrawLine(start, start + new Vector2(0, boxs[boxCnt].size.y));
			Gizmos.DrawLine(start + new Vector2(boxs[boxCnt].size.x, 0), start + new Vector2 (boxs[boxCnt].size.x, boxs[boxCnt].size.y));
			Gizmos.DrawLine(start + new Vector2(0, boxs[boxCnt].size.y), start + new Vector2(boxs[boxCnt].size.x, boxs[boxCnt].size.y));
		}
		
		for(int polyCnt = 0; polyCnt < polys.Length; polyCnt++)
		{ 
			int pointCnt = 0;
			foreach(Vector2 v2 in polys[polyCnt].points)
			{
				if(pointCnt != polys[polyCnt].points.Length)
				{
					// Polygons are closed: the index wraps to 0, so the last point is joined back
					// to the first.
					int index = pointCnt + 1;
					if(index >= polys[polyCnt].points.Length)
						index = 0;

					Vector2 start = v2;
					Vector2 end = polys[polyCnt].points[index];
					
					Vector3 v3Start = new Vector3(start.x + polys[polyCnt].transform.position.x, start.y + polys[polyCnt].transform.position.y, 0); 
					Vector3 v3End = new Vector3(end.x + polys[polyCnt].transform.position.x, end.y + polys[polyCnt].transform.position.y,0); 
					
					Gizmos.color = Color.yellow;
					Gizmos.DrawLine(v3Start, v3End);
					
					pointCnt++;
				}
			}
		}
	}
	public void OnDestroy()
	{
		// Dispose clears listGround, so it must run before listGround is set to null, or it would
		// fail on a null list.
		this.Dispose();
		instance			= null;
		blockCtrl			= null;
		
		StartPosition		= null;
		GoalPosition		= null;
		Target				= null;
		PlayerMovement		= null;
		FindMonster			= null;
		listGround			= null;
        FindMonster         = null;
        getBlockCtrl        = null;
        BgmSound            = null;
		
		cInterfaceMgr		= null;
	}
	
	public void Dispose()
	{
        listGround.Clear();
	}
}
