/*
 * Queues achievement titles in a static list and shows them through a pool of three alarm panels
 * taken from the first three child transforms. Update runs every frame and pulls the next title
 * when no panel is moving, fewer than three are shown and the insert delay has elapsed. It then
 * drives a sequence kept in nPopupMoveState: phase 1 pushes older panels down one slot, phase 2
 * slides the new panel in from the right, and any other value times idle panels and slides each
 * one out to the lower right. Each panel's slot (nPosState) and current motion (nMoveState)
 * advance through GetDestPos and SetPosStateChange, and panels that reach slot 4 go back to the
 * disabled pool. When the queue and the screen are both empty, the popup asks PopupMgr to hide
 * itself.
 */
using System;
using System.Collections.Generic;
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 팝업 도우미
/// </summary>
public class Pop_AchievementAlarm : UI_Root
{
    #region MaxSize   
    /// <summary>
    /// Pool size: Init builds this many panels, so the object needs at least three children.
    /// Check_AchievementPopup and IsPopupDisabled compare against a literal 3 rather than this
    /// constant, so the two must change together.
    /// </summary>
    private const int nMaxSize = 3;
    #endregion

    #region Object   
    //<summary>
    // 업적 알림 이펙트 이미지
    //</summary>
    public GameObject _Go_Effect;
    #endregion

    #region Attribute
    /// <summary>
    /// Local offsets that define the panel slots in GetDestPos. A panel spawns at (nImageWidth,
    /// nImageHeight), and the stack runs from (0, nImageHeight) down to (0, -nImageHeight).
    /// </summary>
    public int nImageWidth;
    public int nImageHeight;
    /// <summary>
    /// fMoveSpeed is how fast the shared slide acceleration grows per second. fActionTime is how
    /// many seconds a settled panel stays before it starts sliding out.
    /// </summary>
    public float fMoveSpeed;
    public float fActionTime;
    /// <summary>
    /// Seconds to wait after inserting a panel before the next one may be inserted. The value is
    /// copied into fCurrectInsertDelayTime, which Update counts down and clamps to exactly zero.
    /// </summary>
    public float nInsertDelayTime;
    float fCurrectInsertDelayTime;

    /// <summary>
    /// Phase of the insert sequence: 1 shifts existing panels down, 2 slides the newest panel in,
    /// and any other value (0 at start, 3 after phase 2) runs the display timers. Update moves 1 to
    /// 2 and 2 to 3 on the first frame that no panel is moving.
    /// </summary>
    int nPopupMoveState;

    //중력가속도
    float fAccelerationofGravity_X = 0.0f; //x축 중력
    /// <summary>
    /// Both accumulators are shared by every panel and grow on each frame a panel moves on that
    /// axis. They reset only once no panel is moving. When two panels fall in the same frame, each
    /// adds to fAccelerationofGravity_Y, so it grows twice as fast.
    /// </summary>
    float fAccelerationofGravity_Y = 0.0f; //y축 중력

    /// <summary>
    /// Set after the pool is built, so Init does its work once whether Awake or SetActive calls it
    /// first.
    /// </summary>
    bool init;
    #endregion

    /// <summary>
    /// Panels free for reuse. Update takes panels from the front, and finished panels are appended
    /// at the back.
    /// </summary>
    public List<PopInfo> list_DisabledPopInfo = new List<PopInfo>();//비활성화된 팜업

    /// <summary>
    /// Shown panels in insertion order, oldest first. The phase checks in Update depend on this
    /// order by index, with the newest panel at the last index.
    /// </summary>
    public List<PopInfo> list_ActivePopInfo = new List<PopInfo>();//활성화된 팜업

    //<summary>
    // 업적 알림 정보 리스트
    //</summary>
    public static List<stPopup_AlarmAchievementInfo> list_AchievementInfo = new List<stPopup_AlarmAchievementInfo>();

