/*
 * Moves a 2D orthographic camera after a target, keeps its view inside four clipping transforms,
 * and layers zoom and shake effects on that follow. A coroutine started in Awake runs at each
 * frame's end and moves the camera toward Target plus the shared Offset, dropping any axis whose
 * step would carry a view edge past its bound. Zooms and shakes each run as one named coroutine
 * guarded by a priority, so a new request replaces the running one only at equal or higher
 * priority. Zooms change orthographicSize and re-clamp after every step, while shakes only write
 * Offset. ScrollMap, SealWall and EmotionTable are small helpers for parallax layers, an animated
 * wall and constant tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Size is the target orthographic size, Speed the size change per second, KeepTime the hold for
/// the two-way types, and Target an optional follow target during the zoom.
/// </summary>
public struct stZoomInfo
{
	public E_ZoomType	eType;
	public AnimatorUpdateMode	UpdateMode;
	public float	Size;
	public float	Speed;
	public float	KeepTime;
	public int		Priority;
	public ChangeTargetInfo		Target;

	public stZoomInfo( E_ZoomType eType, AnimatorUpdateMode UpdateMode, float Size, float Speed, float KeepTime, int Priority = 0, ChangeTargetInfo Target = null)
	{
		this.eType		=	eType;
		this.UpdateMode	=	UpdateMode;
		this.Size		=	Size;
		this.Speed		=	Speed;
		this.KeepTime	=	KeepTime;
		this.Priority	=	Priority;
		this.Target		=	Target;
	}
}

/// <summary>
/// Distance is the swing amplitude in world units, Speed the offset change per second, Count the
/// number of swings, and Reduce the rate at which the amplitude shrinks at each turn.
/// </summary>
public struct stShakeInfo
{
	public bool		Vertical;
	public float	Speed;
	public float	Distance;
	public float	Reduce;
	public int		Count;
	public int		Priority;
	public AnimatorUpdateMode UpdateMode;

	
	public stShakeInfo( bool Vertical, AnimatorUpdateMode UpdateMode, float Speed, float Distance, float Reduce, int Count, int Priority = 0)
	{
		this.Vertical	=	Vertical;
		this.UpdateMode	=	UpdateMode;
		this.Speed		=	Speed;
		this.Distance	=	Distance;
		this.Reduce		=	Reduce;
		this.Count		=	Count;
		this.Priority	=	Priority;
	}
}

/// <summary>
/// A follow target paired with the way ChangeTarget switches to it.
/// </summary>
public class ChangeTargetInfo
{
	public Transform	Target;
	public E_TargetType	eTargetType;
	
	public ChangeTargetInfo( Transform Target, E_TargetType	eTargetType)
	{
		this.Target		=	Target;
		this.eTargetType=	eTargetType;
	}

}

public class ScrollCamera : MonoBehaviour
{
    #region [Member variable]

    // Scroll Info
    private Transform Target;

    /// <summary>
    /// Size that ZoomRestore and the second leg of the two-way zooms return to.
    /// </summary>
    [Tooltip("카메라 기본 사이즈")]
    public float fBasicSize = 2.6f;
    /// <summary>
    /// The Player-tagged transform found in Awake; Target goes back to it whenever a zoom target is
    /// released.
    /// </summary>
    private Transform TempTarget;
    private Transform MyTransform;
    /// <summary>
    /// Added to the follow vector each frame; shakes and bounces move the camera only by writing
    /// here.
    /// </summary>
    private Vector3 Offset = Vector3.zero;



    /// <summary>
    /// Last size written by the zoom routines; it starts at fBasicSize and decides which way
    /// ZoomRestore goes.
    /// </summary>
    private float fScreenSize;


    /// <summary>
    /// Screen-pixel points turned into world points to find the view edges.
    /// </summary>
    Vector3 rightTop = new Vector3(1280, 720, 0);
    Vector3 leftBottom = new Vector3(0, 0, 0);  //카메라의 왼쪽 하단
    
    // Culling Mask
    private int CullingMask;
    /// <summary>
    /// The base GUI mask shows UI and UI Effect; the culling mask shows only UI.
    /// </summary>
    private int GuiBaseMask;
    private int GuiCullingMask;
    
    
    // Gui
    Camera Gui;
    
    
    
    // Main
    public Camera Main;
    
    
    // Follow
    [Tooltip("부드럽게 따라다님")]
    public bool bSmoothFollow;
    
	// Clipping
	public Transform Cliapping_Left;
	public Transform Cliapping_Right;
	public Transform Cliapping_Top;
	public Transform Cliapping_Bottom;
    
    
    
    
    // Culling
    public bool bCulling;

    /// <summary>
    /// Zeroed at start, so the first request at priority zero or above is accepted.
    /// </summary>
    private stZoomInfo NowZoomInfo;
    private stShakeInfo NowShakeInfo;


    private static ScrollCamera s_Instance;
    #endregion


    public static ScrollCamera Instance
    {
        get { return s_Instance; }
    }

    #region [Method]
    #region [Public]
    /// <summary>
    /// Needs an object tagged Player and a second entry in Camera.allCameras, which becomes the GUI
    /// camera.
    /// </summary>
    private void Awake()
    {
        s_Instance = this;
        fScreenSize = fBasicSize;
        MyTransform = transform;
        Target = GameObject.FindWithTag("Player").transform;
        TempTarget = Target;

        // & 31 keeps each shift between 0 and 31, so a missing layer (-1) maps to bit 31; starting
        // from zero, the XORs set one bit per player body or attack layer.
        CullingMask ^= 1 << (LayerMask.NameToLayer("PlayerBody") & 31);
        CullingMask ^= 1 << (LayerMask.NameToLayer("PlayerAttack") & 31);
        CullingMask ^= 1 << (LayerMask.NameToLayer("OtherPlayerAttack") & 31);
        CullingMask ^= 1 << (LayerMask.NameToLayer("AllyPlayerAttack") & 31);
        CullingMask ^= 1 << (LayerMask.NameToLayer("OtherPlayerBody") & 31);

        GuiBaseMask ^= 1 << (LayerMask.NameToLayer("UI") & 31);
        GuiBaseMask ^= 1 << (LayerMask.NameToLayer("UI Effect") & 31);

        GuiCullingMask ^= 1 << (LayerMask.NameToLayer("UI") & 31);
        
        
        Main = GetComponent<Camera>();
        Main.clearFlags = CameraClearFlags.Depth;
		// An event mask of 0 stops this camera from sending mouse events.
		Main.eventMask = 0;
		
        Gui = Camera.allCameras[1];    
        StartCoroutine(CameraMove());
    }
    
    
    /// <summary>
    /// Sets only the transform and camera references, with no target lookup, masks or follow
    /// coroutine.
    /// </summary>
    public void EditorAwake()
    {
        MyTransform = transform;
        Main = GetComponent<Camera>();
    }

    /// <summary>
    /// When on, the main camera draws only the player layers over a solid colour and the GUI camera
    /// only UI; when off, both show everything or UI plus UI Effect. bCulling also puts the smooth
    /// follow on unscaled time.
    /// </summary>
    public void Culling(bool Active)
    {
        bCulling = Active;

        if (Active)
        {
            Main.clearFlags = CameraClearFlags.SolidColor;
            Main.backgroundColor = new Color(0.58f, 0.19f, 0.00f);
            Main.cullingMask = CullingMask;
            Gui.cullingMask = GuiCullingMask;
        }
        else
        {
            Main.clearFlags = CameraClearFlags.Depth;
            Main.backgroundColor = Color.black;
            Main.cullingMask = -1;
            Gui.cullingMask = GuiBaseMask;
        }
    }

	public void Start()
	{
		Clipping();
	}
	
    /// <summary>
    /// Ends at once if no target was found; otherwise it steps once after each rendered frame for
    /// the life of the object.
    /// </summary>
    private IEnumerator CameraMove()
    {
        if (Target == null)
            yield break;

        while (true)
        {
            yield return new WaitForEndOfFrame();
            CameraMoveRoutine();
        }
    }

	private void CameraMoveRoutine()
	{
		// The extra 1 on y keeps the target one unit below the view centre.
		Vector2 Dir = Target.position - MyTransform.position + Offset;
		Dir.y += 1;
		
		// Smooth Follow
		if (bSmoothFollow)
		{
			float smoothing;
			if(bCulling)
				smoothing = Time.unscaledDeltaTime * 6f;
			else
				smoothing = Time.deltaTime * 6f;

            // Covers the fraction dt × 6 of the gap each frame, about a tenth at 60 fps.
            Dir = Vector2.Lerp(Vector2.zero, Dir, smoothing);
		}
		
		if (Dir != Vector2.zero)
		{
			// World positions of the view's bottom-left and top-right corners, despite the names
			// width and height.
			Vector3 width = Main.ScreenToWorldPoint( leftBottom );
			Vector3 height = Main.ScreenToWorldPoint( rightTop );
			float difToEdge;
			// Each axis is checked on the side it moves toward, and an overshooting step drops the
			// axis for this frame instead of shortening it; with the left edge at 0.3, the left
			// bound at 0.2 and Dir.x = -0.2, difToEdge is 0.1, so there is no horizontal move.
			if (Dir.x < 0)
			{
				difToEdge = Cliapping_Left.position.x - (width.x + Dir.x);
				if (difToEdge > 0)
				{
					Dir.x = 0;
				}
			}
			if (Dir.x > 0)
			{
				difToEdge = ( height.x + Dir.x) - Cliapping_Right.position.x;
				if (difToEdge > 0)
				{
					Dir.x = 0;
				}
			}
			if (Dir.y > 0)
			{
				difToEdge = (height.y + Dir.y) - Cliapping_Top.position.y;
				if (difToEdge > 0)
				{
					Dir.y = 0;
				}
			}
			if (Dir.y < 0)
			{
				difToEdge = Cliapping_Bottom.position.y - (width.y + Dir.y);
				if (difToEdge > 0)
				{
					Dir.y = 0;
				}
			}
			// Translate works in the camera's local space, and the Vector2 is widened with z = 0.
			MyTransform.Translate(Dir);
		}
	}


    /// <summary>
    /// Moves the camera by each overlap so the edge sits on its bound: a left edge 0.5 past the
    /// left bound gives Dir.x = +0.5. The right check reads the corrected Dir.x, so when the view
    /// is wider than the bounds the right side wins; for y the bottom wins.
    /// </summary>
    public void Clipping()
    {
        Vector2 Dir = Vector2.zero;

        Vector3 width = Main.ScreenToWorldPoint(leftBottom);
        Vector3 height = Main.ScreenToWorldPoint(rightTop);
        float difToEdge;

        difToEdge = Cliapping_Left.position.x - (width.x + Dir.x);
        if (difToEdge > 0)
        {
            Dir.x += difToEdge;
        }


        difToEdge = (height.x + Dir.x) - Cliapping_Right.position.x;
        if (difToEdge > 0)
        {
            Dir.x -= difToEdge;
        }

        difToEdge = (height.y + Dir.y) - Cliapping_Top.position.y;
        if (difToEdge > 0)
        {
            Dir.y -= difToEdge;
        }
        difToEdge = Cliapping_Bottom.position.y - (width.y + Dir.y);
        if (difToEdge > 0)
        {
            Dir.y += difToEdge;
        }
        MyTransform.Translate(Dir);
    }

    /// <summary>
    /// Ties replace the running zoom. Starting and stopping the zoom coroutines by name is what
    /// lets StopCoroutine(string) find them. A request without a Target sends the follow back to
    /// TempTarget at once.
    /// </summary>
    public void ZoomEffect(stZoomInfo Info)
    {
        if (NowZoomInfo.Priority <= Info.Priority)
        {
            StopCoroutine("ZoomEffectRoutine");
            StopCoroutine("ExcuteZoomIn");
            StopCoroutine("ExcuteZoomOut");


            if (Info.Target == null)
            {
                Target = TempTarget;
            }
            StartCoroutine("ZoomEffectRoutine", Info);
        }
    }

    private IEnumerator ZoomEffectRoutine(stZoomInfo Info)
    {
        // Stored first, so later requests compare against this priority while the routine runs.
        NowZoomInfo = Info;

        if (Info.Target != null)
        {
            ChangeTarget(Info.Target);
        }

        // One-way types end after this leg. ZoomRestore heads for fBasicSize in whichever
        // direction fScreenSize needs, and uses the absolute Speed because each zoom loop steps in
        // a fixed direction.
        switch (Info.eType)
        {
            case E_ZoomType.ZoomIn:
                yield return StartCoroutine("ExcuteZoomIn", Info);
                yield break;
            case E_ZoomType.ZoomOut:
                yield return StartCoroutine("ExcuteZoomOut", Info);
                yield break;
            case E_ZoomType.ZoomInOut:
                yield return StartCoroutine("ExcuteZoomIn", Info);
                break;
            case E_ZoomType.ZoomOutIn:
                yield return StartCoroutine("ExcuteZoomOut", Info);
                break;
            case E_ZoomType.ZoomRestore:
                Info.Size = fBasicSize;
                if (fScreenSize > fBasicSize)
                {
                    Info.Speed = Mathf.Abs(Info.Speed);
                    yield return StartCoroutine("ExcuteZoomIn", Info);
                }
                else
                {
                    Info.Speed = Mathf.Abs(Info.Speed);
                    yield return StartCoroutine("ExcuteZoomOut", Info);
                }

                if (Info.Target == null)
                {
                    Target = TempTarget;
                }

                break;
        }

        switch (Info.eType)
        {
            case E_ZoomType.ZoomInOut:
            case E_ZoomType.ZoomOutIn:
                // WaitForSeconds measures the hold on scaled time in both update modes.
                yield return new WaitForSeconds(Info.KeepTime);
                break;
        }
        // Returns the two-way types to fBasicSize and, if the zoom had its own target, hands the
        // follow back to TempTarget. With the default 2.6, the CheckCameraMove zoom to 1.9 at
        // speed 3 takes about 0.23 s, holds 1.5 s, then takes about 0.23 s back.
        switch (Info.eType)
        {
            case E_ZoomType.ZoomInOut:
                Info.Size = fBasicSize;
                yield return StartCoroutine("ExcuteZoomOut", Info);
                if (Info.Target != null)
                {
                    Target = TempTarget;
                }
                break;
            case E_ZoomType.ZoomOutIn:
                Info.Size = fBasicSize;
                yield return StartCoroutine("ExcuteZoomIn", Info);
                if (Info.Target != null)
                {
                    Target = TempTarget;
                }
                break;
        }

        NowZoomInfo.Priority = 0;
    }

    /// <summary>
    /// Starts from the camera's current size and shrinks it by Speed per second. Position is
    /// re-clamped after every step because the view edges move, and the last step snaps exactly to
    /// Info.Size. Normal update mode uses scaled time and every other mode uses unscaled time.
    /// </summary>
    private IEnumerator ExcuteZoomIn(stZoomInfo Info)
    {
        fScreenSize = Main.orthographicSize;

        while (true)
        {
            if (Info.UpdateMode == AnimatorUpdateMode.Normal)
            {
                fScreenSize -= Time.deltaTime * Info.Speed;
            }
            else
            {
                fScreenSize -= Time.unscaledDeltaTime * Info.Speed;
            }


            if (fScreenSize < Info.Size)
            {
                fScreenSize = Info.Size;
                Main.orthographicSize = fScreenSize;
                Clipping();
                break;
            }

            Main.orthographicSize = fScreenSize;
            Clipping();
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Mirror of ExcuteZoomIn: the size grows until it passes Info.Size, then snaps to it.
    /// </summary>
    private IEnumerator ExcuteZoomOut(stZoomInfo Info)
    {
        fScreenSize = Main.orthographicSize;

        while (true)
        {
            if (Info.UpdateMode == AnimatorUpdateMode.Normal)
            {
                fScreenSize += Time.deltaTime * Info.Speed;
            }
            else
            {
                fScreenSize += Time.unscaledDeltaTime * Info.Speed;
            }


            if (fScreenSize > Info.Size)
            {
                fScreenSize = Info.Size;
                Main.orthographicSize = fScreenSize;
                Clipping();
                break;
            }

            Main.orthographicSize = fScreenSize;
            Clipping();
            yield return new WaitForEndOfFrame();
        }
    }

    public void Shake(stShakeInfo Info)
    {
        if (NowShakeInfo.Priority <= Info.Priority)
        {
            StopCoroutine("ShakeRoutine");
            StartCoroutine("ShakeRoutine", Info);
        }
    }

    /// <summary>
    /// Swings Offset on one axis between -Distance and +Distance, starting from the current offset
    /// and moving positive first. When the value leaves that band it is clamped to the edge it
    /// crossed and reversed, the amplitude shrinks by one frame's time × Reduce, and one swing is
    /// counted. After Count swings the offset eases to zero and is cleared below 0.1. Example:
    /// Speed 10 at 60 fps moves about 0.17 per frame, so a swing up to 0.5 takes three frames.
    /// </summary>
    private IEnumerator ShakeRoutine(stShakeInfo Info)
    {
        NowShakeInfo = Info;
        bool Invert = false;
        int Count = 0;
        float Value;

        if (Info.Vertical)
            Value = Offset.y;
        else
            Value = Offset.x;

        while (true)
        {
            if (Count < Info.Count)
            {
                float ChangeValue = 0;

                if(Info.UpdateMode == AnimatorUpdateMode.Normal)
                    ChangeValue = Time.deltaTime * Info.Speed;
                else 
                    ChangeValue = Time.unscaledDeltaTime * Info.Speed; 

                if (Invert)
                    ChangeValue = -ChangeValue;
                Value += ChangeValue;

                if (Value > Info.Distance || Value < -Info.Distance)
                {
                    Invert = !Invert;
                    if (Invert)
                        Value = Info.Distance;
                    else
                        Value = -Info.Distance;

                    if (Info.UpdateMode == AnimatorUpdateMode.Normal)
                        Info.Distance -= Time.deltaTime * Info.Reduce;
                    else
                        Info.Distance -= Time.unscaledDeltaTime * Info.Reduce;
                    Count++;
                }

                if (Info.Vertical)
                    Offset.y = Value;
                else
                    Offset.x = Value;
            }
            else
            {
                // Each frame covers the fraction dt × Speed of the remaining offset on both axes.
                Offset = Vector2.Lerp(Offset, Vector2.zero, Time.deltaTime * Info.Speed);
                if (Offset.magnitude < 0.1f)
                {
                    break;
                }
            }
            yield return new WaitForEndOfFrame();
        }
        Offset = Vector3.zero;
        NowShakeInfo.Priority = 0;
    }

    /// <summary>
    /// Runs only while the shake priority is 10 or below; it stops any shake but leaves
    /// NowShakeInfo unchanged.
    /// </summary>
    public void RockHoundBounce()
    {
        if (NowShakeInfo.Priority <= 10)
        {
            StopCoroutine("ShakeRoutine");
            StopCoroutine("RockHoundBounceRoutine");
            StartCoroutine("RockHoundBounceRoutine");
        }
    }

    /// <summary>
    /// Two bounces on the y offset at 15 units per second: up to 1.3 and back to 0, a 0.1 s pause,
    /// then the same to 1.0. Up starts true and flips twice per bounce, so the second bounce also
    /// starts upward. At 60 fps the 1.3 rise takes six frames.
    /// </summary>
    private IEnumerator RockHoundBounceRoutine()
    {
        float Speed = 15;
        float Distacne = 1.3f;
        bool Up = true;
        int nCount = 2;
        int i = 0;
        Offset = Vector2.zero;

        while (true)
        {
            if (i < nCount)
            {
                if (Up)
                    Offset.y += Time.deltaTime * Speed;
                else
                    Offset.y -= Time.deltaTime * Speed;

                if (Offset.y > Distacne || Offset.y < 0)
                {
                    Up = !Up;
                    if (Up)
                        Offset.y = 0;
                    else
                        Offset.y = Distacne;
                    i++;
                }
            }
            else
            {
                Offset = Vector2.Lerp(Offset, Vector2.zero, Time.deltaTime * Speed);
                if (Offset.magnitude < 0.1f)
                {
                    break;
                }
            }
            yield return new WaitForEndOfFrame();
        }
        Offset = Vector3.zero;
        yield return new WaitForSeconds(0.1f);
        Distacne = 1.0f;
        i = 0;


        while (true)
        {
            if (i < nCount)
            {

                if (Up)
                    Offset.y += Time.deltaTime * Speed;
                else
                    Offset.y -= Time.deltaTime * Speed;

                if (Offset.y > Distacne || Offset.y < 0)
                {
                    Up = !Up;
                    if (Up)
                        Offset.y = 0;
                    else
                        Offset.y = Distacne;
                    i++;
                }
            }
            else
            {
                Offset = Vector2.Lerp(Offset, Vector2.zero, Time.deltaTime * Speed);
                if (Offset.magnitude < 0.1f)
                {
                    break;
                }
            }
            yield return new WaitForEndOfFrame();
        }
        Offset = Vector3.zero;
    }

    /// <summary>
    /// BossRegion moves the camera at once to the target plus Offset, raised by half of fScreenSize
    /// and not clipped. BossAppear starts CheckCameraMove, and OtherPlayerFA only switches the
    /// follow.
    /// </summary>
    public void ChangeTarget(ChangeTargetInfo TargetInfo)
    {
        Target = TargetInfo.Target;

        switch (TargetInfo.eTargetType)
        {
            case E_TargetType.BossRegion:
                Vector2 Dir = Target.position - MyTransform.position + Offset + new Vector3(0, fScreenSize * 0.5f);
                MyTransform.Translate(Dir);
                break;
            case E_TargetType.OtherPlayerFA:
                break;
            case E_TargetType.BossAppear:
                StartCoroutine(CheckCameraMove());
                break;

        }
    }
    /// <summary>
    /// Bans player control, waits until the camera moves less than 0.1 units in a frame (squared
    /// distance under 0.01), then runs a priority-10 zoom on the same target and shows the boss
    /// banner. The zoom uses OtherPlayerFA, so its ChangeTarget call does not restart this routine.
    /// After 1.7 s and another settled frame, control is released with -1 after the earlier 1.
    /// </summary>
    private IEnumerator CheckCameraMove()
    {
        yield return new WaitForEndOfFrame(); yield return new WaitForEndOfFrame();
        CharacterMovement.Gamer.SetControlBan(1);
        while (true)
        {
            Vector2 prevPos = MyTransform.position;
            yield return new WaitForEndOfFrame();

            if ((prevPos - (Vector2)MyTransform.position).sqrMagnitude < 0.01f)
            {
                ZoomEffect(new stZoomInfo(E_ZoomType.ZoomInOut, AnimatorUpdateMode.Normal, 1.9f, 3f, 1.5f, 10,
                    new ChangeTargetInfo(Target, E_TargetType.OtherPlayerFA)));

                GameObject ChapterBossImg = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/Chapter_boss"), 
                    new Vector3(0.0f, -100.0f, 0.0f), Quaternion.identity) as GameObject;

                // PVB stages play a shared animation; other stages load the chapter's boss-name
                // and world-name sprites into the banner's first and second children.
                if(GlobalController.LoadStageType == FenneVo.StageType.PVB)
                {
                    ChapterBossImg.GetComponent<Animator>().Play("Chapter_boss_share");
                }
                else
                {
                    int nChapterNum = GlobalController.SelectChapterNum;

                    Sprite BossNameImg = AssetManager.Load<Sprite>("Bossname_chapter/text_bossname_chapter_" + nChapterNum);
                    SpriteRenderer BossNameImgSprite = ChapterBossImg.transform.GetChild(0).GetComponent<SpriteRenderer>();
                    BossNameImgSprite.sprite = BossNameImg;

                    Sprite ChapterNameImg = AssetManager.Load<Sprite>("Bossname_world/text_bossworld_chapter_" + nChapterNum);
                    SpriteRenderer ChapterNameImgSprite = ChapterBossImg.transform.GetChild(1).GetComponent<SpriteRenderer>();
                    ChapterNameImgSprite.sprite = ChapterNameImg;
                }

                break;
            }
        }

        yield return new WaitForSeconds(1.7f);
        while (true)
        {
            Vector2 prevPos = MyTransform.position;
            yield return new WaitForEndOfFrame();

            if ((prevPos - (Vector2)MyTransform.position).sqrMagnitude < 0.01f)
            {
                CharacterMovement.Gamer.SetControlBan(-1);
                break;
            }
        }
    }

    /// <summary>
    /// Measures each overshoot directly; when both sides of an axis overshoot, the right and bottom
    /// values replace the left and top ones.
    /// </summary>
    private void ClippingCheck()
    {
        Vector3 point = new Vector3();

        Vector3 width = Main.ScreenToWorldPoint(leftBottom);
        Vector3 height = Main.ScreenToWorldPoint(rightTop);
        if (width.x < Cliapping_Left.position.x)
        {
            point.x = Cliapping_Left.position.x - width.x;
        }
        if (height.x > Cliapping_Right.position.x)
        {
            point.x = Cliapping_Right.position.x - height.x;
        }
        if (height.y > Cliapping_Top.position.y)
        {
            point.y = Cliapping_Top.position.y - height.y;
        }
        if (width.y < Cliapping_Bottom.position.y)
        {
            point.y = Cliapping_Bottom.position.y - width.y;
        }

        MyTransform.Translate(point);
    }

    /// <summary>
    /// Clearing s_Instance makes Instance return null once this camera is gone.
    /// </summary>
    private void OnDestroy()
    {
        Target = null;
        TempTarget = null;
        Cliapping_Left = null;
        Cliapping_Right = null;
        Cliapping_Top = null;
        Cliapping_Bottom = null;

        s_Instance = null;
    }
    #endregion
    #region [Private]

    #endregion
    #endregion
}
/// <summary>
/// Parallax: each listed object sits at its start position plus this object's position, scaled per
/// axis by its rate. A rate of (0.5, 0) with this object at x = 10 shifts the layer 5 to the right.
/// Map_Scroll_Rate needs an entry for every Map_Obj index.
/// </summary>
public class ScrollMap : MonoBehaviour
{
    #region [Member variable]

    public Transform[] Map_Obj = new Transform[0];
    public Vector2[] Map_Scroll_Rate = new Vector2[0];

    
    private Vector3[] Map_Init_Pos;
    private Vector3 TempVecter = new Vector3(0, 0, 0);
    private Transform MyTransform;
    #endregion
    #region [Method]
    #region [Public]
    public void Awake()
    {
        MyTransform = transform;
        // Start positions are recorded once, and a slot that is null at Awake keeps a zero start.
        Map_Init_Pos = new Vector3[Map_Obj.Length];
        for (int i = 0; i < Map_Obj.Length; i++)
        {
            if (Map_Obj[i] != null)
            {
                Map_Init_Pos[i] = Map_Obj[i].position;
            }
        }
    }

    public void Update()
    {
        for (int i = 0; i < Map_Obj.Length; i++)
        {
            if (Map_Obj[i] != null)
            {
                TempVecter.x = MyTransform.position.x * Map_Scroll_Rate[i].x;
                TempVecter.y = MyTransform.position.y * Map_Scroll_Rate[i].y;
                Map_Obj[i].position = Map_Init_Pos[i] + TempVecter;
            }
        }
    }

    /// <summary>
    /// Puts each layer back at its recorded start; the next Update moves it again.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < Map_Obj.Length; i++)
        {
            if (Map_Obj[i] != null)
            {
                Map_Obj[i].position = Map_Init_Pos[i] ;
            }
        }
    }

    public void OnDestroy()
    {
        Map_Obj = null;
        Map_Scroll_Rate = null;
        Map_Init_Pos = null;
        MyTransform = null;
    }
    #endregion
    #region [Private]
    #endregion
    #endregion

}
/// <summary>
/// Plays the Extinction state on layer 0 of its Animator and switches its GameObject on or off.
/// </summary>
public class SealWall : MonoBehaviour
{
    #region [Member variable]
    
    private Animator MyAnimator;
    #endregion
    #region [Method]
    #region [Public]
    
    private void Awake()
    {
        MyAnimator = gameObject.GetComponent<Animator>();
    }
    
    public void Create()
    {
    }

    public void Extinction()
    {
        MyAnimator.Play("Extinction", 0);
    }

    public void Active()
    {
        gameObject.SetActive(true);
    }
    public void DeActive()
    {
        gameObject.SetActive(false);
    }
    
    #endregion
    #region [Private]
    #endregion
    #endregion
}
/// <summary>
/// Constants for monster emotion values; generalMotionTable has 8 rows of 5 ints, and BufTable's 8
/// rows of 8 floats follow the labels in its comments.
/// </summary>
public static class EmotionTable
{
	public const float meChangeDelay		= 4f	;	//미션 이모션 변환주기
	public const int meShotSufferPoint		= 10	;	//피격시 적감정포인트 증감(+)
	public const float meComboDelay			= 1.5f	;	//Hit가적용되는 한계템포
	public const int meSufferAttacksPoint	= 30	;	//(콤보템포안의(meComboDelay)횟수)-2회에따른 적감정포인트증감(+) 
	public const int meAttackPoint			= -40	;	//몬스터가 공격중일시 매 micheckTime마다 감소
	public const int meDamageMulPoint		= -5	;	//몬스터가 방어중일시 damageTen[nTenNum]만큼 퍼센트로 어택터치에 곱해진다.
	public const int meDownPoint			= 100	;	//몬스터가 자신의 최고 감정에 있을때 damaged()를 부르면 다운감정포인트 증감(+)

	public static int[][] generalMotionTable =
		new int[][]
		{
			new int[]{20,20,60,20,80},
			new int[]{25,35,40,35,65},
			new int[]{10,10,80,10,90},
			new int[]{5,5,90,5,95},
			new int[]{0,5,95,0,100},
			new int[]{45,45,10,90,10},
			new int[]{90,5,5,100,0},
			new int[]{15,80,5,80,20},
		};

    public static float[][] BufTable =
        new float[][]
		{                                                                                    
								 //0.맷집         1.공격력   2.감정   3.감정변화값    4.미션변화시간  5.돌창 두드리기 6.데미지   7.체력재생 
			new float[]	{			0,				0,			 0,       0,              0,             0,         0,       0	},	// 0.정상
			new float[]	{		  0.0f,			  0f,			0f,		 0f,			0f,		   0f,		0.1f,	   0f	},	// 1.경계
			new float[]	{		  0.1f,			  0f,			0f,		 0f,			0f,		   0f,		0f,		   0	},	// 2.공격
			new float[]	{		  0.2f,		    0.1f,			0f,      0f,			0f,		   0f,		0f,		   0	},	// 3.매집
			new float[]	{		  0.3f,		    0.2f,		-0.5f,		 0.1f,		  -0.1f,		  0f,		0f,		   0	},	// 4.돌창
			new float[]	{			0f,			  0f,		  0.1f,      0f,			0f,	         0.1f,		0f,	   0	},	// 5.징벌
			new float[]	{			0f,			  0f,			0f,    0.3f,			0f,		     0f,		0f,		   0	},	// 6.광폭
			new float[]	{			0f,			  0f,			0f,    -0.1f,			0f,		   -0.1f,	  0f,		0.004f  },	// 7.경쾌
		};
}
