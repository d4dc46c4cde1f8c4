/*
 * Base class for UI windows. Awake caches the popup manager, GameObject and Transform, records the
 * starting position as basePosition and hides the window. Subclasses supply SetActive and
 * OnBackPressed, and OpenEffect is a coroutine that scales the window up from zero.
 */
using UnityEngine;
using System.Collections;

public abstract class UI_Root : CWindowSound
{
	protected PopupMgr		cPopupMgr;

	[HideInInspector]
	public	Vector3			basePosition;

	protected GameObject	MyGameObject;
	[HideInInspector]
    public Transform        MyTransform;

    public int              OpenSoundIndex = 9999999;

	/// <summary>
	/// Overrides must call this first, since SetActiveObj, ShowShadowBG and subclass code use the
	/// fields cached here.
	/// </summary>
	protected virtual void Awake()
	{
		cPopupMgr = PopupMgr.Instance;

		MyGameObject = gameObject;
		MyTransform = transform;
		basePosition = MyTransform.position;
		SetActiveObj( false );
	}

	
	public	abstract	void SetActive( bool active );

	public abstract void OnBackPressed();

	public	void SetActiveObj( bool active )
	{
		MyGameObject.SetActive( active );
	}

    public void OpenSoundPlay()
    {
        SoundPlay(OpenSoundIndex);
    }
		
	/// <summary>
	/// 자신의 Transform 밑에 shadow로 ImageBG를 넣는다.
	/// </summary>
	public	void	ShowShadowBG( bool bShow)
	{
		cPopupMgr.ShowShadowBG( bShow, MyTransform );
	}
	
	

	public IEnumerator	OpenEffect()
	{
		float fScaleValue =  0f;

		while( true )
		{
			MyTransform.localScale = new Vector2( fScaleValue, fScaleValue );
			yield return new WaitForEndOfFrame();
	
			// Scale grows by 5 per second, reaching 1 after about 0.2 seconds, and is then set to
			// exactly 1.
			if( fScaleValue < 1f )
				fScaleValue += Time.deltaTime * 5f;

			if( fScaleValue >= 1f )
			{
				fScaleValue = 1f;
				MyTransform.localScale = new Vector2( fScaleValue, fScaleValue );
				break;
			}
		}
	}
    
    public virtual void OnDestroy()
    {
        cPopupMgr = null;
        MyGameObject = null;
        MyTransform = null;
    }
}