    #region Func
    /// <summary>
    /// Takes child i as the panel and the Text on that child's first child as its title label,
    /// hides each panel and fills the disabled pool. The base Awake runs afterwards, and only on
    /// the first call.
    /// </summary>
    void Init()
    {
        if (init)
        {
            return;
        }

        for (int i = 0; i < nMaxSize; i++)
        {
            PopInfo popinfo = new PopInfo();
            popinfo.transAchievementAlarm = transform.GetChild(i).transform;
            popinfo.Text_Title = transform.GetChild(i).GetChild(0).GetComponent<Text>();
            popinfo.transAchievementAlarm.gameObject.SetActive(false);
            list_DisabledPopInfo.Add(popinfo);
        }

        base.Awake();
        init = true;
    }
    protected override void Awake()
    {
        Init();
    }

    /// <summary>
    /// Calls Init first so the pool exists even if SetActive is reached before Awake.
    /// </summary>
    public override void SetActive(bool Active)
    {
        Init();

        SetActiveObj(Active);

        if (Active)
        {
            // When shown, the root moves to a fixed world position and plays the open sound. When
            // hidden, it returns to basePosition.
            MyTransform.position = new Vector3(3.75f, -8.0f);
            OpenSoundPlay();
        }
        else
        {
            MyTransform.position = basePosition;
        }
    }

    /// <summary>
    /// The back key does nothing while this popup is active.
    /// </summary>
    public override void OnBackPressed()
    {
    }

    //<summary>
    // 업적 알림 수량 반환
    //</summary>
    public int GetAlarmAchievementCount()
    {
        return list_AchievementInfo.Count;
    }

    //<summary>
    // 업적 팝업 정보 세팅
    //</summary>
    public void SetAchievementInfo(string _string)
    {
        // Appends one title to the static queue. Update shows it once a panel is free; because the
        // list is static, queued titles outlive this instance.
        stPopup_AlarmAchievementInfo info = new stPopup_AlarmAchievementInfo();

        info.strTitle = _string;

        list_AchievementInfo.Add(info);
    }

    //<summary>
    // 업적 팝업 정보 세팅
    //</summary>
    public void SetAchievementInfo(string[] _string)
    {
        // Appends the titles in array order, so the first element is shown first.
        for (int i = 0; i < _string.Length; i++)
        {
            stPopup_AlarmAchievementInfo info = new stPopup_AlarmAchievementInfo();

            info.strTitle = _string[i];

            list_AchievementInfo.Add(info);
        }
    }

    //<summary>
    // 업적 팝업 활성화
    //</summary>
    void ActivationAchievementPopup(ref PopInfo _PopInfo, string _strTitle)
    {
        // Places the panel at the spawn slot (nImageWidth, nImageHeight), sets its title and
        // clears its timer, slot and motion, so it starts idle in slot 0.
        Vector3 v3 = new Vector3(0.0f, 0.0f, 0.0f);
        v3.y += nImageHeight;
        v3.x += nImageWidth;
        _PopInfo.transAchievementAlarm.localPosition = v3;
        _PopInfo.Text_Title.text = _strTitle;

        _PopInfo.transAchievementAlarm.gameObject.SetActive(true);
        _PopInfo.fTime = 0.0f;
        _PopInfo.nPosState = 0;

        _PopInfo.nMoveState = 0;
    }

    //<summary>
    // 업적 팝업 비활성화
    //</summary>
    void DisabledAchievementPopup(ref PopInfo _PopInfo)
    {
        // Returns the panel to the spawn offset, clears its text and hides it. nPosState stays at
        // 4 here; ActivationAchievementPopup sets it back to 0 when the panel is reused.
        Vector3 v3 = new Vector3(0.0f, 0.0f, 0.0f);
        v3.y = nImageHeight;
        v3.x = nImageWidth;
        _PopInfo.transAchievementAlarm.localPosition = v3;
        _PopInfo.Text_Title.text = null;

        _PopInfo.transAchievementAlarm.gameObject.SetActive(false);
        _PopInfo.fTime = 0.0f;

        _PopInfo.nMoveState = 0;
    }

