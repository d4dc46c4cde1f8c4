/*
 * Shows the attendance sheet. On wake, it gathers the check-box images under the second child,
 * marks the boxes before the current attendance index and, half a second later, shows a check
 * effect on the current box. Pressing OK or back reports to the server, clears the attendance flag
 * and asks PopupMgr to close the popup. Hiding invokes and drops CloseCall and destroys the
 * object, so each instance is shown once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
using System;

public class Pop_AttendanceCheck : UI_Root
{
	public Image[] backgroundPiece = new Image[2]; //출석부 배경 조각

    public GameObject ChekcProduction; // 체크 아이콘 이펙트
    public Button btn_Ok; // 출석 부 받기 버튼

    public Sprite spriteCheck; // 체크 스프라이트

    List<int> list_AttendanceInfo = new List<int>(); //출석부 정보 이턴 출석 정보..

	/// <summary>
	/// Filled in Awake from the children of the second child, in child order, so box i matches
	/// attendance index i+1.
	/// </summary>
	Image[] checkImage; // 출석부 즉 출석 체크 박스 이미지들

    public System.Action CloseCall;

    protected override void Awake()
    {
        base.Awake();
        SetActiveObj(true);

        // 출석부 배경 조각들 받기 + 체크 이미지들 받기
        var Piece = MyTransform.GetChild(1);
        checkImage = new Image[Piece.childCount];
        for (int i = 0; i < checkImage.Length; i++)
            checkImage[i] = Piece.GetChild(i).GetComponent<Image>();

		ChekcProduction.SetActive(false);
        // The popup shows itself as soon as it wakes.
        SetActive(true);
    }

	public override void SetActive(bool active)
	{
        if (active)
        {

			// Reparents the popup under the popup manager with unit scale and a fixed position,
			// then lets the manager set its sibling order.
			MyTransform.SetParent(cPopupMgr.transform);
			MyTransform.localScale = new Vector2(1f, 1f);
			MyTransform.position = new Vector2(0, -9);

			cPopupMgr.SetSiblingIndex(MyTransform);

			OpenSoundPlay();

            ShowShadowBG(true);

            // 출석체크
            ChekcProduction.transform.SetParent(checkImage[AchievemenInfoManager.GetInstance().indexAttendace - 1].transform);
            // The check effect has just been moved under the current box. indexAttendace is
            // one-based, so with index 3 the effect sits on box 2, and boxes 0 and 1 receive
            // spriteCheck.
            ChekcProduction.transform.localPosition = Vector2.zero;
            ChekcProduction.transform.localScale = Vector2.one;
            // The effect stays hidden until CheckAnimation shows it 0.5 seconds later.
            StartCoroutine(CheckAnimation());

            for (int i = 0; i < AchievemenInfoManager.GetInstance().indexAttendace - 1; i++)
                checkImage[i].sprite = spriteCheck;
        }
		else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);

            ChekcProduction.SetActive(false);

            // Invokes the close callback and clears it before the object is destroyed, so it runs
            // once.
            CloseCall.Call();
            CloseCall = null;

            Destroy(this.gameObject);
        }
	}

	public override void OnBackPressed()
	{
        // The back key acts like OK. OnOkButtonUp notifies the server, sets isAttendance to false
        // and closes through PopupMgr rather than calling SetActive directly.
        OnOkButtonUp();
	}

    IEnumerator CheckAnimation()
    {
        yield return new WaitForSeconds(.5f);
        
        ChekcProduction.SetActive(true);
    }

    // 출석 받기를 눌렀을 때
    public void OnOkButtonUp()
    {
        // 서버에 알림
        NetworkScript.Instance.SendAttendanceCheck_OK();

        // 출석 체크 bool 값 OFF
        AchievemenInfoManager.GetInstance().isAttendance = false;

        // 창 닫기
        PopupMgr.Instance.ShowPopup(E_UI_Index.ATTENDANCECHECK, false);
    }

    override public void OnDestroy()
    {
        base.OnDestroy();

        // Clears sprite references on the check boxes and background pieces, and clears the list
        // before nulling it.
        if (checkImage != null)
        {
            for (int i = 0; i < checkImage.Length; i++)
            {
                if (checkImage[i] != null)
                    checkImage[i].sprite = null;
            }

            checkImage = null;
        }

        if (list_AttendanceInfo != null)
        {
            list_AttendanceInfo.Clear();
            list_AttendanceInfo = null;
        }

        ChekcProduction = null;

        if (backgroundPiece != null)
        {
            for (int i = 0; i < backgroundPiece.Length; i++)
            {
                if (backgroundPiece[i] != null)
                    backgroundPiece[i].sprite = null;
            }

            backgroundPiece = null;
        }

        btn_Ok = null;
    }
}
