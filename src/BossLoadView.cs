/*
 * Fills the two background images on Awake with the first two sprites loaded for the current
 * GlobalController.LoadStage, and clears them when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossLoadView : MonoBehaviour {
	public Image[] BackgroundPeice = new Image[2];

	public void Awake () {
        var backGround = AssetManager.LoadAll<Sprite>(string.Format("Loading_Img/ui_loading_stage{0}", GlobalController.LoadStage));
        BackgroundPeice[0].sprite = backGround[0];
        BackgroundPeice[1].sprite = backGround[1];
	}

	public void OnDestroy()
	{
		for(int i = 0; i < BackgroundPeice.Length; i++)
		{
			BackgroundPeice[i].sprite = null;
		}

		BackgroundPeice = null;
	}
}
