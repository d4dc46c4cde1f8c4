/*
 * Forwards sound requests to SoundMgr.Instance and fires the inspector-set soundCall event once in
 * Awake.
 */
using UnityEngine;
using UnityEngine.Events;

public class SoundPlayer : MonoBehaviour {

	public bool	playOnAwake;
	public UnityEvent	soundCall;
	
	public void	SoundCall(int audioIndex)
	{
		SoundMgr.Instance.Play(audioIndex);
	}
	
	public void	BmgCall(AudioClip bmgClip)
	{
		SoundMgr.Instance.PlayBgm(bmgClip);
	}
	
	/// <summary>
	/// The event fires during Awake, so SoundMgr.Instance must already exist if the event calls
	/// SoundCall or BmgCall.
	/// </summary>
	public void	Awake()
	{
		ExecuteEvent();
	}
	
	public void	ExecuteEvent()
	{
		if (soundCall != null)
		{
			soundCall.Invoke();
		}
	}
}
