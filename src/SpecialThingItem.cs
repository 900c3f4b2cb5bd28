/*
 * One slot in the special-item row, with an icon, a connecting bar that fills over time, and
 * layered effects picked by the shared count. ShowBar keeps the fill coroutine's handle so Hide
 * can stop a fill in progress before resetting the bar and icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialThingItem : MonoBehaviour
{
    [SerializeField]
    private Image bar;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private Animation iconAnima;

    [Header("三层特效")]
    [SerializeField]
    private GameObject effect1;
    [SerializeField]
    private GameObject effect2;
    [SerializeField]
    private GameObject effect3;

    [Header("高光特效")]
    [SerializeField]
    private GameObject lightEffect;

    private Coroutine showBarCorou;

    public void ShowIcon()
    {
        icon.gameObject.SetActive(true);
    }

    public void ShowBar()
    {
        showBarCorou = StartCoroutine(ShowBarCorou());
    }

    /// <summary>
    /// Below 3, every effect, the icon animation and _HeatForce are reset. At 3, 4 and 5, one more
    /// layer is turned on and earlier layers are left as they are. Count 5 also adds the highlight,
    /// the animation and heat 0.076. Values above 5 change nothing.
    /// </summary>
    public void SetEffect(int i)
    {
        if (i < 3)
        {
            effect1.SetActive(false);
            effect2.SetActive(false);
            effect3.SetActive(false);
            lightEffect.SetActive(false);
            iconAnima.enabled = false;
            icon.material.SetFloat("_HeatForce", 0);
        }
        else if (i == 3)
        {
            effect1.SetActive(true);
        }
        else if (i == 4)
        {
            effect2.SetActive(true);
        }
        else if (i == 5)
        {
            effect3.SetActive(true);
            lightEffect.SetActive(true);
            iconAnima.enabled = true;
            icon.material.SetFloat("_HeatForce", 0.076f);
        }
    }

    private IEnumerator ShowBarCorou()
    {
        bar.gameObject.SetActive(true);
        float value = 0;
        while (value < 1)
        {
            // Fills at 2 per second, so a bar is full in about half a second.
            value += Time.deltaTime * 2;
            bar.fillAmount = value;
            yield return null;
        }

        // The handle is cleared once filling completes, so Hide only tries to stop a running fill.
        showBarCorou = null;
    }

    public void Hide()
    {
        icon.gameObject.SetActive(false);
        if (showBarCorou != null)
        {
            StopCoroutine(showBarCorou);
        }
        if (bar != null)
        {
            bar.gameObject.SetActive(false);
            bar.fillAmount = 0;
        }
    }
}
