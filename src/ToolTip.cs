/*
 * Shows a localized text box sized to its content. SetToolTip hides the box and sets the text from
 * LanguageData. After one frame it shows the box and sizes it to the text's preferred width and
 * height plus 40 each, so the box appears only once sized.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ToolTip : MonoBehaviour
{
    public GameObject viewObject;
    public Text toolTipText;

    private RectTransform myRect;
    public RectTransform MyRect
    {
        get { return myRect; }
    }

	void Awake ()
	{
        myRect = (RectTransform)transform;

        toolTipText.font = GlobalController.mainFont;
	}

    public void SetToolTip(string stringName)
    {
        viewObject.SetActive(false);
        toolTipText.text = LanguageData.LoadString(stringName);
        StartCoroutine(AutoRect());
    }

    IEnumerator AutoRect()
    {
        yield return null;
        viewObject.SetActive(true);
        myRect.sizeDelta = new Vector2(toolTipText.preferredWidth + 40, toolTipText.preferredHeight + 40);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
