/*
 * Drives a UI gauge from a 0–1 fraction in one of four ways chosen by Mode. It can stretch the
 * bar's anchorMax.x, move the back bar's anchorMin.x, slide the bar left by the unfilled share of
 * its width, or set an Image fillAmount. Awake caches the starting value from the bar, and
 * SetGauge computes the target from it and either applies it at once or starts the SmoothChange
 * coroutine. The coroutine steps toward the target each frame, optionally wrapping around the
 * whole gauge RunOver times first, and updates an optional percentage Text. It fires OnOverRun on
 * each wrap and OnEndSmoothChage when it settles.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class GaugeBar : MonoBehaviour, IDisposable 
{
    public RectTransform Bar_Rect ;
    /// <summary>
    /// Target anchoredPosition for GAUGEBAR_MOVE, recomputed by each SetGauge call.
    /// </summary>
    Vector2 GaugePos;

    /// <summary>
    /// Mode-dependent reference value. Awake stores the starting anchor, position or fill here, and
    /// SetGauge overwrites x with the target fraction in every mode except GAUGEBAR_MOVE, where it
    /// stays the starting position.
    /// </summary>
    Vector2 V2Value;

    [Tooltip("GAUGEBAR_ANCHORS : 게이지바 스케일을 조정합니다. \r\n" +
             "BACKBAR_ANCHORS : 게이지바 백 이미지 스케일을 조정합니다. \r\n" +
             "GAUGEBAR_MOVE : 게이지바를 이동시킵니다.")]
    public GaugeBarMode Mode;

    [UnityEngine.Range(0f, 1f)]
    public float fPercent = 1f;
    /// <summary>
    /// Fraction of the gauge covered per second during smooth changes; in GAUGEBAR_MOVE it is
    /// multiplied by the bar width.
    /// </summary>
    public float SmoothSpeed = 0.8f;

    public Action OnOverRun;
    public Action OnEndSmoothChage;
    public enum GaugeBarMode
    {
        GAUGEBAR_ANCHORS,
        BACKBAR_ANCHORS,
        GAUGEBAR_MOVE,
        GAUGEBAR_CUT,
    }

    /// <summary>
    /// Fraction shown in the text while a smooth change is in progress.
    /// </summary>
    float CalculerPercent;
    Text TextGauge;
    Image Bar_Img;

    void Awake()
    {
        TextGauge = GetComponentInChildren<Text>();
        // Must run before SetGauge, because every mode reads what is cached here; GAUGEBAR_CUT
        // also needs an Image on Bar_Rect.
        switch (Mode)
        {
            case GaugeBarMode.GAUGEBAR_ANCHORS:
                V2Value = Bar_Rect.anchorMax;
                break;
            case GaugeBarMode.BACKBAR_ANCHORS:
                V2Value = Bar_Rect.anchorMin;
                break;
            case GaugeBarMode.GAUGEBAR_MOVE:
                V2Value = Bar_Rect.anchoredPosition;
                break;
            case GaugeBarMode.GAUGEBAR_CUT:
                Bar_Img = Bar_Rect.GetComponent<Image>();
                V2Value = new Vector2(Bar_Img.fillAmount, 0f);
                break;
        }
    }

    /// <summary>
    /// Clamps the fraction to 0–1. With Smooth, the text is left to the coroutine, and RunOver sets
    /// how many full wraps to play first: positive wraps upward, negative downward.
    /// </summary>
    public void SetGauge(float Percent, bool Smooth = false, int RunOver = 0)
    {
        fPercent = Mathf.Clamp(Percent, 0f, 1f);
        if (Smooth == false)
        {
            SetText(fPercent);
        }
        switch (Mode)
        {
            case GaugeBarMode.GAUGEBAR_ANCHORS:
                V2Value.x = fPercent;
                if (Smooth)
                {
                    // Stopping by name cancels a smooth change already running, because the
                    // coroutine is always started by name.
                    StopCoroutine("SmoothChange");
                    StartCoroutine("SmoothChange", RunOver);
                }
                else
                {
                    Bar_Rect.anchorMax = V2Value;
                }
                break;
            case GaugeBarMode.BACKBAR_ANCHORS:
                V2Value.x = fPercent;
                if (Smooth)
                {
                    StopCoroutine("SmoothChange");
                    StartCoroutine("SmoothChange", RunOver);
                }
                else
                {
                    Bar_Rect.anchorMin = V2Value;
                }
                break;
            case GaugeBarMode.GAUGEBAR_MOVE:
                GaugePos = V2Value;
                // Shifts left by the unfilled share of the width: with width 200 and Percent 0.25,
                // the bar sits 150 units left of its starting position.
                GaugePos.x -= Bar_Rect.rect.width * (1 - Percent);
                if (Smooth)
                {
                    StopCoroutine("SmoothChange");
                    StartCoroutine("SmoothChange", RunOver);
                }
                else
                {
                    Bar_Rect.anchoredPosition = GaugePos;
                }
                break;
            case GaugeBarMode.GAUGEBAR_CUT:
                V2Value.x = fPercent;
                if (Smooth)
                {
                    StopCoroutine("SmoothChange");
                    StartCoroutine("SmoothChange", RunOver);
                }
                else
                {
                    Bar_Img.fillAmount = V2Value.x;
                }
                break;
        }
    }

    IEnumerator SmoothChange(int RunOver)
    {
        while (true)
        {
            bool Finished = false;
            switch (Mode)
            {
                case GaugeBarMode.GAUGEBAR_ANCHORS:
                    Vector2 BarAnchors = Bar_Rect.anchorMax;
                    bool End = CalculateGauge(ref BarAnchors, ref RunOver);
                    Bar_Rect.anchorMax = BarAnchors;
                    if (End)
                    {
                        Finished = true;
                        // This break leaves only the switch; Finished then ends the while loop
                        // below.
                        break;
                    }
                    CalculerPercent = Bar_Rect.anchorMax.x;
                    break;
                case GaugeBarMode.BACKBAR_ANCHORS:
                    Vector2 BackAnchors = Bar_Rect.anchorMin;
                    End = CalculateGauge(ref BackAnchors, ref RunOver);
                    Bar_Rect.anchorMin = BackAnchors;
                    if (End)
                    {
                        Finished = true;
                        break;
                    }
                    CalculerPercent = BackAnchors.x;
                    break;
                case GaugeBarMode.GAUGEBAR_MOVE:
                    Vector2 BarPos = Bar_Rect.anchoredPosition;
                    // While wraps remain, the bar slides by width × SmoothSpeed per second and
                    // jumps to the opposite edge on reaching one. Each jump moves RunOver one step
                    // toward 0 and fires OnOverRun.
                    if (RunOver != 0)
                    {
                        if (RunOver > 0)
                        {
                            BarPos.x += Bar_Rect.rect.width * SmoothSpeed * Time.deltaTime;
                        }
                        else if (RunOver < 0)
                        {
                            BarPos.x -= Bar_Rect.rect.width * SmoothSpeed * Time.deltaTime;
                        }

                        if (BarPos.x <= 0)
                        {
                            BarPos.x = Bar_Rect.rect.width;
                            RunOver++;
                            ExtensionMethods.Call(OnOverRun);
                        }
                        else if (BarPos.x >= Bar_Rect.rect.width)
                        {
                            BarPos.x = 0;
                            RunOver--;
                            ExtensionMethods.Call(OnOverRun);
                        }
                        Bar_Rect.anchoredPosition = BarPos;
                    }
                    else
                    {
                        // With no wraps left, the bar steps toward GaugePos without passing it and
                        // snaps there once within 2 units.
                        if (Bar_Rect.anchoredPosition.x > GaugePos.x)
                        {
                            BarPos.x = Mathf.Max(BarPos.x - Bar_Rect.rect.width * SmoothSpeed * Time.deltaTime, GaugePos.x);
                        }
                        else if (Bar_Rect.anchoredPosition.x < GaugePos.x)
                        {
                            BarPos.x = Mathf.Min(BarPos.x + Bar_Rect.rect.width * SmoothSpeed * Time.deltaTime, GaugePos.x);
                        }
                        Bar_Rect.anchoredPosition = BarPos;
                        if (Mathf.Abs(Bar_Rect.anchoredPosition.x - GaugePos.x) <= 2f)
                        {
                            Bar_Rect.anchoredPosition = GaugePos;
                            Finished = true;
                            break;
                        }
                    }
                    // Approximates the shown fraction as the position divided by the width.
                    CalculerPercent = BarPos.x / Bar_Rect.rect.width;
                    break;


                case GaugeBarMode.GAUGEBAR_CUT:
                    Vector2 BarFill = new Vector2(Bar_Img.fillAmount, 0f);
                    End = CalculateGauge(ref BarFill, ref RunOver);
                    Bar_Img.fillAmount = BarFill.x;
                    if (End)
                    {
                        Finished = true;
                        break;
                    }
                    CalculerPercent = Bar_Img.fillAmount;
                    break;
            }
            if (Finished)
                break;
            SetText(CalculerPercent);
            // Advances one step per rendered frame, while Time.deltaTime keeps the speed per
            // second.
            yield return new WaitForEndOfFrame();
        }
        // The final text uses the exact target rather than the last stepped value.
        SetText(fPercent);
        ExtensionMethods.Call(OnEndSmoothChage);
        yield return null;
    }

    bool CalculateGauge(ref Vector2 BarAnchors, ref int RunOver)
    {
        // Wrap phase for the normalized modes. With RunOver 1, the value rises past 1, resets to 0
        // and RunOver drops to 0, after which the approach branches run.
        if (RunOver != 0)
        {
            if(RunOver > 0)
            {
                BarAnchors.x += SmoothSpeed * Time.deltaTime;
            }
            else if( RunOver < 0 )
            {
                BarAnchors.x -= SmoothSpeed * Time.deltaTime;
            }

            if (BarAnchors.x < 0)
            {
                BarAnchors.x = 1f;
                RunOver++;
                ExtensionMethods.Call(OnOverRun);
            }
            else if (BarAnchors.x > 1)
            {
                BarAnchors.x = 0f;
                RunOver--;
                ExtensionMethods.Call(OnOverRun);
            }
        }
        else if (BarAnchors.x > V2Value.x)
        {
            // Approach phase steps by SmoothSpeed per second, so 0.8 takes 0.5 s to go from 0.2 to
            // 0.6. On overshoot it snaps to V2Value, y included, and returns true.
            BarAnchors.x -= SmoothSpeed * Time.deltaTime;
            if (BarAnchors.x < V2Value.x)
            {
                BarAnchors = V2Value;
                return true;
            }
        }
        else if (BarAnchors.x < V2Value.x)
        {
            BarAnchors.x += SmoothSpeed * Time.deltaTime;
            if (BarAnchors.x > V2Value.x)
            {
                BarAnchors = V2Value;
                return true;
            }
        }
        else
            return true;

        // false means keep stepping; true is returned on reaching the target or when already equal
        // to it.
        return false;
    }

    void SetText(float Percent)
    {
        if (TextGauge != null)
        {
            // P2 formats as a percentage with two decimals, so 0.5 shows as 50.00 with the
            // culture's percent sign.
            TextGauge.text = Percent.ToString("P2");
        }
    }

    /// <summary>
    /// Mirrors the gauge horizontally by negating the x scale; calling it twice restores the
    /// original.
    /// </summary>
    public void Fliep()
    {
        Vector3 vSize = transform.localScale;
        vSize.x = -vSize.x;
        transform.localScale = vSize;
    }

    public void SetSpeed(float Speed)
    {
        SmoothSpeed = Speed;
    }

    public void OnDestroy()
    {
        Dispose();
    }

    /// <summary>
    /// Drops references and callbacks, and also clears the Text's font.
    /// </summary>
    public void Dispose()
    {
        Bar_Rect = null;
        OnOverRun = null;
        OnEndSmoothChage = null;
        if (TextGauge != null)
        {
            TextGauge.font = null;
            TextGauge = null;
        }
        Bar_Img = null;
    }
}
