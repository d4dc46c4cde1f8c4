/*
 * Drives a single dialogue box. SetFace loads a portrait pair and may set a speaker name. SetTalk
 * shows the box in one of three layouts with the given text, then keeps yielding until the box is
 * hidden. OnButtonUp is the dismiss handler that hides it. EnableBtnVirtual places an extra button
 * over a target area and keeps it enabled until the next dismissal, and the skip handler asks
 * PopupMgr for a confirmation popup whose choice callback is SendChoice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class TalkBox : MonoBehaviour 
{
	public enum BoxType
	{
		Big = 0,
		smallMiddle,
		SmallBottom,

		// SetTalk의 기본값과 같은 큰 상자
		NONE = Big,
		TalkBox1 = Big,
	}

	public GameObject bigGround;
	public GameObject smallGround;
	public RectTransform textRectTrasnform;

	public Image imgFaceBig;
	public Image imgFaceSmall;

	public Text[] talkTxt = new Text[2];
	public GameObject touchContinue;

    public Button btnBox;
    public Button btnVirtual;

	public Button btnSkip;

	public List<int>	nTutorialIndex = new List<int>();

	private GameObject MyGameObject;

	public void Awake()
	{
		// The GameObject is cached here, and IsActive, SetActive and the wait loop in SetTalk all
		// read it, so none of them may run before Awake.
		MyGameObject = gameObject;
        // The virtual button starts disabled; within this class only EnableBtnVirtual turns it
        // back on.
        btnVirtual.interactable = false;
	}

	public bool IsActive()
	{
		return MyGameObject.activeSelf;
	}

	public void SetActive( bool Active )
	{
		MyGameObject.SetActive( Active );
	}

	public  void	SetFace( int ID, int n)
	{
		// The loaded array must hold at least two sprites: index 0 goes to the big box portrait
		// and index 1 to the small one.
		Sprite[] sprFace = AssetManager.LoadAll<Sprite>("Icon_Npc/npc_" + ID);

		imgFaceBig.sprite = sprFace[0];
		imgFaceSmall.sprite = sprFace[1];

		// Only IDs 1 and 2 write a name into talkTxt[0]; any other ID leaves the previous name
		// text as it is.
		switch( ID ) 
		{
		case 0:	break;
		case 1:	talkTxt[0].text = "레나";			break;
		case 2: talkTxt[0].text = "레이첼";		break;
		}
	}

	public IEnumerator	SetTalk( string talk, BoxType boxType = BoxType.Big, bool touchEnable = true, bool bSkip = true )
	{
		if( !IsActive() )
		{
			SetActive( true );
		}

		// This sets both the component and interactable, since OnButtonUp clears
		// interactable.
		btnSkip.enabled = bSkip;
		btnSkip.interactable = bSkip;

		// Each layout sets the background, text anchor position, font size of both texts and text
		// rect size together. Big is the only layout that shows the touch-to-continue marker, and
		// the two small layouts differ only in the small background's position and the text's y
		// anchor.
		switch( boxType )
		{
			case BoxType.Big:
			bigGround.SetActive( true );
			smallGround.SetActive( false );
			textRectTrasnform.anchoredPosition = new Vector2(129, 126);
			talkTxt[0].fontSize = talkTxt[1].fontSize = 26;
			textRectTrasnform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 905);
			textRectTrasnform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 186);
			touchContinue.SetActive( true );
			break;
			
			case BoxType.smallMiddle:
			bigGround.SetActive( false );
			smallGround.SetActive( true );
			smallGround.transform.localPosition = Vector2.zero;
			textRectTrasnform.anchoredPosition = new Vector2(25, 359);
			talkTxt[0].fontSize = talkTxt[1].fontSize = 20;
			textRectTrasnform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 350);
			textRectTrasnform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 90);
			touchContinue.SetActive( false );
			break;

			case BoxType.SmallBottom:
			bigGround.SetActive( false );
			smallGround.SetActive( true );
			smallGround.transform.localPosition = new Vector2(0, -226);
			textRectTrasnform.anchoredPosition = new Vector2(25, 133);
			talkTxt[0].fontSize = talkTxt[1].fontSize = 20;
			textRectTrasnform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 350);
			textRectTrasnform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 90);
			touchContinue.SetActive( false );
			break;
		}

        btnBox.interactable = touchEnable;
        // talkTxt[1] carries the spoken line, while talkTxt[0] holds the name set by SetFace.
        talkTxt[1].text = talk;

		// Yields every frame until the box's GameObject is deactivated, normally through
		// OnButtonUp, so a caller can yield on SetTalk to wait for the dialogue to be dismissed.
		while( MyGameObject.activeSelf ) { yield return null; }
	}

    //버특위치를 조정할꺼라서 
	public	void	EnableBtnVirtual( Vector2 pos, GameObject target = null )
	{
        btnVirtual.interactable = true;
        btnVirtual.transform.position = pos;

		if( target != null )
		{
            btnVirtual.targetGraphic.rectTransform.sizeDelta = target.GetComponent<RectTransform>().sizeDelta;
		}
		else
		{
            btnVirtual.targetGraphic.rectTransform.sizeDelta = new Vector2(100, 100);
		}
	}

	public void	EnableBtnVirtual( Transform targetTransfrom )
	{
        btnVirtual.interactable = true;

        btnVirtual.transform.position = targetTransfrom.position;
        // The cast gives null unless the transform is a RectTransform, so this overload needs a UI
        // element as its target.
        btnVirtual.targetGraphic.rectTransform.sizeDelta = (targetTransfrom as RectTransform).sizeDelta;
	}

	public void	OnButtonUp()
	{
        // Disables the virtual and skip buttons before hiding, so the next SetTalk or
        // EnableBtnVirtual call has to turn them back on.
        btnVirtual.interactable = false;
		btnSkip.interactable = false;
		
		SetActive( false );
	}

	public void OnbuttonUp_Skip()
	{
		if( PopupMgr.Instance )
		{
			PopupMgr.Instance.puCommonSelectWin.nType		= FenneVo.E_Choice_Type.TOTORIAL_SKIP;
			PopupMgr.Instance.puCommonSelectWin.ChoiceFunction		= SendChoice;
			PopupMgr.Instance.ShowPopup( FenneVo.E_UI_Index.COMMONSELECT ,true);
		}
	}
	public void SendChoice()
	{
	}

	public void OnDestroy()
	{
		bigGround = null;
		smallGround = null;
		textRectTrasnform = null;
		imgFaceBig = null;
		imgFaceSmall = null;
		talkTxt = null;
		btnBox = null;
		btnSkip = null;
		MyGameObject = null;
	}

}
