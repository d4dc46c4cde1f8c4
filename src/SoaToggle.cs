/*
 * Turns a Button into a two-state toggle. Each click flips the state, puts the matching normal
 * sprite on the target graphic's Image, passes the matching pressed sprite to SetPressedSprite,
 * and then raises onToggle with the new state. SetToggle changes the looks and state without the
 * event, and Awake starts off.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Button), typeof(Image))]
public class SoaToggle : MonoBehaviour 
{
	public Sprite normal;
	public Sprite press;

	public Sprite ToggleNormal;
	public Sprite TogglePress;

	public SoaBoolEvent onToggle;

	private Button myButton;
	private bool toggle = false;

	void Awake()
	{
		myButton = this.GetComponent<Button>();
		myButton.onClick.AddListener(Toggle);
        SetToggle(false);
	}

    public void SetToggle(bool toggle)
    {
        this.toggle = toggle;

        if (toggle)
        {
            myButton.targetGraphic.GetComponent<Image>().sprite = ToggleNormal;
            myButton.SetPressedSprite(TogglePress);
        }
        else
        {
            myButton.targetGraphic.GetComponent<Image>().sprite = normal;
            myButton.SetPressedSprite(press);
        }
    }

    private void Toggle()
    {
        toggle = !toggle;
        SetToggle(toggle);
        onToggle.Invoke(toggle);
    }
}
