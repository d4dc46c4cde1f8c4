/*
 * A server list entry that caches its second Image and first Text child in Awake, then sets the
 * state sprite, name, font and active flag through small setters.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerItem : MonoBehaviour
{
    // Component
    private GameObject myObject;
    private Image ImgState;
    private Text Txtname;

    #region MonoBehaviour
    public void Awake()
    {
        // Init Component
        myObject = this.gameObject;
        // GetComponentsInChildren also returns an Image on this object itself, so index 1 is the
        // next Image in hierarchy order. With only one Image, ImgState stays null.
        Image[] ImgArry = GetComponentsInChildren<Image>();
        if (ImgArry.Length > 1) {
            ImgState = ImgArry[1];
        }
        Txtname = GetComponentInChildren<Text>();
    }
    #endregion

    #region Install
    public void SetActive(bool active)
    {
        myObject.SetActive(active);
    }

    public void SetState(Sprite state)
    {
        ImgState.sprite = state;
    }

    public void SetFont(Font font)
    {
        Txtname.font = font;
    }

    public void SetName(string name)
    {
        Txtname.text = name;
    }

    public void SetItem(Sprite state, string name)
    {
        ImgState.sprite = state;
        Txtname.text = name;
    }
    #endregion

}
