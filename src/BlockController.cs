/*
 * Runs one combat section of a level. Init collects the monsters under MonsterCollect, hides them
 * and turns off the seal walls. When an object on layer 16 enters Trigger, Open raises the walls,
 * wakes the monsters and registers FindMonsterNearBy with the GameController. DeathCall counts
 * each monster death, and when the count reaches zero Pass runs two seconds later: it tells the
 * GameController the block is cleared, then either lowers the walls or hands them to an All_Kill
 * NextBlock that opens at once. Init must run before Open, since Open only wakes monsters already
 * in MonsterList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody2D))]
public class BlockController : MonoBehaviour, IDisposable
{
    public SealWall[] SealWall = new SealWall[2];

    public List<MonsterMovement> MonsterList = new List<MonsterMovement>();
    
    public enum E_ProceedType
    {
        Trigger = 0,
        All_Kill,        
    }
    /// <summary>
    /// Pass reads this on the NextBlock: Trigger waits for that block's own trigger collider, while
    /// All_Kill opens as soon as the previous block passes.
    /// </summary>
    public E_ProceedType eProcceedType;
    
    public enum E_OpenEffect//Shake로 할지
    {
        None = 0,
        Shake,
    }
    public E_OpenEffect eCameraEffect;

    public GameController GameCtrl;
    public BoxCollider2D Trigger;

    public Transform MonsterCollect;
    public BlockController NextBlock;  //ground에서 first next하게 쓰가
    /// <summary>
    /// Count of living monsters, set by Init and lowered by DeathCall; reaching zero or below
    /// schedules Pass.
    /// </summary>
    int MonsterCount;

    public System.Action<int> FuncCoinPlus;
    public System.Action onOpen;
    public System.Action onPass;

    void Awake()
    {

    }

    public void Init()
    {
        if (Trigger != null)
            Trigger.enabled = true;

        if (SealWall.Length > 0)
        {
            if (SealWall[0] != null)
            {
                SealWall[0].DeActive();
            }

            if (SealWall.Length > 1 && SealWall[1] != null)
            {
                SealWall[1].DeActive();
            }
        }

        // Every child of MonsterCollect must carry a MonsterMovement, or the subscription below
        // fails on null. Monsters are appended to MonsterList, not replacing earlier entries.
        MonsterCount = MonsterCollect.childCount;
        for (int i = 0; i < MonsterCount; ++i)
        {
            Transform Child = MonsterCollect.GetChild(i);
            MonsterMovement Mon = Child.GetComponent<MonsterMovement>();
            Mon.DeathCall += DeathCall;
            Mon.DeActive();
            MonsterList.Add(Mon);
        }
    }

    void DeathCall(MonsterMovement DeathMonster, bool Boss = false)
    {
        MonsterCount--;
        if (MonsterCount <= 0)
        {            
            // Invoke finds Pass by its name string, so renaming Pass stops the block from ever
            // clearing.
            Invoke("Pass", 2f);
        }

        MonsterList.Remove(DeathMonster);

        // Moves the dead monster's transform to the front of its siblings.
        DeathMonster.MyTransform.SetSiblingIndex(0);

        if (Boss)
        {
            bool IsSmallBoss = true;
            // A boss death ends the fight only if no remaining monster has a byRating of 2 or
            // more.
            for(int i=0; i<MonsterList.Count; ++i)
            {
                if(MonsterList[i].Data.byRating >= 2 )
                {
                    IsSmallBoss = false;
                    break;
                }
            }

            if(IsSmallBoss)
            {
                //Boss의 연출장면때는 Hp를 0으로 돌릴수 없으므로 Hp를 제외시키라는 옵션을 추가했음
                while(MonsterList.Count > 0)
                {
                    // The loop ends only if each SetDeath removes that monster from MonsterList,
                    // as DeathCall does when it fires; each such death also lowers MonsterCount
                    // and pays coins.
                    MonsterList[0].HPChange(-MonsterList[0].Hp,true);
                    MonsterList[0].SetDeath();
                }


                // Time is slowed to 0.4 and the camera zooms on the boss while the last enemies
                // fall.
                GlobalController.Instance.SetTimeScale(0.4f, 1f);
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomInOut, UnityEngine.AnimatorUpdateMode.Normal, 1.8f, 10f, 1.8f, 15, new ChangeTargetInfo(DeathMonster.MyTransform, E_TargetType.BossRegion)));
            }
        }



        // Paid for every death with the monster's byRating, so FuncCoinPlus must be set before any
        // monster dies.
        FuncCoinPlus(DeathMonster.Data.byRating);

    }

    public void Pass()
    {
        onPass.Call();
        // Clears this block in the GameController, stops nearest-monster searches and lets the
        // controller ask for the next triggered block through GetNextBlock.
        GameCtrl.BlockClear();        
        GameCtrl.FindMonster = null;

        GameCtrl.getBlockCtrl = new GameController.GetBlockController(GetNextBlock);

        if (NextBlock == null) return;

        else if (NextBlock.eProcceedType.Equals(E_ProceedType.Trigger))
        {         
            // For a Trigger NextBlock this block's walls are removed, so the player can walk on.
            if (SealWall.Length > 0)
            {
                if (SealWall[0] != null)
                {
                    SealWall[0].Extinction();
                }

                if (SealWall.Length > 1 && SealWall[1] != null)
                {
                    SealWall[1].Extinction();
                }                    
            }
        }
        else if (NextBlock.eProcceedType.Equals(E_ProceedType.All_Kill))
        {
            // An All_Kill NextBlock takes over this block's wall array instead of its own, so the
            // walls stay raised while its monsters appear.
            NextBlock.SealWall = SealWall;
            NextBlock.Open();
        }
    }

    public void Open()
    {
        onOpen.Call();
        switch (eCameraEffect)
        {
            case E_OpenEffect.Shake:
                ScrollCamera.Instance.Shake(new stShakeInfo(false, AnimatorUpdateMode.Normal, 40f, 0.8f, 0.4f, 8, 0));
                break;
        }

        // Turning the trigger off keeps a second entry from opening the block again.
        if (Trigger != null)
            Trigger.enabled = false;

        if (SealWall.Length > 0)
        {
            if (SealWall[0] != null)
            {
                SealWall[0].Active();
            }

            // Reads index 1 only when the array holds a second wall.
            if (SealWall.Length > 1 && SealWall[1] != null)
            {
                SealWall[1].Active();
            }
        }
             


        for (int i = 0; i < MonsterList.Count; ++i)
        {
            MonsterList[i].gameObject.SetActive(true);
            MonsterList[i].WakeUp();
        }

        // While the block is open, the controller finds targets here and has no next block to ask
        // for.
        GameCtrl.FindMonster = new GameController.FindMonsterNearBy(FindMonsterNearBy);
        GameCtrl.getBlockCtrl = null;
    }

    public MonsterMovement FindMonsterNearBy(Vector2 Stand, Transform ground = null)
    {
        // Picks the living monster closest to Stand by squared distance. When ground is given,
        // only monsters whose collider sits on that transform are searched; if none do, all living
        // monsters are searched.
        int Idx = -1;

        float ResultDistance = 0f;
        // Squared-distance cap: a monster 100 units away gives 10000, which is not below 9999, so
        // only monsters closer than about 99.99 units can be returned.
        float SubDistance = 9999f;

        List<MonsterMovement> List = MonsterList.FindAll(mon => mon.IsDeath() == false);

        if(ground != null)
        {
            List<MonsterMovement> boList = List.FindAll(
                    mon => {
                        Collider2D col = mon.GetCollider();
                        if (col != null)
                        {
                            return col.transform == ground;
                        }
                        return false;
                    }
            );

            if (boList.Count > 0)
                List = boList;
        }

        for (int i = 0; i < List.Count; ++i)
        {                
            ResultDistance = ((Vector2)List[i].MyTransform.position - Stand).sqrMagnitude;

            if (ResultDistance < SubDistance)
            {
                Idx = i;
                SubDistance = ResultDistance;
            }
        }

        if (Idx >= 0)
            return List[Idx];

        return null; //BlockController 가 들고있는 MonsterList 안에 DeathMonster 가 없는 경우 패스

    }

    #region Call EventFunc

    BlockController GetNextBlock()
    {
        // Only a next block that still has a trigger collider is offered.
        if (NextBlock != null &&  NextBlock.Trigger != null)
            return NextBlock;

        return null;
    }

    Transform GetTriggerTransform()
    {
        if (Trigger != null)
            return Trigger.transform;

        return null;
    }



    #endregion

    /// <summary>
    /// Only objects on layer 16 open the block.
    /// </summary>
    void OnTriggerEnter2D(Collider2D Col)
    {
        if (Col.gameObject.layer.Equals(16))
        {            
            Open();
        }
    }

    public void OnDestroy()
    {
        // Drops the monster list and every reference and callback, so the destroyed block holds
        // nothing.
        Dispose();

        GameCtrl = null;
        SealWall = null;
        Trigger = null;
        NextBlock = null;
        MonsterCollect = null;
        FuncCoinPlus = null;
        onOpen = null;
        onPass = null;
    }

    public void Dispose()
    {        
        MonsterList.Clear();
    }
}
