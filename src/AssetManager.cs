/*
 * Keeps a local cache of asset bundles in step with a server patch list, then serves assets from
 * those bundles or from Resources. ComparePatchList loads the stored name-to-version table from
 * PlayerPrefs and parses the patch text into _downList. It keeps only entries whose version
 * differs, deletes files no longer listed, and then runs DownLoadAsset, which writes each bundle
 * under persistentDataPath and records its version. Load, LoadAll and the LoadLevel calls go
 * through CreateBundle, which maps names through the relation table, caches each opened bundle in
 * _dicBundleStorage and returns null when no file exists. MB must be assigned before Init.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using FenneVo;

/// <summary>
/// Pairs a loaded bundle with a use counter. UnloadUnusedAssets unloads only bundles whose count is
/// zero or below. The counter is not clamped, so extra UnUse calls drive it negative and the bundle
/// still counts as unused.
/// </summary>
public class BundleMgrInfo
{
	private int inUse = 0;

	public AssetBundle assetBundle;

	public BundleMgrInfo( AssetBundle assetBundle )
	{
		this.assetBundle = assetBundle;
	}

	public int InUse { get { return inUse; } }

	public void Use()
	{
		++inUse;
	}

	public void UnUse()
	{
		--inUse;
	}

	public void Init()
	{
		inUse = 0;
	}
}

/// <summary>
/// One relation record: name is the bundle to open and items are the asset names found in it.
/// Serializable so that ReadRelationData can deserialize a List of these with BinaryFormatter.
/// </summary>
[System.Serializable]
public class RelationInfo
{
	public string name;
	public string[] items;

	public RelationInfo( string name, string[] items )
	{
		this.name = name;
		this.items = items;
	}
}

public static class AssetManager
{
	/// <summary>
	/// STAND while the patch list is compared, DOWNLOAD while DownLoadAsset runs, COMPLETE when
	/// nothing was needed or the loop ended. Once the state is COMPLETE, Init returns at once.
	/// </summary>
	public enum E_ASSET_DOWNLOAD_STATE
	{
		STAND,
		DOWNLOAD,
		COMPLETE
	} 

	public enum E_SCENE_LOAD_TYPE
	{
		LOADLEVEL,
		LOADLEVEL_ADDTIVE,
		LOADLEVEL_ASYNC,
		LOADLEVEL_ADDTIVE_ASYNC,
	}

	/// <summary>
	/// name is the label path plus the entry name, for example "ui/btn". pathName adds ".taldalio"
	/// and is appended to Define.bundleUrl. size is summed into the download totals.
	/// </summary>
	[System.Serializable]
	public class BundleDownInfo
	{
		public string name;
		public string pathName;
		public int version;
		public int size;

		public BundleDownInfo( string name, string pathName, int version, int size )
		{
			this.name = name;
			this.pathName = pathName;
			this.version = version;
			this.size = size;
		}
	}

	[System.Serializable]
	public class PatchInfo
	{
		public int version;

		public PatchInfo( int version )
		{
			this.version = version;
		}
	}

	/// <summary>
	/// Opened bundles keyed by bundle name, or by the relation's bundle name, so each file is read
	/// into memory only once.
	/// </summary>
	private static Dictionary<string, BundleMgrInfo> _dicBundleStorage = new Dictionary<string, BundleMgrInfo>();

	/// <summary>
	/// Installed version per bundle name, persisted by SavePathList. A value of -1 marks a bundle
	/// that is listed but not yet downloaded.
	/// </summary>
	private static Dictionary<string, PatchInfo> _dicPatchList = new Dictionary<string, PatchInfo>();
	/// <summary>
	/// Maps each item name to the RelationInfo whose bundle holds it. Filled by ReadRelationData.
	/// </summary>
	private static Dictionary<string, RelationInfo> _dicRelation = new Dictionary<string, RelationInfo>(); 

	private static WWW _downAsset;
	private static BundleDownInfo _nowDownInfo;
	private static int failedCount = 0;
	private static int _completeCount = 0;
	private static int _downloadFullSize = 0;
	private static int _downloadCompleteSize = 0;
	private static List< BundleDownInfo > _downList = new List< BundleDownInfo >();

	public static E_ASSET_DOWNLOAD_STATE eManagerState = E_ASSET_DOWNLOAD_STATE.STAND;
	public static MonoBehaviour MB;

	public static int CompleteCount { get { return _completeCount; } }
	public static int DownCount { get { return _downList.Count; } }
	public static int DownloadFullSize { get { return _downloadFullSize; } }
	/// <summary>
	/// Adds the finished part of the current download to the completed total, truncated to int.
	/// Example: 5000 completed, current item size 2000 at progress 0.25 gives 5000 + 500 = 5500.
	/// </summary>
	public static int DownloadCompleteSize
	{
		get 
		{ 
			if( _downAsset == null )
			{
				return _downloadCompleteSize;
			}
			int size = _downloadCompleteSize + (int)(_nowDownInfo.size * _downAsset.progress);
			return size;
		} 
	}

	public static void Init( string patch )
	{
		if( eManagerState == E_ASSET_DOWNLOAD_STATE.COMPLETE )
		{
			return;
		}

		eManagerState = E_ASSET_DOWNLOAD_STATE.STAND;

		MB.StartCoroutine( ComparePatchList( patch ) );
	}

	public static IEnumerator ComparePatchList( string patch )
	{
		LoadPathList();
		// Starts as a copy of every recorded bundle. Each name still in the patch list is removed
		// from it, and what remains is deleted below.
		Dictionary<string, PatchInfo> unUsedList = new Dictionary<string, PatchInfo>(_dicPatchList);

		// Waits for Unity's cache system to be ready before parsing and comparing.
		while( Caching.ready == false )
		{
			yield return null;
		}

		ParsingPatchList( patch, _downList );

		// Iterates backwards so that RemoveAt(i) does not shift entries that have not been visited
		// yet.
		for( int i = _downList.Count - 1; i >= 0 ; --i )
		{
			PatchInfo info;
			if( _dicPatchList.TryGetValue( _downList[i].name, out info ) )
			{
				unUsedList.Remove( _downList[i].name );

				if( info.version == _downList[i].version )
				{
					_downList.RemoveAt(i);
				}
				else
				{
					_downloadFullSize += _downList[i].size;
				}
			}
			else
			{
				// A new bundle is registered at version -1 so that DownLoadAsset can later set
				// _dicPatchList[name].version without a missing key.
				info = new PatchInfo( -1 );
				_dicPatchList.Add( _downList[i].name, info );
				_downloadFullSize += _downList[i].size;
			}
		}

        // 새일러스트 정상 업데이트용
        // _downList 안에 id가 0050a6a0dfa6484d5a9969c06800c949655c1a44/1f6915f94d4167e3de08e0db8f9ffd5025aa908d 값이 있는지 체크
        // unUsedList 안에 id가 0050a6a0dfa6484d5a9969c06800c949655c1a44/1f6915f94d4167e3de08e0db8f9ffd5025aa908d 값이 있는지 체크
        // 위 값이 붙잡혔을 경우 changeIllustation = true 로 설정
        if ((_downList.Find(item => item.name == "0050a6a0dfa6484d5a9969c06800c949655c1a44/1f6915f94d4167e3de08e0db8f9ffd5025aa908d")) != null || 
            unUsedList.ContainsKey("0050a6a0dfa6484d5a9969c06800c949655c1a44/1f6915f94d4167e3de08e0db8f9ffd5025aa908d"))
        {
            changeIllustration = true;
        }

        // Each stale file is deleted only if its full path resolves inside persistentDataPath. Its
        // entry is removed from the table in either case.
        foreach( var pair in unUsedList )
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat( "{0}/{1}.taldalio", Application.persistentDataPath, pair.Key );

			if( IsInsideDataPath( builder.ToString() ) && File.Exists( builder.ToString() ) )
			{
				File.Delete( builder.ToString() );
			}

			_dicPatchList.Remove( pair.Key );
		}

		// Saved before downloading so that the new -1 entries and the removals persist even if the
		// download is interrupted.
		SavePathList();

		unUsedList.Clear();

		if( 0 < _downList.Count )
		{
			// On a mobile data connection with more than 3072 * 50 = 153,600 size units pending,
			// the user is asked first. Ok starts the download; any other answer shows a notice and
			// quits.
			if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork &&
				_downloadFullSize > 3072 * 50)
            {
                GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.WifiAdvice, string.Format("<color=red>데이터 네트워크</color>상태입니다.\r\nWIFI를 활성화 해주세요.\r\n\r\n업데이트 용량[ {0} ]", LanvatiaConverter.GetFileSize(_downloadFullSize)), 
					(SystemPopUp popup, E_SP eSP) =>
				{
					popup.Close();

					if (eSP == E_SP.Ok)
						MB.StartCoroutine(DownLoadAsset());
					else
						GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "게임을 종료합니다.",
							 (SystemPopUp popup2, E_SP eSP2) =>
							 {
						        Application.Quit();
					        });
				});
			}
			else
				MB.StartCoroutine( DownLoadAsset() );
		}
		else
		{
			// Every listed bundle already matches its recorded version, so nothing is fetched.
			eManagerState = E_ASSET_DOWNLOAD_STATE.COMPLETE;
		}
	}

	/// <summary>
	/// Leaves the current table untouched when no "PatchList" value is stored.
	/// </summary>
	public static void LoadPathList()
	{
		string str = PlayerPrefs.GetString("PatchList");
		if( string.IsNullOrEmpty( str ) == false )
		{
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream memStream = new MemoryStream( Convert.FromBase64String(str) );
			_dicPatchList = formatter.Deserialize( memStream ) as Dictionary<string, PatchInfo>;
			memStream.Close();
		}
	}

	/// <summary>
	/// Serializes the whole table with BinaryFormatter and stores it as Base64 under "PatchList",
	/// then flushes PlayerPrefs.
	/// </summary>
	public static void SavePathList()
	{
		BinaryFormatter formatter = new BinaryFormatter();
		MemoryStream memStream = new MemoryStream();
		formatter.Serialize( memStream, _dicPatchList );

		PlayerPrefs.SetString( "PatchList", Convert.ToBase64String( memStream.ToArray() ) );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Tokens are split on CRLF, tab and space. "Label:" plus a name opens a brace-delimited group,
	/// and any other token starts a name, version, size triple. Example: "Label: ui { btn 3 120 }"
	/// yields name "ui/btn", pathName "ui/btn.taldalio", version 3 and size 120.
	/// </summary>
	public static void ParsingPatchList( string list , List<BundleDownInfo> patchList )
	{
		string[] parseArray = { "\r\n", "\t", " " };
		string[] readArray = list.Split( parseArray, System.StringSplitOptions.RemoveEmptyEntries );

		for ( int cursor = 0; cursor < readArray.Length; ++cursor )
		{
			// Entries outside any label get an empty prefix.
			string Label = string.Empty;
			if ( readArray[ cursor ].Contains( "Label:" ) )
			{ 
				Search( readArray, ref cursor, Label, patchList );
				continue;
			}
			
			if( readArray[ cursor ].Contains( "{" ) || readArray[ cursor ].Contains( "}" ) )
			{
				continue;
			}

			Read( readArray, ref cursor, Label, patchList );
		}
	}

	/// <summary>
	/// Label is passed by value, so a nested group appends to its own copy. "Label: a { Label: b {
	/// x 1 2 } }" gives "a/b/x". On return, cursor rests on the group's closing brace, which the
	/// caller's loop then steps past.
	/// </summary>
	static void Search( string[] readArray, ref int cursor, string Label, List<BundleDownInfo> patchList )
	{
		Label += readArray[++cursor] + "/";

		++cursor;

		while( cursor < readArray.Length )
		{
			if ( readArray[ cursor ].Contains( "Label:" ) )
			{ 
				Search( readArray, ref cursor, Label, patchList );
			}
			else if( readArray[ cursor ].Contains( "{" ) )
			{
			}
			else if( readArray[ cursor ].Contains( "}" ) )
			{
				break;
			}
			else
			{
				Read( readArray, ref cursor, Label, patchList );
			}

			++cursor;
		}
	}

	/// <summary>
	/// Leaves cursor on the size token so that the caller's increment moves to the next entry.
	/// Non-numeric version or size tokens make Convert.ToInt32 throw FormatException. Entries whose
	/// path resolves outside persistentDataPath are skipped, but their tokens are still consumed.
	/// </summary>
	static void Read( string[] readArray, ref int cursor, string Label, List<BundleDownInfo> patchList )
	{
		StringBuilder builder = new StringBuilder();
		builder.AppendFormat( "{0}{1}.taldalio", Label, readArray[cursor] );
		string name = Label + readArray[cursor];

		if( IsInsideDataPath( Application.persistentDataPath + "/" + builder.ToString() ) )
		{
			patchList.Add( new BundleDownInfo(name, builder.ToString(), Convert.ToInt32(readArray[cursor+1]), Convert.ToInt32(readArray[cursor+2])) );
		}

		cursor += 2;
	}

	private static bool IsInsideDataPath( string path )
	{
		try
		{
			// Ends the base with a separator so that a sibling such as ".../data2" does not pass
			// as being inside ".../data". The comparison is ordinal and case-sensitive.
			string basePath = Path.GetFullPath( Application.persistentDataPath ).TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
			return Path.GetFullPath( path ).StartsWith( basePath, StringComparison.Ordinal );
		}
		catch( ArgumentException )
		{
			// Paths that GetFullPath rejects count as outside.
			return false;
		}
	}

	/// <summary>
	/// _completeCount doubles as the loop index, so CompleteCount reports progress while the loop
	/// runs.
	/// </summary>
	static IEnumerator DownLoadAsset()
	{
		eManagerState = E_ASSET_DOWNLOAD_STATE.DOWNLOAD;

		string tempPath = string.Empty;
		int checkSize = 0;

		for( _completeCount = 0; _completeCount < _downList.Count; ++_completeCount )
		{
			_downAsset = new WWW( Define.bundleUrl + _downList[ _completeCount ].pathName );
			_nowDownInfo = _downList[_completeCount];

			yield return _downAsset;

			if ( string.IsNullOrEmpty( _downAsset.error ) )
			{
				_downloadCompleteSize += _downList[ _completeCount ].size;
				checkSize += _downList[ _completeCount ].size;

				byte[] buffer = _downAsset.bytes;

				StringBuilder builder = new StringBuilder();
				builder.AppendFormat( "{0}/{1}.taldalio", Application.persistentDataPath, _downList[ _completeCount ].name );
				string fullPath = Path.GetDirectoryName( builder.ToString() );

				// The directory check is skipped when this file goes into the same folder as the
				// previous one.
				if( tempPath.Equals( fullPath ) == false )
				{
					if( Directory.Exists( fullPath ) == false )
					{
						Directory.CreateDirectory( fullPath );
					}
				}

				tempPath = fullPath;

				FileStream fstream = new FileStream( builder.ToString(), System.IO.FileMode.Create, System.IO.FileAccess.Write );
				fstream.Write ( buffer, 0, buffer.Length );
				fstream.Close ();
				// The version is recorded only after the file has been written and closed.
				_dicPatchList[ _downList[ _completeCount ].name ].version = _downList [ _completeCount ].version;

				// The table is saved after each 1024 * 1024 * 1.5 = 1,572,864 size units, so an
				// interrupted run keeps the versions already written.
				if( checkSize > 1024 * 1024 * 1.5f )
				{
					SavePathList();
					checkSize = 0;
				}
			}
			else
			{
				_nowDownInfo = null;

				if( failedCount > 5 )
				{
					GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "업테이트 상태가 원활하지 않습니다.\r\n게임을 종료 합니다.", 
						 ( SystemPopUp popup, E_SP eSP ) => 
						{ 
							popup.Close();
							Application.Quit();
						});
					break;
				}
				else
				{
					// Stepping the index back retries the same entry. failedCount spans the whole
					// run: the sixth failure still retries, and the seventh ends the loop with a
					// quit notice.
					--_completeCount;
					++failedCount;
				}
				continue;
			}

			_downAsset.Dispose();
			_downAsset = null;
		}

		// Final save covers any versions written since the last periodic save.
		SavePathList();

		_downList.Clear();
		_downList = null;

		eManagerState = E_ASSET_DOWNLOAD_STATE.COMPLETE;
	}

	public static void ReadRelationData()
	{
		_dicRelation.Clear();

		// Goes through Load, so the relation data comes from a bundle when one exists and from
		// Resources otherwise.
		TextAsset textAsset = Load<TextAsset>("Data/RelationData");

		BinaryFormatter formatter = new BinaryFormatter();
		MemoryStream memStream = new MemoryStream( textAsset.bytes );
		List<RelationInfo> list = formatter.Deserialize( memStream ) as List<RelationInfo>;
		memStream.Close();

		for( int i = 0; i < list.Count; ++i )
		{
			for( int j = 0; j < list[ i ].items.Length; ++j )
			{
				// When an item appears in several records, the first record wins and later ones
				// are only logged.
				if( _dicRelation.ContainsKey( list[ i ].items[ j ] ) )
				{
					Debug.Log( "RelationData Overlap : " + list[ i ].items[ j ] );
				}
				else
				{
					_dicRelation.Add( list[ i ].items[ j ], list[ i ] );
				}
			}
		}

		list.Clear();
		list = null;
	}

	/// <summary>
	/// Returns the cached bundle of the relation containing name, or opens
	/// persistentDataPath/info.name.taldalio directly, without the name encoding that CreateBundle
	/// applies. Read or load exceptions are swallowed and give null.
	/// </summary>
	public static BundleMgrInfo RelationCheck( string name )
	{
		RelationInfo info;
		if( _dicRelation.TryGetValue( name, out info ) )
		{
			BundleMgrInfo mgrInfo;
			_dicBundleStorage.TryGetValue( info.name, out mgrInfo );

			if( mgrInfo != null )
			{
				return mgrInfo;
			}

			StringBuilder builder = new StringBuilder();
			builder.AppendFormat( "{0}/{1}.taldalio", Application.persistentDataPath, info.name );

			try
			{
				byte[] bytes = File.ReadAllBytes( builder.ToString() );
				mgrInfo = new BundleMgrInfo( AssetBundle.LoadFromMemory( bytes ) );
				AddBundle( info.name, mgrInfo );
				return mgrInfo;
			}
			catch( Exception )
			{
			}
		}
		return null;
	}

	public static BundleMgrInfo CreateBundle( string name )
	{
		RelationInfo info;
		// Only the file-name part is matched, so "UI/Icon" is checked as "Icon". A match switches
		// the whole lookup to the relation's bundle name.
		if( _dicRelation.TryGetValue( Path.GetFileName( name ), out info ) )
		{
			name = info.name;
		}

		BundleMgrInfo mgrInfo;
		_dicBundleStorage.TryGetValue( name, out mgrInfo );

		if( mgrInfo != null )
		{
			return mgrInfo;
		}

		// The file name is derived from the lowercased bundle name, while the cache key keeps the
		// original casing.
		string stringEncode = new LanvatiaConverter().GetEncryptPathName(name.ToLower(), "ENCRYPTION_KEY_PLACEHOLDER______");

		StringBuilder builder = new StringBuilder();
		builder.AppendFormat( "{0}/{1}.taldalio", Application.persistentDataPath, stringEncode );

		try
		{
			FileStream fstream = new FileStream( builder.ToString(), System.IO.FileMode.Open, System.IO.FileAccess.Read );
			byte[] bytes = new byte[fstream.Length];
			fstream.Read ( bytes, 0, (int)fstream.Length );
			fstream.Close ();

			mgrInfo = new BundleMgrInfo( AssetBundle.LoadFromMemory( bytes ) );
			AddBundle( name, mgrInfo );
		}
		catch( Exception )
		{
		}

		// Stays null when the file is missing or unreadable; Load and LoadAll then fall back to
		// Resources.
		return mgrInfo;
	}

	/// <summary>
	/// Overwrites any earlier entry for the same name.
	/// </summary>
	public static void AddBundle( string name, BundleMgrInfo assetbundle )
	{
		if( _dicBundleStorage.ContainsKey( name ) )
		{
			_dicBundleStorage[ name ] = assetbundle;
		}
		else
		{
			_dicBundleStorage.Add( name, assetbundle );
		}
	}

	/// <summary>
	/// Zeroes every use counter so that the next UnloadUnusedAssets treats all cached bundles as
	/// unused.
	/// </summary>
	public static void InitInUse()
	{
		foreach( var value in _dicBundleStorage )
		{
			value.Value.Init();
		}
	}

	public static void UnloadAssetBundle()
	{
		UnloadUnusedAssets();

		Resources.UnloadUnusedAssets();
	}

	public static void UnloadUnusedAssets()
	{
		try
		{
            foreach (var pair in _dicBundleStorage)
            {
                if (pair.Value.InUse <= 0)
                {
                    // Unload(false) frees the bundle but keeps assets already loaded from it. An
                    // exception ends the loop early and is ignored.
                    pair.Value.assetBundle.Unload(false);
                }
            }
        }
        catch( Exception )
		{
		}

		// Unity's overloaded equality makes unloaded bundles compare equal to null, so this drops
		// their entries from the cache.
		var removeList = _dicBundleStorage.Where( pair => pair.Value.assetBundle == null ).ToArray();

		foreach( var pair in removeList )
		{
			_dicBundleStorage.Remove( pair.Key );
		}
	}

	public static T Load< T >( string name ) where T : UnityEngine.Object
	{
		BundleMgrInfo mgrInfo = CreateBundle( name );

		if( mgrInfo == null )
		{
			return Resources.Load< T >( name );
		}
		else
		{
			// A bundle's main asset of the requested type is returned directly. Otherwise the
			// asset is looked up by the last path part, so "Data/RelationData" loads
			// "RelationData".
			if( mgrInfo.assetBundle.mainAsset is T )
			{
				return mgrInfo.assetBundle.mainAsset as T;
			}
			else
			{
				return mgrInfo.assetBundle.LoadAsset( Path.GetFileName( name ), typeof( T ) ) as T;
			}
		}
	}

	public static T[] LoadAll< T >( string name ) where T : UnityEngine.Object
	{
		BundleMgrInfo mgrInfo = CreateBundle( name );

		if( mgrInfo == null )
		{
			return Resources.LoadAll< T >( name );
		}

		UnityEngine.Object[] objs = mgrInfo.assetBundle.LoadAllAssets( typeof( T ) );
		return objs.OfType< T >().ToArray();
	}

	/// <summary>
	/// A scene missing from the build is looked up in bundle "Scene/&lt;name&gt;". Loading that
	/// bundle first is what lets SceneManager find the scene, so every LoadLevel variant calls this
	/// before loading.
	/// </summary>
	public static void ReadyToLoadLevel( string name )
    {
		if( Application.CanStreamedLevelBeLoaded( name ) == false )
		{
			CreateBundle( "Scene/" + name );
		}
	}

	public static void LoadLevel( string name )
	{
		ReadyToLoadLevel( name );
		UnityEngine.SceneManagement.SceneManager.LoadScene( name );
	}

	public static void LoadLevelAdditive( string name )
	{
		ReadyToLoadLevel( name );
		UnityEngine.SceneManagement.SceneManager.LoadScene( name, UnityEngine.SceneManagement.LoadSceneMode.Additive );
	}

	public static AsyncOperation LoadLevelAsync( string name )
	{
		ReadyToLoadLevel( name );
		return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( name );
	}

	public static AsyncOperation LoadLevelAdditiveAsync( string name )
	{
		ReadyToLoadLevel( name );
		return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( name, UnityEngine.SceneManagement.LoadSceneMode.Additive );
	}

	public static bool changeIllustration = false;

    /// <summary>
    /// Replaces each shared material's shader with the one found by the same name in the running
    /// player. Because the materials are shared, every renderer using them is affected.
    /// </summary>
    public static void RestorShader_Sprite(GameObject Obj)
    {
        Renderer[] arrRenderer = Obj.GetComponentsInChildren<Renderer>(true);

        for (int i = 0; i < arrRenderer.Length; ++i)
        {
            if (arrRenderer[i].sharedMaterials == null)
            {
                continue;
            }

            for (int j = 0; j < arrRenderer[i].sharedMaterials.Length; ++j)
            {
                if (arrRenderer[i].sharedMaterials[j] != null)
                {
                    arrRenderer[i].sharedMaterials[j].shader = Shader.Find(arrRenderer[i].sharedMaterials[j].shader.name);
                }
            }
        }
	}

    /// <summary>
    /// The Graphic twin of RestorShader_Sprite: each T under Obj gets its material's shader again
    /// by name.
    /// </summary>
    public static void RestorShader_UI<T>(GameObject Obj) where T : UnityEngine.UI.Graphic
    {
        // Passing true includes inactive children.
        T[] arrGraphic = Obj.GetComponentsInChildren<T>(true);

        for (int i = 0; i < arrGraphic.Length; ++i)
        {
            if (arrGraphic[i].material != null)
            {
                arrGraphic[i].material.shader = Shader.Find(arrGraphic[i].material.shader.name);
            }
        }
    }
}
