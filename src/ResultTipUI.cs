/*
 * Tip banner that shows a message once. It slides in horizontally to x 0, stays for three seconds,
 * slides back to where it started and then destroys its own game object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算指导信息
/// </summary>
public class ResultTipUI : MonoBehaviour {
    /// <summary>
    /// 表现RC
    /// </summary>
    [SerializeField]
    private RectTransform tipTrans;

    /// <summary>
    /// 文本
    /// </summary>
    [SerializeField]
    private Text tipText;
    
    /// <summary>
    /// 展示
    /// </summary>
    public void Show(string tip) {
        tipText.text = tip;
        StartCoroutine(ShowCorou());
    }
    
    private System.Collections.IEnumerator ShowCorou() {
        float timer = 0f;
        var originalPos = tipTrans.anchoredPosition;
        var targetPos = new Vector2(0, originalPos.y);
        while(timer < 1f) {
            // At speed 5 each slide takes about 0.2 seconds. timer can pass 1 here, but
            // Vector2.Lerp clamps its factor, so the banner stops at the target.
            timer += Time.deltaTime * 5f;
            tipTrans.anchoredPosition = Vector2.Lerp(originalPos, targetPos, timer);
            yield return null;
        }
        yield return new WaitForSeconds(3f);
        while(timer > 0f) {
            timer -= Time.deltaTime * 5f;
            tipTrans.anchoredPosition = Vector2.Lerp(originalPos, targetPos, timer);
            yield return null;
        }
        // Destroying the object ends the banner, so each tip needs a fresh instance.
        Destroy(gameObject);
    }
}
