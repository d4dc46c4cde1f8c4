/*
 * Fires ButtonEnter once when the pointer goes down, then keeps firing it every frame-checked
 * interval while the press is held. The interval gets shorter the longer the hold lasts. Lifting
 * the pointer or leaving the element stops the repeats.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;
using FenneVo;

public class Press_Button : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
    public UnityEvent ButtonEnter;
    private float prevTime;
    private float pressTime;
    private float sumInterval;

    #region IPointerDownHandler
    public void OnPointerDown(PointerEventData eventData)
    {
        prevTime = Time.time;
        pressTime = 0.0f;
        sumInterval = 0.0f;
        ButtonEnter.Call();
        // The coroutine is started by name so that the string form of StopCoroutine in the exit
        // and up handlers can stop it.
        StartCoroutine("Press");
    }

    private IEnumerator Press()
    {
        while (true) {
            pressTime += Time.time - prevTime;
            // The interval shrinks as the hold grows: after 0.5 s it is 0.7/2 = 0.35 s. On the
            // first frame pressTime is 0, so the interval is infinite and nothing fires.
            float interval = 0.7f / (pressTime * 4.0f);
            // sumInterval keeps the total of the thresholds already passed, so each repeat needs a
            // further interval beyond the last one.
            if (pressTime > sumInterval + interval) {
                ButtonEnter.Call();
                sumInterval += interval;
            }
            prevTime = Time.time;
            yield return null;
        }
    }
    #endregion

    public void OnPointerExit(PointerEventData eventData)
    {
        StopCoroutine("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StopCoroutine("Press");
    }
}
