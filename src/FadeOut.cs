using UnityEngine;

public class FadeOut : MonoBehaviour {
	public GUITexture GuiTexture;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Color color = GuiTexture.color;
		// Alpha drops by 1 every 5 seconds; the component removes itself once alpha goes below
		// zero.
		color.a -= Time.deltaTime / 5;
		if(color.a < 0.0f)
		{
			Destroy(this);
		}
		GuiTexture.color = color;
	}
}