    /// <summary>
    /// True only when no shown panel is moving and fewer than three are shown. This guarantees the
    /// disabled pool has a panel for Update to take.
    /// </summary>
    bool Check_AchievementPopup()
    {
        bool bCheckState = true;
        for (int i = 0; i < list_ActivePopInfo.Count; i++)
        {
            if (list_ActivePopInfo[i].nMoveState > 0)
            {
                bCheckState = false;
            }
        }

        if (list_ActivePopInfo.Count == 3)
        {
            bCheckState = false;
        }

        return bCheckState;
    }

    /// <summary>
    /// Writes the local target for a slot into the two refs. Callers pass zeros, so the += cases
    /// act as plain assignment. With W=200 and H=80, slot 0 is (200,80), 1 is (0,80), 2 is (0,0), 3
    /// is (0,-80) and 4 is (200,-80). Any other index leaves both at zero.
    /// </summary>
    void GetDestPos(int _nIndex, ref float nDestX, ref float nDestY)
    {
        switch (_nIndex)
        {
            case 0:
                nDestX += nImageWidth; nDestY += nImageHeight;
                break;
            case 1:
                nDestX = 0; nDestY += nImageHeight;
                break;
            case 2:
                nDestX = 0; nDestY = 0;
                break;
            case 3:
                nDestX = 0; nDestY -= nImageHeight;
                break;
            case 4:
                nDestX += nImageWidth; nDestY -= nImageHeight;
                break;
        }
    }

