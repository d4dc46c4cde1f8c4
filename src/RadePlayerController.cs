/*
 * Runs one networked raid battle. Awake spawns monsters and regions from the scene's chapter data,
 * gives every combatant a raid index, wires monster callbacks and registers the network handlers,
 * and Start then reports ready to the server. Server messages drive everything after that:
 * PVE_HOST makes this client the host, which alone runs monster AI targeting, bot hunting and
 * monster position sync; PVE_START begins the fight; PVE_GAMESET and PVE_TIMEOVER end it. Movement
 * is synced only when a horizontal direction changes, with that direction packed into the
 * position's y value and decoded on receipt. The static CharacterStorage.radeHost flag and the
 * raid-index dictionaries are the state every handler shares, and OnDestroy unregisters the
 * handlers again.
 */
using UnityEngine;
using System.Collections;
using FenneVo;
using System;
using System.Collections.Generic;
using com.zalronix.p2;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class RadePlayerController : MonoBehaviour
{
	/// <summary>
	/// Number of party slots. Party raid indices are 0 to 2, so every "index &lt; 3" test in the
	/// handlers separates party members from monsters, whose indices start at 10.
	/// </summary>
	const int nPlayerCount = 3;

	InterfaceMgr 	cInterfaceMgr;
	CharacterMovement PlayerMovement;
	/// <summary>
	/// Party members other than this client's own player, keyed by their nIndex. Entries are
	/// removed when a user leaves, so handlers check ContainsKey before they use an index.
	/// </summary>
	Dictionary<int, CharacterMovement> RadeOther = new Dictionary<int, CharacterMovement>();               // 파티원 저장(보유캐릭터 0~2, 랜더링용 0~2), 최대 3명
	/// <summary>
	/// Living monsters keyed by raid index, starting at 10 in Monster list order. DeathCall removes
	/// entries, so an empty dictionary means every monster is dead.
	/// </summary>
	Dictionary<int, MonsterMovement> dicMonster = new Dictionary<int, MonsterMovement>();                  // 몬스터 테이블(레이드전투중 계속 상태 업데이트, 죽으면 삭제) ※카드는 추가 관리 리스트 존재
	/// <summary>
	/// Regions keyed by the raid indices that follow the last monster index. They are separate from
	/// dicMonster, so a region's death does not count toward clearing the raid.
	/// </summary>
	Dictionary<int, MonsterRegion> dicRegion = new Dictionary<int, MonsterRegion>();                  // 몬스터 테이블(레이드전투중 계속 상태 업데이트, 호스트는 죽으면 삭제) ※카드는 추가 관리 리스트 존재

	/// <summary>
	/// Every spawned monster in spawn order, dead or alive. Position i here matches monsterDir[i]
	/// and raid index 10 + i, which ReceivePve_Move relies on when it subtracts 10.
	/// </summary>
	List<MonsterMovement> Monster = new List<MonsterMovement>();                                       // 몬스터 기획이 입력한 원본 데이터, 상태업데이트안함. 직접검사 및 조작 불가
	List<MonsterRegion> Region = new List<MonsterRegion>();                                       // 몬스터 기획이 입력한 원본 데이터, 상태업데이트안함. 직접검사 및 조작 불가

	/// <summary>
	/// Last horizontal direction sent for the own player. A new sync is sent only when DirMove.x
	/// differs from it.
	/// </summary>
	float playerDir;     // 나의 무브함수 감지용 이전좌표=0
	/// <summary>
	/// Last sent horizontal direction per party slot. Only bot slots are tracked, and only while
	/// this client is host.
	/// </summary>
	float[] otherDir = new float[3];     // 파티원(추가봇포함) 위치동기화 감지용 이전좌표=0
	/// <summary>
	/// Last sent horizontal direction per entry in Monster, sized in Awake once spawning is done.
	/// </summary>
	float[] monsterDir;            // 몬스터 무브 이전좌표=0

	/// <summary>
	/// Spawn points indexed by a character's nIndex, for both the own player and the other party
	/// members.
	/// </summary>
	public Transform[]	PlayerPos = new Transform[nPlayerCount];

	/// <summary>
	/// Scratch list for SelectTarget. It must be empty on entry, and SelectTarget clears it before
	/// returning.
	/// </summary>
	List<CharacterMovement> TargetCandidate = new List<CharacterMovement>();

	/// <summary>
	/// Fight length handed to the interface timer. PveTimeOver also records it as the play time.
	/// </summary>
	int _limitTime = 300;	// 전투시간(필드보스는 별도 계산)

	/// <summary>
	/// Delay before PveFailed shows its failure UI. It stays 0 unless a PVE_TIMEOVER has set it to
	/// 2.
	/// </summary>
	float fTimeOverTime; // 타임오버시 멈추는 시간

	/// <summary>
	/// Pending horizontal slides, one per transform. The Interpolation coroutine consumes them and
	/// stops when the list is empty.
	/// </summary>
	List<InterpolationInfo> Interpolations = new List<InterpolationInfo>();

	void Awake()
	{
		// The own player is placed first and gets FinalCheck as its final-attack hook, so pressing
		// the final attack goes through host arbitration.
		cInterfaceMgr = InterfaceMgr.Instance;
		PlayerMovement = CharacterMovement.Gamer;
		PlayerMovement.MyTransform.position = PlayerPos[PlayerMovement.nIndex].position;
		PlayerMovement.RadeFinalAttack = FinalCheck;

		// The name of the second loaded scene is the key for the chapter's placement data. Only
		// the first block is used.
		string sceneName = SceneManager.GetSceneAt(1).name;
		List<PDBlockData> PD = ChapterData.GetPDData(sceneName);
		PDBlockData Pdata = PD[0];

		//몬스터 생성 및 리스트에 저장
		for (int i = 0; i < Pdata.monsterData.Count; i++)
		{
			// Rating-3 monsters load the prefab by bare nUID. All others add their attribute
			// value, so one UID can map to one prefab per attribute.
			int uid;
			if (Pdata.monsterData[i].data.byRating != 3)
			{
				uid = Pdata.monsterData[i].data.nUID + (byte)Pdata.monsterData[i].data.eAttribute;
			}
			else
			{
				uid = Pdata.monsterData[i].data.nUID;
			}
			GameObject go = AssetManager.Load<GameObject>("PrefabMonster/Mon" + uid);
			// A missing prefab skips the entry, and nothing is added to Monster for it.
			if (go == null) continue;
			go = Instantiate(go);
			go.transform.localPosition = new Vector3(Pdata.monsterData[i].x, Pdata.monsterData[i].y, 0);
			go.transform.localScale = new Vector3(Pdata.monsterData[i].s, Pdata.monsterData[i].s, 1);
			MonsterMovement mon = go.GetComponent<MonsterMovement>();
			mon.Data = Pdata.monsterData[i].data;
			mon.Init(true);
			Monster.Add(mon);

			// A rating-3 monster owns region children. Each region takes the next monsterData
			// entry by advancing the outer index, so the data must list a monster's region entries
			// right after it, in child order, or regions get the wrong data and those entries
			// would also be spawned as monsters.
			if(mon.Data.byRating == 3)
			{
				MonsterRegion[] region = mon.GetComponentsInChildren<MonsterRegion>();
				Region.AddRange(region);

				for(int j=0;j<region.Length; j++)
				{
                    i++;
					region[j].Data = Pdata.monsterData[i].data;
					region[j].Init();
                }
			}
		}

		// Sized only now, because the loop above decides how many monsters actually spawned.
		monsterDir = new float[Monster.Count];

		//플레이어 캐릭터 생성(코루틴에서 타켓처리 할것이므로 아흐ㅑ 동기화때 kill 금지)
		GameObject[] otherPlayer = GameObject.FindGameObjectsWithTag("PlayerOther");
		// Other party members already exist in the scene with the "PlayerOther" tag.
		// Dictionary.Add throws if two of them share an nIndex.
		for (int i = 0; i < otherPlayer.Length; i++)
		{
			CharacterMovement ch = otherPlayer[i].GetComponent<CharacterMovement>();
			ch.MyTransform.position = PlayerPos[ch.nIndex].position;
			ch.MustFlip(1);
			RadeOther.Add(ch.nIndex, ch);
			// A bot party member gets auto skills, an auto-hunt component with the full monster
			// list, and the same FinalCheck hook, so its final attacks are arbitrated like a
			// player's. Hunting itself starts only when this client becomes host.
			if (ch.IsBot())
			{
				ch.cBuff.bAutoSkill = true;
				RadeAutoBot bot = otherPlayer[i].AddComponent<RadeAutoBot>();
				ch.RadeFinalAttack = FinalCheck;
				bot.thisMovement = ch;
				bot.MonsterList.AddRange(Monster);	// 0712 전달
			}
        }

        // 0716 각 몬스터들에게 아이디 부여
        int nRadeIndex = 10;
		for(int i=0;i<Monster.Count; i++)
		{
			dicMonster.Add(nRadeIndex, Monster[i]);
			Monster[i].SetRadeIndex(nRadeIndex++);
			// These callbacks turn local damage and death events into network messages, so every
			// client sees the same HP changes.
			Monster[i].NoticeDamageFont = NoticeDamageFont;     // 0720 몬스터 DamageFont 출력 추가
            Monster[i].NoticeDamage = NoticeDamage;
            Monster[i].DeathCall = DeathCall;
        }

		for (int i = 0; i < Region.Count; i++)
		{
            dicRegion.Add(nRadeIndex, Region[i]);
            Region[i].SetRadeIndex(nRadeIndex++);
            Region[i].onDeath = DeathCall;
        }

        // Position sync has its own handler. Flow and lifecycle messages go to ReceiveProcess, and
        // combat messages go to ReceiveAction, and OnDestroy must clear each of these types again.
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_POSITION_SYNC, ReceivePve_Move);
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_GAME_PING_SC, ReceiveProcess);
		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_HOST, ReceiveProcess);
		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_START, ReceiveProcess);
		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_GIVEUP, ReceiveProcess);
		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_GAMESET, ReceiveProcess);
		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_PLAY_USER_OUT, ReceiveProcess);
		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_TIMEOVER, ReceiveProcess);

		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_ATTACK_HIT, ReceiveAction);
		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_DAMAGE_FONT, ReceiveAction);
		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_MONSTERCARD_ACTION, ReceiveAction);
		NetworkScript.Instance.RegisterCallMethod (OneMessage.Type.PVE_ACTION, ReceiveAction);
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_MONSTER_TARGET_CHANGE, ReceiveAction);
    }

	public void Start()
	{		
		// Until PVE_START arrives, the battle interface is hidden, player control is banned and
		// the guide is shown.
		cInterfaceMgr.SendMessage("ImgDestroy", SendMessageOptions.DontRequireReceiver);

		CharacterMovement.Gamer.ApplyAfterInGame();
		foreach(var move in RadeOther.Values)
		{
			move.ApplyAfterInGame ();
		}
		cInterfaceMgr.SetActive(false);
		PlayerMovement.SetControlBan(1);
		cInterfaceMgr.guide.SetActive(true);

		// Host status is reset here and set only by a PVE_HOST message, so a client never assumes
		// it is host from an earlier raid.
		CharacterStorage.radeHost = false;
        NetworkScript.Instance.SendPveReady();
    }

	/// <summary>
	/// Host-only retargeting, reached through each monster's RequestReTageting after PVE_HOST. It
	/// picks a party member for the monster with raid index nRadeIndex and broadcasts the choice so
	/// other clients copy it.
	/// </summary>
	void SelectTarget(int nRadeIndex)
	{
		// 타겟 후보자 검토
		foreach (var move in RadeOther.Values)
		{
			// A living member is added once for facing the monster and once more for standing
			// still, so a member that does both gets two entries and twice the chance in the
			// random pick.
			if (!move.bDeath)
			{
				if (move.IsLookAt(dicMonster[nRadeIndex].MyTransform.position.x))
				{
					TargetCandidate.Add(move);
				}
				if (move.DirMove.Equals(Vector2.zero))
				{
					TargetCandidate.Add(move);
				}
			}
		}
		if (!PlayerMovement.bDeath)
		{
			if (PlayerMovement.IsLookAt(dicMonster[nRadeIndex].MyTransform.position.x))
			{
				TargetCandidate.Add(PlayerMovement);
			}
			if (PlayerMovement.DirMove.Equals(Vector2.zero))
			{
				TargetCandidate.Add(PlayerMovement);
			}
		}

		int nSelectIndex = 0;

		// 바라보는 타겟 없음(모두 등 보이고 있음)
		if (TargetCandidate.Count.Equals(0))
		{
			CharacterMovement winCandidate = PlayerMovement;
			float fCompare = 99999;
			if (!winCandidate.bDeath)
			{
				fCompare = (winCandidate.MyTransform.position - dicMonster[nRadeIndex].MyTransform.position).sqrMagnitude;
			}
			foreach (var move in RadeOther.Values)
			{
				if (!move.bDeath)
				{
					float fTemp = (move.MyTransform.position - dicMonster[nRadeIndex].MyTransform.position).sqrMagnitude;
					if (fTemp < fCompare)
					{
						fCompare = fTemp;
						winCandidate = move;
					}
				}
			}
			TargetCandidate.Add(winCandidate);
		}
		else
		{
			// Uniform pick over the entries, so duplicated members weigh double. For example, with
			// entries [A, A, B], A is chosen 2 times in 3.
			nSelectIndex = UnityEngine.Random.Range(0, TargetCandidate.Count);
		}

		dicMonster[nRadeIndex].SetTarget(TargetCandidate[nSelectIndex]);
		NetworkScript.Instance.SendPveMonsterTargetChange(nRadeIndex, TargetCandidate[nSelectIndex].nIndex);
		// Cleared here because the list is a field reused by the next call.
		TargetCandidate.Clear();
	}

	// 몬스터가 사망했을 때 호출됨.
	void DeathCall(MonsterMovement DeathMonster, bool Boss = false)
	{
		// Runs on every client when a monster dies locally. Only the host reports the death, and
		// it reports the clear once the last monster has been removed.
		dicMonster.Remove(DeathMonster.GetRadeIndex());
		if (CharacterStorage.radeHost)// 방장인경우에
		{
			NetworkScript.Instance.SendPveDeath(DeathMonster.GetRadeIndex());
			if (dicMonster.Count <= 0)
			{
				NetworkScript.Instance.SendPveClear();
			}
		}
	}

	/// <summary>
	/// Region death overload. It only reports the death and does not touch dicMonster, so regions
	/// never trigger the clear.
	/// </summary>
	void DeathCall(int nRadeIndex)
	{
		if (CharacterStorage.radeHost)
		{
			NetworkScript.Instance.SendPveDeath(nRadeIndex);
		}
	}

	// 몬스터 HP감소가 확정되어 몬스터에게 알릴때 동기화하기위해 호출
	void NoticeDamage(int nRadeIndex, stDamage Damage)
	{
		// Fractional damage is truncated to an int before it is sent.
		NetworkScript.Instance.SendPveAttackHit(nRadeIndex, (int)Damage.fDamage, Damage.data.nUID, Damage.attackerIndex);
	}

	// 몬스터 DamageFont 출력하며 호출
	void NoticeDamageFont(int nRadeIndex, int Damage, bool bSumDamageCritical)
	{
		NetworkScript.Instance.SendPveAttackDamageFont(nRadeIndex, Damage, bSumDamageCritical);
	}


	/// <summary>
	/// Runs from PveFight until GAMESET or leaving. Each frame it sends the own player's position
	/// only when its horizontal direction changes; the host also sends positions for bot party
	/// members.
	/// </summary>
	IEnumerator MyPlayerMove()
	{
		while (true)
		{
			// 나의 좌표가 변할때 변화된 좌표를 전송
			if (playerDir != PlayerMovement.DirMove.x)
			{
				int dir = 0;
				if (PlayerMovement.DirMove.x > 0)
				{
					dir = 1;
				}
				else if (PlayerMovement.DirMove.x < 0)
				{
					dir = -1;
				}
				Vector2 pos = PlayerMovement.MyTransform.position;
				// Truncating y toward zero at 3 decimals frees the fourth decimal. Then 0.0001 *
				// (dir + 1) is added away from zero, putting 0, 1 or 2 there. Example: y = 1.23456
				// with dir = 1 becomes 1.234 and then 1.2342, which the receiver decodes as 2 - 1
				// = 1.
				int temp = (int)(pos.y * 1000);
				pos.y = temp / 1000f;

				if (pos.y >= 0)
				{
					pos.y += 0.0001f + 0.0001f * dir;
				}
				else
				{
					pos.y -= (0.0001f + 0.0001f * dir);
				}

				NetworkScript.Instance.SendPvePositionSync(PlayerMovement.nIndex, pos);
				playerDir = PlayerMovement.DirMove.x;
			}

			// Bots exist only as local objects on the host, so only the host reports their
			// movement.
			if(CharacterStorage.radeHost)
			{
				// 파티원(봇 포함) 상황이첫 지점에서 변경되었는지 감지
				for (int i = 0; i < nPlayerCount; i++)
				{
					if (!RadeOther.ContainsKey(i)) continue;

					if (RadeOther[i].IsBot() && otherDir[i] != RadeOther[i].DirMove.x)
					{
						int dir = 0;
						if (RadeOther[i].DirMove.x > 0)
						{
							dir = 1;
						}
						else if (RadeOther[i].DirMove.x < 0)
						{
							dir = -1;
						}

						Vector2 pos = RadeOther[i].MyTransform.position;
						int temp = (int)(pos.y * 1000);
						pos.y = temp / 1000f;

						if (pos.y >= 0)
						{
							pos.y += 0.0001f + 0.0001f * dir;
						}
						else
						{
							pos.y -= (0.0001f + 0.0001f * dir);
						}
						NetworkScript.Instance.SendPvePositionSync(RadeOther[i].nIndex, pos);
						otherDir[i] = RadeOther[i].DirMove.x;
					}
				}
			}

			yield return null;
		}
	}

	/// <summary>
	/// Started only on the host by PVE_HOST. It uses the same change detection and y encoding as
	/// MyPlayerMove, sent under each monster's raid index.
	/// </summary>
	IEnumerator MonsterMoveFunc()
	{
		while (true)
		{
			for (int i = 0; i < Monster.Count; i++)
			{
				if (monsterDir[i] != Monster[i].DirMove.x)
				{
					int dir = 0;
					if (Monster[i].DirMove.x > 0)
					{
						dir = 1;
					}
					else if (Monster[i].DirMove.x < 0)
					{
						dir = -1;
					}

					Vector2 pos = Monster[i].MyTransform.position;
					int temp = (int)(pos.y * 1000);
					pos.y = temp / 1000f;

					if (pos.y >= 0)
					{
						pos.y += 0.0001f + 0.0001f * dir;
					}
					else
					{
						pos.y -= (0.0001f + 0.0001f * dir);
					}

					NetworkScript.Instance.SendPvePositionSync(Monster[i].GetRadeIndex(), pos);
					monsterDir[i] = Monster[i].DirMove.x;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Indices 0 to 2 are party members. Indices from 10 up to 10 + Monster.Count - 1 map back to
	/// Monster[index - 10]. Anything else, including region indices, is ignored.
	/// </summary>
	void ReceivePve_Move(OneMessage message)
	{
		if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
		{
			if(message.pvePositionSync.index < 3)
			{
				if (RadeOther.ContainsKey(message.pvePositionSync.index))
				{
					SetOtherPlayerMove(message.pvePositionSync.index, new Vector2(message.pvePositionSync.x, message.pvePositionSync.y));
				}
			}
			else if(message.pvePositionSync.index >= 10 && message.pvePositionSync.index - 10 < Monster.Count)
			{
				SetMonsterMove(message.pvePositionSync.index-10, new Vector2(message.pvePositionSync.x, message.pvePositionSync.y));
			}
		}
	}

	void SetOtherPlayerMove(int index, Vector2 pos)
	{
		// Decodes the direction from the fourth decimal of |y|. For example, 1.2342 gives
		// round(12342) % 10 = 2, so the direction is 2 - 1 = 1; 1.2340 gives -1.
		float absY = Mathf.Round(Mathf.Abs(pos.y) * 10000);
		int temp = (int)(absY % 10) - 1;
		RadeOther[index].RemoteDirMove.x = temp;
		if (!RadeOther[index].bNotMove)
		{
			Vector2 gap = pos - (Vector2)RadeOther[index].MyTransform.position;
			Vector2 gapAbs = new Vector2(Mathf.Abs(gap.x), Mathf.Abs(gap.y));
			Vector2 trans = RadeOther[index].MyTransform.position;

			// Small horizontal errors under 1 unit snap at once. Larger ones slide over the
			// Interpolation coroutine's frames, and a fresh sync for the same transform restarts
			// its slide with the new gap.
			if (gapAbs.x < 1f)
			{
				trans.x = pos.x;
			}
			else
			{
				InterpolationInfo info = Interpolations.Find(item => item.transform == RadeOther[index].MyTransform);
				if(info == null)
				{
					Interpolations.Add(new InterpolationInfo(RadeOther[index].MyTransform, gap.x));
				}
				else
				{
					info.gapX = gap.x;
					info.count = 0;
				}
				// The coroutine is started only when this call created the first pending entry.
				// While it runs, new entries are picked up by its loop.
				if (info == null && Interpolations.Count == 1) StartCoroutine("Interpolation");
			}

			// Vertical position is corrected only past 0.3 units and not while bFristJump is set,
			// so a remote jump arc isn't cut short by small differences.
			if (!RadeOther[index].bFristJump && gapAbs.y > 0.3f)
			{
				trans.y = pos.y;
			}
			RadeOther[index].MyTransform.position = trans;
		}
	}

	void SetMonsterMove(int index, Vector2 pos)
	{
		// Same decoding as SetOtherPlayerMove, but written to the monster's DirMove. Monsters also
		// use tighter thresholds: a 0.5 snap limit for x and a 0.2 limit for y.
		float absY = Mathf.Round(Mathf.Abs(pos.y) * 10000);
		int temp = (int)(absY % 10) - 1;
		Monster[index].DirMove.x = temp;
		if (!Monster[index].bNotMove)
		{
			Vector2 gap = pos - (Vector2)Monster[index].MyTransform.position;
			Vector2 gapAbs = new Vector2(Mathf.Abs(gap.x), Mathf.Abs(gap.y));
			Vector2 trans = Monster[index].MyTransform.position;

			if (gapAbs.x < 0.5f)
			{
				trans.x = pos.x;
			}
			else
			{
				InterpolationInfo info = Interpolations.Find(item => item.transform == Monster[index].MyTransform);
				if (info == null)
				{
					Interpolations.Add(new InterpolationInfo(Monster[index].MyTransform, gap.x));
				}
				else
				{
					info.gapX = gap.x;
					info.count = 0;
				}
				if (info == null && Interpolations.Count == 1) StartCoroutine("Interpolation");
			}

			if (gapAbs.y > 0.2f)
			{
				trans.y = pos.y;
			}
			Monster[index].MyTransform.position = trans;
		}
	}

	/// <summary>
	/// Each frame moves every pending transform by gapX / 20, so after 20 frames the whole gap has
	/// been covered. For example, a gap of 2.0 moves 0.1 per frame. Finished entries are removed,
	/// and the loop exits once the list is empty.
	/// </summary>
	IEnumerator Interpolation()
	{
		int InterplationFrame = 20;
		while (Interpolations.Count > 0)
		{
			Debug.Log(Interpolations.Count);
			for(int i=0;i<Interpolations.Count; i++)
			{
				float splitGap = Interpolations[i].gapX / InterplationFrame;
				Vector3 pos = Interpolations[i].transform.position;
				pos.x += splitGap;
				Interpolations[i].transform.position = pos;
				Interpolations[i].count++;
				if(Interpolations[i].count >= InterplationFrame)
				{
					// Stepping i back after RemoveAt keeps the element that shifted into slot i
					// from being skipped.
					Interpolations.RemoveAt(i);
					i--;
				}
			}
			yield return new WaitForEndOfFrame();
		}
	}

	void ReceiveProcess(OneMessage message)
	{
		switch (message.type)
		{
		case OneMessage.Type.PVE_GAME_PING_SC:
			// 레이드게임 핑 체크(접속유지확인 차원)
			if (message.result.Equals (OneMessage.ResultCode.RESULT_SUCCESS))
			{
				NetworkScript.Instance.SendPvePing ();
			}
			break;

		// This client becomes host. Monster AI is woken in mode 2, which differs from the mode 1
		// used in PveFight, retargeting is routed to SelectTarget, bots start hunting, and monster
		// position sync starts.
		case OneMessage.Type.PVE_HOST:
			// 방장교체됨
			if (message.result.Equals (OneMessage.ResultCode.RESULT_SUCCESS))
			{
				CharacterStorage.radeHost = true;

				//몬스터 AI 시작
				foreach(var move in dicMonster.Values)
				{
					move.WakeUp (2);
					move.RequestReTageting = SelectTarget;
				}

				// 파티원이 봇이면 봇 자동사냥 시작
				for (int i = 0; i < nPlayerCount; i++)
				{
					if (!RadeOther.ContainsKey(i)) continue;

					if (RadeOther[i].IsBot())
					{
						RadeOther[i].SendMessage("StartRadeAutoHunting", SendMessageOptions.DontRequireReceiver);
					}
				}

				StartCoroutine("MonsterMoveFunc");
			}

			break;

		case OneMessage.Type.PVE_START:
			// 게임시작됨
			if (message.result.Equals (OneMessage.ResultCode.RESULT_SUCCESS))
			{
				StartCoroutine (PveFight ());
			}
			break;

		case OneMessage.Type.PVE_GIVEUP:
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				// For an index below 3 this is a party member; otherwise it is looked up first
				// among monsters, then among regions. The entity's HP is drained by its own
				// current value and then SetDeath is called.
				int nTargetUid = message.pveGiveUp.index;
				if(nTargetUid < nPlayerCount)	// 플레이어
				{
					if (RadeOther.ContainsKey(nTargetUid))
					{
						RadeOther[nTargetUid].HPChange(-RadeOther[nTargetUid].Hp, true, false);
						RadeOther[nTargetUid].SetDeath();
					}
				}
				else // 몬스터
				{
					if (dicMonster.ContainsKey(nTargetUid))
					{
						dicMonster[nTargetUid].HPChange(-dicMonster[nTargetUid].Hp, true, false);
						dicMonster[nTargetUid].SetDeath();
					}
					else if (dicRegion.ContainsKey(nTargetUid))
					{
						dicRegion[nTargetUid].HPChange(-dicRegion[nTargetUid].Hp, true, false);
						dicRegion[nTargetUid].SetDeath();
					}

				}
			}
			break;

		case OneMessage.Type.PVE_GAMESET:
			// 게임 끝
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				// Time is resumed and control banned before the result. The rewards are stored in
				// GlobalController for the result screen, and the gold is also added to storage.
				GlobalController.Instance.TimeStart();
				PlayerMovement.SetControlBan(1);
				
				StopCoroutine ("MyPlayerMove");
				StopCoroutine ("MonsterMoveFunc");
				cInterfaceMgr.PveTimeCountStop();

                GlobalController.Instance.TempContent = message.pveGameSet.drawContent;
                GlobalController.Instance.TempGold = message.pveGameSet.gold;

                CharacterStorage.AddGold(message.pveGameSet.gold, false);

                // The own reward is picked by the current character's nIndex. The bounds check
                // skips it when the list is shorter.
                if (message.pveGameSet.drawContent.Count != 0 && CharacterStorage.Current.nIndex >= 0 && CharacterStorage.Current.nIndex < message.pveGameSet.drawContent.Count)
                {
                    CharacterStorage.Current.AddContent(message.pveGameSet.drawContent[CharacterStorage.Current.nIndex]);
                }

                // An empty content list takes the failure path (optional time-over delay, failure
                // UI, then StageFailed). Otherwise StageClear follows after RadeResult's wait.
                if (message.pveGameSet.drawContent.Count == 0)
                {
                    StartCoroutine(PveFailed());
                }
                else
                {
                    StartCoroutine(RadeResult(true));
                }
            }
			break;

		case OneMessage.Type.PVE_PLAY_USER_OUT:
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				// If this client is the one who left, the scene goes back to the lobby. For
				// another user, the character is hidden and removed, so later messages for that
				// index fail their ContainsKey checks.
				if(PlayerMovement.nIndex == message.pvePlayUserOut.index) // 나
				{
					StopCoroutine("MyPlayerMove");
					StopCoroutine("MonsterMoveFunc");
					cInterfaceMgr.PveTimeCountStop();
					AssetManager.LoadLevel("LobbyLoading");
				}
				else if (RadeOther.ContainsKey(message.pvePlayUserOut.index)) // 타유저 끊김
				{
					RadeOther[message.pvePlayUserOut.index].gameObject.SetActive(false);
					RadeOther.Remove(message.pvePlayUserOut.index);
				}
			}
			break;

		case OneMessage.Type.PVE_TIMEOVER:
			// 게임시간 끝(실패)
			if(message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				// Rewards are cleared and fTimeOverTime is set to 2, so if a GAMESET with empty
				// content then arrives, PveFailed waits 2 before showing the failure UI.
				GlobalController.Instance.TempContent.Clear();
				GlobalController.Instance.TempGold = 0;
				fTimeOverTime = 2;
				StartCoroutine(PveTimeOver());
			}
			break;

		default :
			break;
		}
	}

	void ReceiveAction(OneMessage message)
	{
		switch(message.type)
		{
		case OneMessage.Type.PVE_ATTACK_HIT:
			// 피격이 발생
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				if(message.pveAttackHit.index < 3)	// 플레이어가 맞음
				{
					if (!RadeOther.ContainsKey(message.pveAttackHit.index))
					{
						break;
					}
					// 0724 레이드 시 몬스터 부가효과 처리(방장이 직접 탱)
					int nSkillUid = message.pveAttackHit.skillID;
					// A positive skill ID also applies that skill's buff. A negative one is only
					// negated, so the hit effect below still gets a positive ID.
					if (nSkillUid > 0)
					{
						RadeOther[message.pveAttackHit.index].AddBuff(nSkillUid);
					}
					else
					{
						nSkillUid = -nSkillUid;
					}
					RadeOther[message.pveAttackHit.index].SetDamageFont(message.pveAttackHit.damage);

					// 블록 처리
					RadeOther[message.pveAttackHit.index].CheckAfterHit();
					RadeOther[message.pveAttackHit.index].HPChange(-message.pveAttackHit.damage, true);
					RadeOther[message.pveAttackHit.index].AngerChange(100, true);
					Vector2 vHitPos = RadeOther[message.pveAttackHit.index].MyTransform.position;
					vHitPos.y += 0.5f;
					RadeOther[message.pveAttackHit.index].SetHitEffect(nSkillUid, vHitPos);
				}
				else if(message.pveAttackHit.index >= 10)	// 몬스터가 맞음, 몬스터 객체는 전부 레이드 인덱스가 10이상임, 오차 가능성있음.
				{
					// Every client applies the damage, but only the host calls SetDeath, so
					// deaths, and with them the DeathCall reports, come from one place.
					if (dicMonster.ContainsKey(message.pveAttackHit.index))
					{
						stClientSkillData Skill;
						SkillData.GetData(message.pveAttackHit.skillID, out Skill);
						dicMonster[message.pveAttackHit.index].PveCalculateDamage(Skill, message.pveAttackHit.damage);
						if (CharacterStorage.radeHost.Equals(true) && dicMonster[message.pveAttackHit.index].Hp <= 0)
						{
							dicMonster[message.pveAttackHit.index].SetDeath();
						}
					}
					else if(dicRegion.ContainsKey(message.pveAttackHit.index))
					{
						stClientSkillData Skill;
						SkillData.GetData(message.pveAttackHit.skillID, out Skill);

						// A region hit lowers the region's own HP and also damages its parent
						// monster through GetMother.
						dicRegion[message.pveAttackHit.index].HPChange(-message.pveAttackHit.damage, true);
						dicRegion[message.pveAttackHit.index].GetMother().PveCalculateDamage(Skill, message.pveAttackHit.damage);
						if (CharacterStorage.radeHost.Equals(true) && dicRegion[message.pveAttackHit.index].Hp <= 0)
						{
							dicRegion[message.pveAttackHit.index].SetDeath();
						}
					}
					// 0713 몬스터 HP흡수 처리
					if (message.pveAttackHit.skillID < 1000 && RadeOther.ContainsKey(message.pveAttackHit.targetIndex))	// 발동 스킬 UID가 1000이하면 일반기
					{
						RadeOther[message.pveAttackHit.targetIndex].HPChange((int)(message.pveAttackHit.damage * RadeOther[message.pveAttackHit.targetIndex].PercentState.HpAbsorbUp), true);
					}
				}
			}
			break;

		case OneMessage.Type.PVE_DAMAGE_FONT:
			// 공격자가 계산해서 보내온 데미지폰트 출력
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS) && dicMonster.ContainsKey(message.pveDamageFont.index))
			{
				dicMonster[message.pveDamageFont.index].SetDamageFont(message.pveDamageFont.damage, false, message.pveDamageFont.isCritical);
			}
			break;

		case OneMessage.Type.PVE_MONSTERCARD_ACTION:
			// 몬스터 카드 유니크 액션
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS) && RadeOther.ContainsKey(message.pveMonstercardAction.index))
			{
				Vector2 pos = new Vector2(message.pveMonstercardAction.x, message.pveMonstercardAction.y);
				// The action ID is offset by 14 to give the index into the member's MonsterCard
				// list. For example, 15 becomes 1. Direction 0 passes false.
				int skillIndex = message.pveMonstercardAction.actionID - 14;
				if (message.pveMonstercardAction.direction == 0)
				{
					RadeOther[message.pveMonstercardAction.index].ExcuteCardSkill(pos, skillIndex, false);
				}
				else
				{
					RadeOther[message.pveMonstercardAction.index].ExcuteCardSkill(pos, skillIndex, true);
				}

				// 몬스터 유니크 기술이 버프를 동반하면
				if (message.pveMonstercardAction.buff)
				{
					RadeOther[message.pveMonstercardAction.index].ExcuteCardBuff(RadeOther[message.pveMonstercardAction.index].MonsterCard[skillIndex].BuffUID);
				}
			}
			break;

		case OneMessage.Type.PVE_ACTION:
			// 개별 액션
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				if (message.pveAction.index < 3)	// 파티원중 한명의 액션임
				{
					// Only indices in RadeOther go through, plus the own index carrying
					// FINAL_EXCUTE. Every other case below can therefore index RadeOther directly.
					if (!RadeOther.ContainsKey(message.pveAction.index) &&
						(message.pveAction.index != PlayerMovement.nIndex || (E_Action_Index)message.pveAction.actionID != E_Action_Index.FINAL_EXCUTE))
					{
						break;
					}
					if (message.pveAction.index != PlayerMovement.nIndex)
					{
						RadeOther[message.pveAction.index].MustFlip(message.pveAction.direction == 1 ? 1 : -1);
						RadeOther[message.pveAction.index].SetttingNotFlip();
					}

					//서버에서 보내준 액션 인덱스에 따른 액션
					switch ((E_Action_Index)message.pveAction.actionID)
					{
					case E_Action_Index.ATTACK_1:
						RadeOther[message.pveAction.index].AMTSetPlay(HashIDs.Attack1);
						break;
					case E_Action_Index.ATTACK_2:
						RadeOther[message.pveAction.index].AMTSetPlay(HashIDs.Attack2);
						break;
					case E_Action_Index.ATTACK_3:
						RadeOther[message.pveAction.index].AMTSetPlay(HashIDs.Attack3);
						break;
					case E_Action_Index.ATTACK_4:
						RadeOther[message.pveAction.index].AMTSetPlay(HashIDs.Attack4);
						break;
					case E_Action_Index.ATTACK_5:
						RadeOther[message.pveAction.index].AMTSetPlay(HashIDs.Attack5);
						break;
					case E_Action_Index.ATTACK_6:
						RadeOther[message.pveAction.index].AMTSetPlay(HashIDs.Attack6);
						break;
					case E_Action_Index.JUMP_ATTACK:
						RadeOther[message.pveAction.index].AMTSetPlay(HashIDs.JumpAttack);
						break;
					case E_Action_Index.COUNTER_ATTACK:
						RadeOther[message.pveAction.index].SetSkillIndex(7);
						RadeOther[message.pveAction.index].AMTSetPlay(HashIDs.CounterAttack);
						break;
					case E_Action_Index.COUNTER_BUFF:
						StartCoroutine(RadeOther[message.pveAction.index].CreateSkill(8));
						RadeOther[message.pveAction.index].AngerChange(200, true);
						break;
					case E_Action_Index.SKILL_1:
					case E_Action_Index.SKILL_2:
					case E_Action_Index.SKILL_3:
						// The action ID itself becomes the skill index, and the ID minus 9 picks
						// the animation hash from HashIDs.Skill.
						RadeOther[message.pveAction.index].SetSkillIndex(message.pveAction.actionID);
						RadeOther[message.pveAction.index].AMTSetPlay(HashIDs.Skill[message.pveAction.actionID - 9]);
						break;
					case E_Action_Index.FINAL_STRIKE:
						// The host arbitrates a non-host's final-attack request the same way
						// FinalCheck does: skill index 12 is set right after ExcuteFinalAttack, so
						// if any member already has it the request is dropped. The return leaves
						// the whole handler. A granted request also needs 1000 anger and is
						// broadcast as FINAL_EXCUTE.
						if (CharacterStorage.radeHost)
						{
							for (int i = 0; i < nPlayerCount; i++)
							{
								CharacterMovement getMovement;
								if (RadeOther.TryGetValue(i, out getMovement))
								{
									if (getMovement.GetSkillIndex() == 12)
									{
										return;
									}
								}
							}
							if (PlayerMovement.GetSkillIndex() == 12)
							{
								return;
							}

							// 0706 파티원의 분노가 참.
							if (RadeOther[message.pveAction.index].nAnger >= 1000)
                            {
								RadeOther[message.pveAction.index].ExcuteFinalAttack();
								RadeOther[message.pveAction.index].SetSkillIndex(12);
								NetworkScript.Instance.SendPveAction(message.pveAction.index, message.pveAction.direction, (int)E_Action_Index.FINAL_EXCUTE, 0);
							}
						}
						break;
					case E_Action_Index.AVOID:
						// Option 0 releases the avoid flag on the animator; any other value sets
						// it.
						if (message.pveAction.option == 0)
						{
							RadeOther[message.pveAction.index].AMTSetValue(HashIDs.bAvoidBtn, false);
						}
						else
						{
							RadeOther[message.pveAction.index].AMTSetValue(HashIDs.bAvoidBtn, true);
						}
						break;
					case E_Action_Index.DOWN:
						RadeOther[message.pveAction.index].ExcuteDown();
						break;
					case E_Action_Index.JUMP:
					case E_Action_Index.DOUBLE_JUMP:
						// Jump variants differ only in the sign of DirMove.y that JumpRutine
						// reads.
						RadeOther[message.pveAction.index].DirMove.y = 1;
						RadeOther[message.pveAction.index].JumpRutine();
						break;
					case E_Action_Index.DOWN_JUMP:
						RadeOther[message.pveAction.index].DirMove.y = -1;
						RadeOther[message.pveAction.index].JumpRutine();
						break;
					case E_Action_Index.COUNTER_EXCUTE:
						RadeOther[message.pveAction.index].EffectMgr.GetStorageEffect(RadeOther[message.pveAction.index].AvoidID + 1, RadeOther[message.pveAction.index].MyTransform);
						RadeOther[message.pveAction.index].EffectMgr.GetStorageEffect(100141, RadeOther[message.pveAction.index].MyTransform);
						break;
					case E_Action_Index.FINAL_EXCUTE:
						if (message.pveAction.index == PlayerMovement.nIndex)
						{
							PlayerMovement.ExcuteFinalAttack();
							PlayerMovement.SetSkillIndex(12);
						}
						else
						{
							RadeOther[message.pveAction.index].ExcuteFinalAttack();
							RadeOther[message.pveAction.index].SetSkillIndex(12);
						}
						break;
					case E_Action_Index.ANGER_MAX:
						// The own player's anger and falling are handled locally, so these echoes
						// skip it.
						if (message.pveAction.index != PlayerMovement.nIndex)
						{
							RadeOther[message.pveAction.index].AngerChange(1000, true);
						}
						break;
                    case E_Action_Index.FALLING:
                        if (message.pveAction.index != PlayerMovement.nIndex)
                        {
                            RadeOther[message.pveAction.index].Falling();
                        }
                        break;
                    }
				}
                // 몬스터가 꿈틀댐
                else if(message.pveAction.index >= 10 && dicMonster.ContainsKey(message.pveAction.index))    // 24임, 24에서 스킬인덱스가 된다.
                {
                    // Monster actions arrive only for monsters still in dicMonster. Attack actions
                    // store the action ID as the selected skill and freeze movement while the
                    // attack plays.
                    dicMonster[message.pveAction.index].MustFlip(message.pveAction.direction == 1 ? 1 : -1);

                    switch((MonsterAction)message.pveAction.actionID)
                    {
                        case MonsterAction.Attack1:
                        case MonsterAction.Attack2:
                        case MonsterAction.Attack3:
                        case MonsterAction.Attack4:
                        case MonsterAction.Attack5:
                            dicMonster[message.pveAction.index].nSelectSkillIndex = message.pveAction.actionID;
                            dicMonster[message.pveAction.index].SetAttackMotion();
                            dicMonster[message.pveAction.index].SetNotMove(true);
                            break;
                        case MonsterAction.BackMove_On:
                            dicMonster[message.pveAction.index].SetBackMove(true);
                            break;
                        case MonsterAction.BackMove_Off:
                            dicMonster[message.pveAction.index].SetBackMove(false);
                            break;
                        case MonsterAction.Down:
                            dicMonster[message.pveAction.index].ExcuteDown();
                            break;
                        case MonsterAction.Teleport:
                            {
                                // Teleport option packs y * 10000 + x, both in hundredths. For
                                // example, 123045 gives y = 12 * 0.01 = 0.12 and x = 3045 * 0.01 =
                                // 30.45.
                                float y = ((int)(message.pveAction.option / 10000)) * 0.01f;
                                float x = (message.pveAction.option % 10000) * 0.01f;
                                dicMonster[message.pveAction.index].Teleport(new Vector2(x, y));
                            }
                            break;
                        case MonsterAction.Teleport_X:
                            {
                                // Teleport_X carries a single coordinate in hundredths. For
                                // example, 250 passes 2.5.
                                float y = (message.pveAction.option)*0.01f;
                                dicMonster[message.pveAction.index].Teleport_X(y);
                            }
                            break;
                    }
                }
            }
			break;


        case OneMessage.Type.PVE_MONSTER_TARGET_CHANGE:
            //0809 방장이 각 몬스터들의 타겟을 짠다.
            if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
            {
                int monster = message.pveMonsterTargetChange.index;
                int target = message.pveMonsterTargetChange.target;

                if (dicMonster.ContainsKey(monster))
                {
                    if (target == PlayerMovement.nIndex)
                    {
                        dicMonster[monster].SetTarget(PlayerMovement);
                    }
                    else if (RadeOther.ContainsKey(target))
                    {
                        dicMonster[monster].SetTarget(RadeOther[target]);
                    }
                }
            }
            break;

        default : 
			break;
		}
	}

	/// <summary>
	/// Final-attack hook for the own player and for bots. On the host it runs the attack right away
	/// unless someone already has skill index 12, then broadcasts FINAL_EXCUTE with direction 1
	/// when inverted. A non-host only asks the host with FINAL_STRIKE for its own player and waits
	/// for the FINAL_EXCUTE reply.
	/// </summary>
	void FinalCheck(CharacterMovement movement)
	{
		if (CharacterStorage.radeHost)
		{
			for (int i = 0; i < nPlayerCount; i++)
			{
				CharacterMovement getMovement;
				if (RadeOther.TryGetValue(i, out getMovement))
				{
					if (getMovement.GetSkillIndex() == 12)
					{
						return;
					}
				}
			}
			if (PlayerMovement.GetSkillIndex() == 12)
			{
				return;
			}

			movement.ExcuteFinalAttack();
			movement.SetSkillIndex(12);
			NetworkScript.Instance.SendPveAction(movement.nIndex, movement.GetInvert()?1:0, (int)E_Action_Index.FINAL_EXCUTE, 0);
        }
        else
        {
			NetworkScript.Instance.SendPveAction(PlayerMovement.nIndex, PlayerMovement.GetInvert() ? 1 : 0, (int)E_Action_Index.FINAL_STRIKE, 0);
        }
	}

    IEnumerator RadeResult(bool success)
    {
        // The result screen is delayed by 4 so the end-of-fight effects can play out first.
        yield return new WaitForSeconds(4);
        if (!success)
        {
            GlobalController.Instance.StageFailed();
            yield break;
        }

        GlobalController.Instance.StageClear();
    }

	/// <summary>
	/// Triggered by PVE_START on every client. It shows the start UI, wakes all monsters in mode 1,
	/// starts own-position sync and the timer, then lifts the control ban that Start applied.
	/// </summary>
	IEnumerator PveFight()
	{
        cInterfaceMgr.guide.SetActive(false);

        GameObject.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/Raid_start"), new Vector3(0, -100, 0), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);

        // 몬스터 AI 시작
        for (int i = 0; i < Monster.Count; i++)
		{
			Monster[i].WakeUp(1);
		}
		StartCoroutine("MyPlayerMove");
		cInterfaceMgr.PveTimeCountStart(_limitTime);
		cInterfaceMgr.SetActive(true);

		PlayerMovement.SetControlBan(-1);
	}

	IEnumerator PveTimeOver()
	{
		cInterfaceMgr.PveTimeCountStop ();
		// Time over records the full limit as the play time; the result scene is left to a later
		// GAMESET.
		GlobalController.InGamePlayTime = _limitTime;

        GameObject.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/PvP_timeover"), new Vector3(0, -100, 0), Quaternion.identity);
        yield return new WaitForSeconds(1);
    }

    IEnumerator PveFailed()
    {
        // Waits 0 normally, or 2 after a time-over, before showing the failure UI and then,
        // through RadeResult, StageFailed.
        yield return new WaitForSeconds(fTimeOverTime);
        GameObject.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/Raid_failed"), new Vector3(0, -100, 0), Quaternion.identity);
        yield return new WaitForSeconds(1);
        StartCoroutine(RadeResult(false));
    }

    /// <summary>
    /// Editor-only drawing, in yellow, of the colliders under a scene object named "Land". Points
    /// are offset only by each transform's position, so rotation and scale are not applied.
    /// </summary>
    private void OnDrawGizmos()
    {
        GameObject land = GameObject.Find("Land");
        EdgeCollider2D[] edges = land.GetComponentsInChildren<EdgeCollider2D>();
        BoxCollider2D[] boxs = land.GetComponentsInChildren<BoxCollider2D>();
        PolygonCollider2D[] polygon = land.GetComponentsInChildren<PolygonCollider2D>();

        for(int i=0;i< edges.Length; i++)
        {
            int count = 0;
            foreach(var value in edges[i].points)
            {
                // Edge colliders are open: a segment is drawn from each point to the next, and the
                // last point starts none.
                if(count != edges[i].points.Length - 1)
                {
                    Vector2 prevPos = value;
                    Vector2 nextPos = edges[i].points[count + 1];
                    Vector3 v1 = new Vector3(prevPos.x + edges[i].transform.position.x, prevPos.y + edges[i].transform.position.y, 0);
                    Vector3 v2 = new Vector3(nextPos.x + edges[i].transform.position.x, nextPos.y + edges[i].transform.position.y, 0);
                    Gizmos.color = Color.yellow;
                    Gizmos.DrawLine(v1, v2);
                    count++;
                }
            }
        }

        for(int i=0;i<boxs.Length;i++)
        {
            // Box corners come from the bottom-left corner, which is position plus offset minus
            // half the size; the four sides are drawn from there.
            Vector2 minPos = (Vector2)boxs[i].transform.position + boxs[i].offset - (boxs[i].size / 2);
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(minPos, minPos + new Vector2(boxs[i].size.x, 0));
            Gizmos.DrawLine(minPos, minPos + new Vector2(0, boxs[i].size.y));
            Gizmos.DrawLine(minPos + new Vector2(boxs[i].size.x, 0), minPos + new Vector2(boxs[i].size.x, boxs[i].size.y));
            Gizmos.DrawLine(minPos + new Vector2(0, boxs[i].size.y), minPos + new Vector2(boxs[i].size.x, boxs[i].size.y));
        }

        for (int i = 0; i < polygon.Length; i++)
        {
            int count = 0;
            foreach (var value in polygon[i].points)
            {
                if (count != polygon[i].points.Length)
                {
                    int nextIndex = count + 1;
                    // Polygon colliders are closed: the last point wraps to index 0.
                    if(nextIndex >= polygon[i].points.Length)
                    {
                        nextIndex = 0;
                    }
                    Vector2 prevPos = value;
                    Vector2 nextPos = polygon[i].points[nextIndex];
                    Vector3 v1 = new Vector3(prevPos.x + polygon[i].transform.position.x, prevPos.y + polygon[i].transform.position.y, 0);
                    Vector3 v2 = new Vector3(nextPos.x + polygon[i].transform.position.x, nextPos.y + polygon[i].transform.position.y, 0);
                    Gizmos.color = Color.yellow;
                    Gizmos.DrawLine(v1, v2);
                    count++;
                }
            }
        }
    }

	public void OnDestroy()
	{
		// 0706 overwriting 문제
		if (NetworkScript.IsInstance)
		{
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_POSITION_SYNC, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_GAME_PING_SC, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_HOST, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_START, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_ATTACK_HIT, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_DAMAGE_FONT, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_MONSTERCARD_ACTION, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_GIVEUP, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_GAMESET, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_ACTION, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_PLAY_USER_OUT, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_TIMEOVER, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_MONSTER_TARGET_CHANGE, null);
		}

		cInterfaceMgr = null;
		PlayerMovement = null;
		RadeOther.Clear();
		RadeOther = null;

		dicMonster.Clear();
		dicMonster = null;
		dicRegion.Clear();
		dicRegion = null;

		Monster = null;
		Region = null;

		TargetCandidate.Clear();
		TargetCandidate = null;
		PlayerPos = null;
	}
}
