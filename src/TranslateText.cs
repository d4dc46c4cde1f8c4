/*
 * Replaces the sibling Text's content with the string looked up by stringName, once in Awake or
 * whenever Translate is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateText : MonoBehaviour {

	public	string	stringName;

    public void Awake()
    {
        Translate();
    }

    public void Translate()
    {
        Text uiText = GetComponent<Text>();
        string fetchedString = LanguageData.LoadString(stringName);

        // An empty lookup or a missing Text leaves the existing text unchanged.
        if (!string.IsNullOrEmpty(fetchedString) && uiText != null)
        {
            uiText.text = fetchedString;
        }
    }
}
