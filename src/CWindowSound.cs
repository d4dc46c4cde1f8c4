/*
 * Passes sound and background-music numbers straight to the shared SoundMgr; its Dispose is an
 * empty, overridable hook.
 */
using System;
using UnityEngine;

public class CWindowSound : MonoBehaviour, IDisposable
{
    public void SoundPlay(int _nSoundNum)
    {
        SoundMgr.Instance.Play(_nSoundNum);
    }

    public void SoundPlayBgm(int _nSoundNum)
    {
        SoundMgr.Instance.PlayBgm(_nSoundNum);
    }

    public virtual void Dispose()
    {
    }
}
