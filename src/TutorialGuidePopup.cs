/*
 * Fills a two-line tutorial popup with a title and a description for one of three topics, and
 * resizes its height to fit.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialGuidePopup : MonoBehaviour
{
    RectTransform MyRectTransform;
    public Text[] GuideText = new Text[2];

    void Awake()
    { 
        MyRectTransform = GetComponent<RectTransform>();

        // Assumes GuideText holds at least two assigned Text components.
        for ( int i = 0; i < 2; ++i )
        {
            GuideText[i].text = string.Empty;
        }

    }

    public void SetActive( int _nType = 0 )
    {
        GuideText[0].fontSize = 22;
        GuideText[1].fontSize = 22;

        // A type outside 0 to 2 only resets the font sizes, keeping the previous text and height.
        switch ( _nType )
        {
            case 0://레벨
                MyRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 100.0f);
                GuideText[0].text = "레벨";
                GuideText[1].text = "캐릭터의 현재 레벨을 표시해요.";
                break;
            case 1://체력
                MyRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 130.0f);
                GuideText[0].text = "체력";
                GuideText[1].text = "캐릭터의 현재 체력을 표시해요.\r\n체력이 모두 없어지면 캐릭터가 쓰러져요.";
                break;
            case 2://설정
                MyRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 100.0f);
                GuideText[0].text = "설정";
                GuideText[1].text = "게임 설정을 변경할 수 있어요.";
                break;
        }
    }

}
