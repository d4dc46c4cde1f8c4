/*
 * Keeps one sound manager across scene loads: the first instance registers itself as Instance, and
 * any later instance destroys its own GameObject. Awake builds a pool of AudioSourceSize
 * non-looping sources for effects and two looping sources for music. Effect calls take an idle
 * pooled source and stamp an id on its pool entry so Cancel can stop it. Volumes multiply the
 * global FenneVo.Define settings by local factors.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour {

	/// <summary>
	/// Because this is a struct, any copy taken from the pool must be written back for an id change
	/// to stick.
	/// </summary>
	public struct AudioPoolNode
	{
		public int InstanceID;
		public AudioSource Source;

		public AudioPoolNode(int _InstanceID, AudioSource _Source)
		{
			InstanceID = _InstanceID;
			Source = _Source;
		}
	}
	private AudioSource MusicAudioSource1, MusicAudioSource2;
	private AudioPoolNode[] AudioSourcePool;

	public int AudioSourceSize = 8;
	public AudioClip[] ArrClip;
	private float _musicVolume = 1.0f, _sfxVolume = 1.0f;


	private static SoundMgr s_Instance = null;
	public static SoundMgr Instance
	{
		get
		{
			return s_Instance;
		}
	}

//-----------------------------------------------------------------------------
	void		Awake()
	{
		if( s_Instance == null )
		{
			s_Instance = this;
			DontDestroyOnLoad(gameObject);

			// 2D사운드 준비 --------------------------
			AudioSourcePool = new AudioPoolNode[AudioSourceSize];
			for(int i = 0; i < AudioSourceSize; i++)
			{
				AudioPoolNode node = new AudioPoolNode(0, gameObject.AddComponent<AudioSource>() as AudioSource);
				
				node.Source.loop = false;
				
				AudioSourcePool[i] = node;
			}
			// --------------------------
			// 2D BGM 사운드 준비 --------------------------
			MusicAudioSource1 = gameObject.AddComponent<AudioSource>();
			MusicAudioSource2 = gameObject.AddComponent<AudioSource>();
			MusicAudioSource1.volume = MusicAudioSource2.volume = FenneVo.Define.musicVolume;
			MusicAudioSource1.loop = MusicAudioSource2.loop = true;
		}
		else
		{
			Destroy(gameObject);
		}

	}
//-----------------------------------------------------------------------------
	public void	Play(int InstanceID, AudioClip Clip)
	{
		if( FenneVo.Define.sfxOn == false )
			return;

		AudioPoolNode node = getSourceFromPool();
		// Set on the struct copy, then written back to the pooled entry so Cancel can match it.
		node.InstanceID = InstanceID+Clip.GetInstanceID();
		SetPoolInstanceID(node);
		node.Source.volume = FenneVo.Define.sfxVolume;
		node.Source.clip = Clip;
		node.Source.Play ();
	}

	/// <summary>
	/// An index past the array or a null clip is silently ignored. These sounds get id 0, so
	/// Cancel(0) stops them.
	/// </summary>
	public void Play(int nSoundNum)
	{
		if( FenneVo.Define.sfxOn == false )
			return;

		if(ArrClip.Length <= nSoundNum)
		{
			if(nSoundNum == 9999999)
			{
				return;
			}
			return;
		}

		if(ArrClip[nSoundNum] == null)
			return;
		
		AudioPoolNode node = getSourceFromPool();
		node.InstanceID = 0;
		SetPoolInstanceID(node);
		node.Source.volume = FenneVo.Define.sfxVolume * _sfxVolume;
		node.Source.clip = ArrClip[nSoundNum];
		node.Source.Play ();
	}

	// The pool holds structs, so the id is written to the pooled entry of the node's source.
	void SetPoolInstanceID(AudioPoolNode node)
	{
		// Matches by AudioSource reference, since each pool entry holds its own source.
		for(int i = 0; i < AudioSourcePool.Length; i++)
		{
			if(AudioSourcePool[i].Source == node.Source)
				AudioSourcePool[i].InstanceID = node.InstanceID;
		}
	}

	/// <summary>
	/// Stops every entry with this id. The id is not cleared, so a later Cancel with the same id
	/// matches again until the source is reused.
	/// </summary>
	public void	Cancel(int InstanceID)
	{
		for(int i = 0; i < AudioSourcePool.Length; i++)
		{
			if(AudioSourcePool[i].InstanceID == InstanceID)
				AudioSourcePool[i].Source.Stop ();
		}
	}
	
	/// <summary>
	/// The clip is assigned even when music is off, so BgmOnOff(true) can start it later. Only the
	/// first music source is used.
	/// </summary>
	public void PlayBgm(AudioClip Clip)
	{
		AudioSource s;
		s = MusicAudioSource1;
		s.volume = FenneVo.Define.musicVolume * _musicVolume;;
		s.clip = Clip;
		if( FenneVo.Define.musicOn == false )
			return;

		s.Play ();
	}
	
	/// <summary>
	/// Unlike the clip overload, the volume here is not multiplied by _musicVolume.
	/// </summary>
	public void PlayBgm(int nSoundNum)
	{
		if(ArrClip.Length <= nSoundNum)
		{
			if(nSoundNum == 9999999)
			{
				return;
			}			
			return;
		}
		AudioSource s;
		s = MusicAudioSource1;
		s.volume = FenneVo.Define.musicVolume;
		s.clip = ArrClip[nSoundNum];
		if( FenneVo.Define.musicOn == false )
			return;

		s.Play ();
	}
	
	// 백그라운드 사운드의 재생 중지 역할	
	public void BgmOnOff(bool On)
	{

		// Play restarts each source that has a clip from its start.
		if(On)
		{
			if(MusicAudioSource1.clip != null)
			{
				MusicAudioSource1.Play();
			}

			if(MusicAudioSource2.clip != null)
			{
				MusicAudioSource2.Play();
			}
		}
		else
		{
			MusicAudioSource1.Stop();
			MusicAudioSource2.Stop();
		}

	}

	public void BgmVolume(float fVolume)
	{
		_musicVolume = fVolume;
		MusicAudioSource1.volume = FenneVo.Define.musicVolume * _musicVolume;
	}

	/// <summary>
	/// Both factors are set to fVolume, so the applied volume is its square; for example, 0.5 gives
	/// 0.25.
	/// </summary>
	public void BgmMasterVolume(float fVolume)
	{
		FenneVo.Define.musicVolume = fVolume;
		_musicVolume = fVolume;
		MusicAudioSource1.volume = FenneVo.Define.musicVolume * _musicVolume;
	}

	/// <summary>
	/// When every source is busy, slot 0 is returned and its current sound is cut off by the new
	/// one.
	/// </summary>
	AudioPoolNode getSourceFromPool()
	{	
		for(int i = 0; i < AudioSourcePool.Length; i++)
		{
			if( !AudioSourcePool[i].Source.isPlaying )
			{
				return AudioSourcePool[i];
			}
		}

		return AudioSourcePool[0];
	}

	/// <summary>
	/// Only pooled effect sources are stopped and cleared; the music sources are left alone.
	/// </summary>
	public void ClearAudio()
	{
		for(int i = 0; i < AudioSourcePool.Length; i++)
		{
			AudioSourcePool[i].Source.Stop();
			AudioSourcePool[i].Source.clip = null;
		}
	}
	public void OnDestroy()
	{
		MusicAudioSource1 = null;
		MusicAudioSource2 = null;
		AudioSourcePool = null;
		ArrClip = null;
	}

}
