/*
 * Plays clips from an inspector-set array through the SoundMgr singleton, keyed by this object's
 * instance id, can cancel them, and can start one as background music. ChangeLayers moves a whole
 * hierarchy to a new layer. Objects on PLAYER_PARTY_BLOCK keep their layer, but their children are
 * still visited.
 */
using UnityEngine;

public class CObjectSound : MonoBehaviour, System.IDisposable
{
    public AudioClip[] audioClip;

    public void SoundPlay(int nIndex)
    {
        // An index at or past the array length, or an empty slot, plays nothing.
        if( audioClip.Length <= nIndex )
        {
            return;
        }
        if( audioClip[nIndex] == null )
        {
            return;
        }
        SoundMgr.Instance.Play(GetInstanceID(), audioClip[nIndex]);
    }
    
    public void SoundCancel(int nIndex)
    {
        // The cancel key is this object's id plus the clip's id, as SoundMgr.Play stores it for
        // SoundPlay.
        SoundMgr.Instance.Cancel(GetInstanceID() + audioClip[nIndex].GetInstanceID());
    }

    public void SoundPlayBgm(int nIndex)
    {
        SoundMgr.Instance.PlayBgm(audioClip[nIndex]);
    }

    public void LayerChange(FenneVo.E_Layer_Index eLayerIndex)
    {
        ChangeLayers(gameObject, (int)eLayerIndex);
    }

    public static void ChangeLayers(GameObject go, int layer)
    {
        if( go.layer != (int)FenneVo.E_Layer_Index.PLAYER_PARTY_BLOCK )
        {
            go.layer = layer;
        }

        foreach( Transform child in go.transform )
            ChangeLayers(child.gameObject, layer);
    }

    public virtual void OnDestroy() 
    { 
        audioClip = null; 
    }

    public virtual void Dispose() 
    { 
        
    }
}
