/*
 * Puts an illustration behind the main screen's other UI. It prefers a prefab from an asset bundle
 * file in persistentDataPath and falls back to a prefab in Resources when that file cannot be read
 * or loaded. LobbyLoad keeps this object alive across the scene change, turns the loading
 * indicator on and loads Lobby. Destroying the object turns the indicator off.
 */
using UnityEngine;
using System.Collections;
using FenneVo;
using System;
using System.IO;

public class MainLoading : MonoBehaviour {
    private Transform illustration;
	public void Awake () {
		ChangeBackGround();
    }

    public void ChangeBackGround()
    {
        if(LoadChangeBackGround())
            return;
        LoadBasicBackGround();
    }

    public bool LoadChangeBackGround()
    {
        string key = string.Format("UI_Prefab/MainIllustration_change");
        string hash = "0050a6a0dfa6484d5a9969c06800c949655c1a44/1f6915f94d4167e3de08e0db8f9ffd5025aa908d";
        // Any exception while reading or loading the bundle returns false before the current
        // illustration is touched, so ChangeBackGround falls back to the basic one.
        try
        {
            var path = string.Format("{0}/{1}.taldalio", Application.persistentDataPath,hash);
            var stream = File.ReadAllBytes(path);
            var bundleMgrInfo = new BundleMgrInfo(AssetBundle.LoadFromMemory(stream));
            AssetManager.AddBundle(key, bundleMgrInfo);
        }
        catch(Exception)
        {
            return false;
        }

        if(illustration != null)
            Destroy(illustration.gameObject);

        illustration = GameObject.Instantiate(AssetManager.Load<GameObject>(key)).transform;
        illustration.SetParent(transform);
        // As the first sibling, the illustration renders behind the rest of this object's
        // children.
        illustration.SetAsFirstSibling();
        illustration.localScale = Vector3.one;
        illustration.localPosition = Vector2.zero;

        AssetManager.UnloadUnusedAssets();
        return true;
    }

    public void LoadBasicBackGround()
    {
        if (illustration != null)
            Destroy(illustration.gameObject);

        illustration = (Instantiate(Resources.Load<Transform>("UI_Prefab/MainIllustration_basic")) as Transform);
        illustration.SetParent(transform);
        illustration.SetAsFirstSibling();
        illustration.localScale = Vector3.one;
        illustration.localPosition = Vector2.zero;
    }

    public void LobbyLoad()
	{
		// The non-additive Lobby load would otherwise destroy this object and stop its coroutine
		// before the load completes.
		DontDestroyOnLoad(gameObject);
		GlobalController.Instance.SetLoadingProgress(true,true);
		StartCoroutine(Waiting());
	}

	/// <summary>
    /// 씬을 로드시킨다.
    /// </summary>
    /// <returns>The load.</returns>
    IEnumerator Waiting()
    {
        Resources.UnloadUnusedAssets();
		yield return 0;
		yield return AssetManager.LoadLevelAsync("Lobby");
    }

	void SelfDestroy()
	{
		Destroy(gameObject);

	}

	public void OnDestroy()
	{
		GlobalController.Instance.SetLoadingProgress(false,true);
	}
}
