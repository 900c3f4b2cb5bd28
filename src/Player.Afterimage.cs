/*
 * Shows the player's ghost-trail scripts and trail objects for one second after each combo change
 * with a nonzero value. A new combo stops the pending coroutine and starts another, so the
 * one-second window restarts. A value of zero is ignored, which leaves any running window to
 * expire on its own. Awake registers the component with GameManager.
 */
using UnityEngine;
using System.Collections;

public class PlayerAfterimage : MonoBehaviour
{
    [Header("残影脚本")]
    [SerializeField]
    private AboutVFXGhostTrail[] afterimage;
    [Header("拖尾特效")]
    [SerializeField]
    private GameObject[] trailEffect;

    private Coroutine showCorou;

    private void Awake()
    {
        GameManager.instance.playerAfterimage = this;
        GameManager.instance.onComboChanged += OnComboChanged;
    }

    private void OnDestroy()
    {
        GameManager.instance.onComboChanged -= OnComboChanged;
    }

    private void OnComboChanged(int value)
    {
        if (value != 0)
        {
            //再次连击时重新计时，之前的协程不再提前关闭残影
            if (showCorou != null)
            {
                StopCoroutine(showCorou);
            }
            showCorou = StartCoroutine(ShowCombo());
        }
    }

    private IEnumerator ShowCombo()
    {
        DisplayAfterimage(true);
        yield return new WaitForSeconds(1f);
        DisplayAfterimage(false);
    }

    public void DisplayAfterimage(bool isShow)
    {
        foreach (var img in afterimage)
        {
            img.enabled = isShow;
        }

        foreach(var trail in trailEffect)
        {
            trail.SetActive(isShow);
        }
    }

} // class PlayerAfterimage