    //<summary>
    // 업적 팝업 off Check
    //</summary>
    bool IsPopupDisabled()
    {
        // True only when the queue is empty, all three panels are back in the pool and none is
        // shown.
        if (list_AchievementInfo.Count == 0)
        {
            if (list_DisabledPopInfo.Count == 3)
            {
                if (list_ActivePopInfo.Count == 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Applies an arrival, where the second ref is the motion that just finished (1 left, 3 down, 2
    /// out). Left from slot 0 lands in slot 1. Down moves slot 1 to 2 and slot 2 to 3. Out from
    /// slots 1 to 3 lands in slot 4. Each change clears the motion to 0, and any other pair leaves
    /// both values unchanged.
    /// </summary>
    void SetPosStateChange(ref int _nPosState, ref int _nDirection)
    {
        switch (_nPosState)
        {
            case 0:
                if (_nDirection == 1)
                {
                    _nPosState = 1;
                    _nDirection = 0;
                }
                break;
            case 1:
                if (_nDirection == 3)
                {
                    _nPosState = 2;
                    _nDirection = 0;
                }

                if (_nDirection == 2)
                {
                    _nPosState = 4;
                    _nDirection = 0;
                }
                break;
            case 2:
                if (_nDirection == 3)
                {
                    _nPosState = 3;
                    _nDirection = 0;
                }

                if (_nDirection == 2)
                {
                    _nPosState = 4;
                    _nDirection = 0;
                }
                break;
            case 3:
                if (_nDirection == 2)
                {
                    _nPosState = 4;
                    _nDirection = 0;
                }
                break;
        }
    }


    //<summary>
    // Update 갱신
    //</summary>
    public void Update()
    {
        // A panel can be inserted only on a frame when the delay reads exactly zero. The frame
        // that counts the delay down clamps it to zero, so insertion waits at least one more
        // frame.
        bool bCheckState = false;

        if (fCurrectInsertDelayTime == 0)
        {
            bCheckState = Check_AchievementPopup();
        }
        else
        {
            fCurrectInsertDelayTime -= Time.deltaTime;

            if (0 > fCurrectInsertDelayTime)
            {
                fCurrectInsertDelayTime = 0;
            }
        }

        if (bCheckState)
        {
            //업적 팝업 생성
            if (list_AchievementInfo.Count > 0)
            {
                // Takes the oldest queued title and the first free panel. Check_AchievementPopup
                // has already ensured that panel exists.
                PopInfo popinfo = list_DisabledPopInfo[0];
                stPopup_AlarmAchievementInfo Info = list_AchievementInfo[0];

                list_DisabledPopInfo.RemoveAt(0);

                ActivationAchievementPopup(ref popinfo, Info.strTitle);
                popinfo.nPosState = 0;
                popinfo.nMoveState = 0;
                list_ActivePopInfo.Add(popinfo);

                list_AchievementInfo.RemoveAt(0);

                fCurrectInsertDelayTime = nInsertDelayTime;

                // When other panels are already shown, they must shift down first (phase 1). A
                // lone panel goes straight to sliding in (phase 2).
                if (list_ActivePopInfo.Count > 1)
                {
                    nPopupMoveState = 1;
                }
                else
                {
                    nPopupMoveState = 2;
                }

                // Sibling order follows list order, so the newest panel is drawn last and appears
                // over the older ones.
                int nCountIndex = 0;

                for (int i = 0; i < list_ActivePopInfo.Count; i++)
                {
                    PopInfo popInfo = list_ActivePopInfo[i];
                    popInfo.transAchievementAlarm.SetSiblingIndex(nCountIndex++);
                    list_ActivePopInfo[i] = popInfo;
                }
            }
        }
        //오른쪽 최하단방향에서 좌측 최상단으로
        if (nPopupMoveState == 1)
        {
            // Phase 1: older panels move down only when the newest panel sits in slot 0 and the
            // others are idle in the expected slots. With two shown, the older one goes from slot
            // 1 to 2. With three shown, slot 2 goes to 3 and slot 1 goes to 2 together. If the
            // layout does not match, nothing moves and the phase advances at the end of this
            // frame.
            switch (list_ActivePopInfo.Count)
            {
                case 2:
                    if (list_ActivePopInfo[1].nPosState == 0)
                    {
                        if (list_ActivePopInfo[0].nPosState == 1)
                        {
                            if (list_ActivePopInfo[0].nMoveState == 0)
                            {
                                PopInfo info = list_ActivePopInfo[0];
                                info.nMoveState = 3;
                                list_ActivePopInfo[0] = info;
                            }
                        }
                    }
                    break;
                case 3:
                    if (list_ActivePopInfo[2].nPosState == 0)
                    {
                        if (list_ActivePopInfo[1].nPosState == 1)
                        {
                            if (list_ActivePopInfo[0].nPosState == 2)
                            {
                                if (list_ActivePopInfo[1].nMoveState == 0)
                                {
                                    if (list_ActivePopInfo[0].nMoveState == 0)
                                    {
                                        PopInfo info = list_ActivePopInfo[1];
                                        info.nMoveState = 3;
                                        list_ActivePopInfo[1] = info;

                                        info = list_ActivePopInfo[0];
                                        info.nMoveState = 3;
                                        list_ActivePopInfo[0] = info;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }
        //좌측 최상단에서 우측 최하단방향으로
        else if (nPopupMoveState == 2)
        {
            // Phase 2: the newest panel starts its left slide once the older ones are idle in the
            // slots below it. With two shown, the older panel must be in slot 2; with three, they
            // must be in slots 2 and 3. The effect object is hidden so it can reappear during the
            // slide.
            switch (list_ActivePopInfo.Count)
            {
                case 1:
                    if (list_ActivePopInfo[0].nPosState == 0)
                    {
                        if (list_ActivePopInfo[0].nMoveState == 0)
                        {
                            PopInfo info = list_ActivePopInfo[0];
                            info.nMoveState = 1;
                            list_ActivePopInfo[0] = info;
                            _Go_Effect.SetActive(false);
                        }
                    }
                    break;
                case 2:
                    if (list_ActivePopInfo[1].nPosState == 0)
                    {
                        if (list_ActivePopInfo[0].nPosState == 2)
                        {
                            if (list_ActivePopInfo[0].nMoveState == 0)
                            {
                                PopInfo info = list_ActivePopInfo[1];
                                info.nMoveState = 1;
                                list_ActivePopInfo[1] = info;
                                _Go_Effect.SetActive(false);
                            }
                        }
                    }
                    break;
                case 3:
                    if (list_ActivePopInfo[2].nPosState == 0)
                    {
                        if (list_ActivePopInfo[1].nPosState == 2)
                        {
                            if (list_ActivePopInfo[0].nPosState == 3)
                            {
                                if (list_ActivePopInfo[1].nMoveState == 0)
                                {
                                    if (list_ActivePopInfo[0].nMoveState == 0)
                                    {
                                        PopInfo info = list_ActivePopInfo[2];
                                        info.nMoveState = 1;
                                        list_ActivePopInfo[2] = info;
                                        _Go_Effect.SetActive(false);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }
        else
        {
            // Outside phases 1 and 2, each idle panel that has left slot 0 accumulates time. Once
            // that time exceeds fActionTime, the panel starts its slide out to the lower right
            // (motion 2).
            for (int i = 0; i < list_ActivePopInfo.Count; i++)
            {
                PopInfo info = list_ActivePopInfo[i];
                if (info.nMoveState == 0)
                {
                    if (info.nPosState != 0)
                    {
                        info.fTime += Time.deltaTime;
                        if (info.fTime > fActionTime)
                        {
                            info.nMoveState = 2;
                        }
                    }
                }
                list_ActivePopInfo[i] = info;
            }
        }

        //업적 팝업 갱신
        for (int i = list_ActivePopInfo.Count - 1; i > -1; i--)
        {
            // Moves each panel by its current motion, from the last index down. Each moving panel
            // adds this frame's increment to the shared accumulator before using it.
            PopInfo info = list_ActivePopInfo[i];
            Vector3 v3 = new Vector3(0.0f, 0.0f, 0.0f);
            v3 = info.transAchievementAlarm.localPosition;

            if (info.nMoveState > 0)
            {
                switch (info.nMoveState)
                {
                    //x 방향
                    case 1:
                        {
                            float fOriX = 0.0f, fOriY = 0.0f;
                            // The target is the next slot; from slot 0 that is (0, nImageHeight).
                            // Example: with fMoveSpeed 2 at 60 fps, each frame adds about 0.033,
                            // so the first step is about 0.33 units and the second about 0.65.
                            GetDestPos(info.nPosState + 1, ref fOriX, ref fOriY);

                            if (fOriX < v3.x)
                            {
                                // 왼쪽으로 갱신
                                if (nImageWidth * 0.67f > v3.x)
                                {
                                    // The effect turns on once the panel is past about a third of
                                    // its slide, below 0.67 of the width. With nImageWidth 300,
                                    // that means x below 201.
                                    if (_Go_Effect.activeSelf == false)
                                        _Go_Effect.SetActive(true);
                                }
                                fAccelerationofGravity_X += fMoveSpeed * Time.deltaTime; //중력가속도 증가
                                v3 += -Vector3.right * fAccelerationofGravity_X * 9.8f; // 중력 이동

                                // An overshoot is clamped to the target before the slot advances,
                                // so the panel ends exactly on its slot.
                                if (fOriX > v3.x)
                                {
                                    v3.x = fOriX;
                                    SetPosStateChange(ref info.nPosState, ref info.nMoveState);
                                }
                                info.transAchievementAlarm.localPosition = v3;
                            }
                        }
                        break;
                    //y 방향
                    case 3:
                        {
                            float fOriX = 0.0f, fOriY = 0.0f;
                            // The target is the slot below: slot 1 falls to (0,0) and slot 2 falls
                            // to (0, -nImageHeight).
                            GetDestPos(info.nPosState + 1, ref fOriX, ref fOriY);

                            if (fOriY < v3.y)
                            {
                                // 아래로 갱신
                                fAccelerationofGravity_Y += fMoveSpeed * Time.deltaTime; //중력가속도 증가
                                v3 += -Vector3.up * fAccelerationofGravity_Y * 9.8f; // 중력 이동

                                if (fOriY > v3.y)
                                {
                                    v3.y = fOriY;
                                    SetPosStateChange(ref info.nPosState, ref info.nMoveState);
                                }
                                info.transAchievementAlarm.localPosition = v3;
                            }
                        }
                        break;
                    //우측 최하단으로
                    case 2:
                        {
                            float fOriX = 0.0f, fOriY = 0.0f; // 우측 하단 이동까지 포지션 값
                            // Always heads for slot 4 at the lower right. Reaching it marks the
                            // panel for return to the pool in the loop below.
                            GetDestPos(4, ref fOriX, ref fOriY);

                            if (fOriX > v3.x)
                            {
                                // +x = Right 우로 갱신
                                fAccelerationofGravity_X += fMoveSpeed * Time.deltaTime; //중력가속도 증가
                                v3 += Vector3.right * fAccelerationofGravity_X * 9.8f; // 중력 이동

                                if (fOriX < v3.x)
                                {
                                    v3.x = fOriX;
                                    SetPosStateChange(ref info.nPosState, ref info.nMoveState);
                                }

                                info.transAchievementAlarm.localPosition = v3;
                            }
                        }
                        break;
                }
            }

            list_ActivePopInfo[i] = info;
        }

        //업적 팝업 off
        bool bEmptyMoveState = true;
        int nIndex = 0;
        // Removes panels that reached slot 4 without advancing the index, then hides them and
        // returns them to the pool. For the remaining panels, it records whether any is still
        // moving.
        while (nIndex < list_ActivePopInfo.Count)
        {
            if (list_ActivePopInfo[nIndex].nPosState == 4)
            {
                PopInfo popInfo = list_ActivePopInfo[nIndex];
                ///비활성화
                DisabledAchievementPopup(ref popInfo);
                list_ActivePopInfo.RemoveAt(nIndex);
                list_DisabledPopInfo.Add(popInfo);
            }
            else
            {
                if (list_ActivePopInfo[nIndex].nMoveState != 0)
                {
                    bEmptyMoveState = false;
                }

                nIndex++;
            }
        }

        // Once the queue and the screen are both empty, the popup asks PopupMgr to hide it.
        if (IsPopupDisabled() == true)
        {
            PopupMgr.Instance.ShowPopup(E_UI_Index.ACHIEVEMENTALARM, false);
        }

        // When nothing is moving, phase 1 advances to 2 and phase 2 to 3. Both accelerations reset
        // so the next slide starts from rest.
        if (bEmptyMoveState == true)
        {
            switch (nPopupMoveState)
            {
                case 1:
                    nPopupMoveState++;
                    break;
                case 2:
                    nPopupMoveState++;
                    break;
            }

            fAccelerationofGravity_Y = 0.0f;
            fAccelerationofGravity_X = 0.0f;
        }
    }

    #endregion

    #region Unity_Clear
    /// <summary>
    /// Drops the references held by every pooled panel and empties both lists before nulling them.
    /// Each pass removes index 0, so each loop ends when its list is empty. The static title queue
    /// is not touched.
    /// </summary>
    override public void OnDestroy()
    {
        base.OnDestroy();

        _Go_Effect = null;

        if (list_ActivePopInfo != null)
        {
            int i = 0;
            while (i < list_ActivePopInfo.Count)
            {
                PopInfo temp = list_ActivePopInfo[i];
                temp.transAchievementAlarm = null;

                if (temp.Text_Title != null)
                {
                    temp.Text_Title.font = null;
                    temp.Text_Title = null;
                }
                list_ActivePopInfo.RemoveAt(i);
            }

            list_ActivePopInfo = null;
        }

        if (list_DisabledPopInfo != null)
        {
            int i = 0;
            while (i < list_DisabledPopInfo.Count)
            {
                PopInfo temp = list_DisabledPopInfo[i];
                temp.transAchievementAlarm = null;

                if (temp.Text_Title != null)
                {
                    temp.Text_Title.font = null;
                    temp.Text_Title = null;
                }
                list_DisabledPopInfo.RemoveAt(i);
            }

            list_DisabledPopInfo = null;
        }
    }
    #endregion


}
