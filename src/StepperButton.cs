/*
 * A Button that calls changeEvent once on press and, when the assigned stepper allows autorepeat,
 * keeps calling it from a coroutine until the pointer is released or leaves the button. The repeat
 * interval starts at repeatSpeed and shrinks on each tick by repeatAcceleration, but never below
 * repeatMinimumTime.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StepperButton : Button
{
    [HideInInspector]
    public Stepper stepper;
    public System.Action changeEvent;

    Coroutine autorepeat;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        changeEvent();

        if (stepper.autorepeat && autorepeat == null)
        {
            autorepeat = StartCoroutine(Autorepeat());
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (autorepeat != null)
        {
            StopCoroutine(autorepeat);
            autorepeat = null;
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (autorepeat != null)
        {
            StopCoroutine(autorepeat);
            autorepeat = null;
        }
    }

    IEnumerator Autorepeat()
    {
        float time = stepper.repeatSpeed;
        while (true)
        {
            yield return new WaitForSeconds(time);
            changeEvent();
            // For example, repeatSpeed 0.5 and repeatAcceleration 0.2 give waits of 0.5, 0.4 and
            // 0.32 seconds, then keep shrinking until clamped.
            time *= 1f - stepper.repeatAcceleration;
            if (time < stepper.repeatMinimumTime)
            {
                time = stepper.repeatMinimumTime;
            }
        }
    }
}
