/*
 * Fills a loading screen with two different tips, picked at random from five built-in messages,
 * and two backgrounds from one of three random sprite sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class NomalLoadView : MonoBehaviour
{
    public Image[] BackGround = new Image[2];

    public Text[] TipText = new Text[2];

    public void Awake()
    {
        string[] CommonTipMessage = new string[5] { "적의 공격은 방어 버튼으로 데미지를 최소화 할 수 있습니다.",
                                                    "스테이지 클리어가 힘들다면 장비를 강화해 보세요.",
                                                    "스테이지 클리어가 힘들다면 스킬을 강화해 보세요.",
                                                    "몬스터 카드는 최대 2개까지 장착 가능합니다.", 
                                                    "분노 게이지가 가득 차면 필살 스킬을 사용할 수 있습니다."};
        int tipIndex = 0;
        int TipIndex_First = Random.Range(0, 5);
        int TipIndex_Second = Random.Range(0, 5);
        // A clash moves the second index up one, or down when it is the last, so 4 and 4 become 4
        // and 3.
        if (TipIndex_Second == TipIndex_First)
        {
            if (TipIndex_Second == 4)
            {
                TipIndex_Second--;
            }
            else
            {
                TipIndex_Second++;
            }
        }
        TipText[0].text = CommonTipMessage[TipIndex_First];
        TipText[1].text = CommonTipMessage[TipIndex_Second];

        // Integer Random.Range excludes its maximum, so set 1, 2 or 3 is chosen; its first two
        // sprites fill the backgrounds.
        tipIndex = Random.Range(1, 4);
        Sprite[] loadSprite = AssetManager.LoadAll<Sprite>("Loading_Img/ui_loading_" + tipIndex);
        BackGround[0].sprite = loadSprite[0];
        BackGround[1].sprite = loadSprite[1];
    }

    public void OnDestroy()
    {
        TipText = null;
        for (int i = 0; i < BackGround.Length; ++i)
        {
            BackGround[i].sprite = null;
        }

        BackGround = null;
    }
}
