/*
 * Shows the splash canvas one frame after start, fades the background pieces in from transparent,
 * loads the MainLoading scene asynchronously, waits until at least half a second has passed since
 * the fade ended, and then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Splash : MonoBehaviour {

	public Canvas canvas;
	public Image[] backgroundPiece = new Image[2];
	
	public void	Awake()
	{
		canvas.enabled = false;
	}
	
	void Start ()
	{
		GlobalController.Instance.SetResolution();
		StartCoroutine(SplashRoutine());
	}
	
	IEnumerator	SplashRoutine()
	{
		yield return new WaitForEndOfFrame();
		
		canvas.enabled = true;
		
		Color newColor = Color.white;
		newColor.a = 0.0f;
		
		for (int i = 0; i < backgroundPiece.Length; i++)
		{
			backgroundPiece[i].color = newColor;
		}
		
		while(true)
		{
			yield return null;
			
			// Alpha grows by frame time, so the fade takes about one second whatever the frame
			// rate.
			newColor.a = newColor.a + Time.deltaTime;
			if (newColor.a >= 1.0f)
			{
				newColor.a = 1.0f;
				break;
			}
			else
			{
				for (int i = 0; i < backgroundPiece.Length; i++)
				{
					backgroundPiece[i].color = newColor;
				}
			}
		}
		
		for (int i = 0; i < backgroundPiece.Length; i++)
		{
			backgroundPiece[i].color = newColor;
		}
		
		// The timer starts before loading, so load time counts toward the half-second wait.
		float tempTime = Time.time;
		
		AsyncOperation async = SceneManager.LoadSceneAsync("MainLoading");
		yield return async;
		
		while(Time.time - tempTime < 0.5f)
		{
			yield return null;
		}
		Destroy(this.gameObject);
	}

	public void OnDestroy()
	{
		for(int i=0; i<backgroundPiece.Length; ++i)
		{
			backgroundPiece[i].sprite = null;
		}
		backgroundPiece = null;
	}
}
