/*
 * On Awake, puts the normal loading view on top of this object's children and starts a coroutine
 * that clears audio, unloads asset bundles, waits a frame and then loads the Lobby scene
 * additively.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LobbyLoading : MonoBehaviour {

	public void Awake () {
        var view = GameObject.Instantiate(AssetManager.Load<GameObject>("Loading_Img/NomalLoadView"));
        var trans = view.transform;
        trans.SetParent(transform);
		trans.SetAsLastSibling();
		trans.localScale = new Vector3 (1,1,1f);
		trans.localPosition = Vector3.zero;
		StartCoroutine(StageLoad());
    }

    #region Coroutines
	/// <summary>
    /// 씬을 로드시킨다.
    /// </summary>
    /// <returns>The load.</returns>
    IEnumerator StageLoad()
    {
		SoundMgr.Instance.ClearAudio();
		AssetManager.UnloadAssetBundle();
        yield return null;

		// Additive loading keeps this loading object and its view in place while Lobby loads.
		yield return AssetManager.LoadLevelAdditiveAsync("Lobby");
    }
    #endregion

    void SelfDestroy()
	{
		Destroy(gameObject);
	}

	public void OnDestroy()
	{

	}
}
