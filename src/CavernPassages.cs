/*
 * Hides a passage sprite by fading it out whenever anything enters its trigger. It restores full
 * opacity on restart or on return to the menu, through the game manager's events.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class CavernPassages : CollisionElement {

    private Coroutine colorCorou;
    private SpriteRenderer sr;
    
    protected override void Awake() {
        base.Awake();
        sr = GetComponent<SpriteRenderer>();
    }

    private void Start() {
        GameManager.instance.onRestart += ResetAlpha;
        GameManager.instance.onReturnMenu += ResetAlpha;
    }

    private void ResetAlpha() {
        sr.color = Color.white;
    }

    protected override void OnTriggerEnter2D(Collider2D collider) {
        // A running fade is stopped first so that two coroutines never write the alpha at the same
        // time.
        if (colorCorou != null) {
            StopCoroutine(colorCorou);
        }
        colorCorou = StartCoroutine(AlphaFade(false));
    }

    private IEnumerator AlphaFade(bool isShow) {
        Color c = sr.color;
        float target = isShow ? 1 : 0;
        float factor = isShow ? 1 : -1;

        // Alpha changes by 5 per second, so a full fade from 1 to 0 takes about 0.2 s. Clamp01
        // lands exactly on 0 or 1, which lets the equality test end the loop.
        while (c.a != target) {
            c.a = Mathf.Clamp01(c.a + factor * Time.deltaTime * 5);
            sr.color = c;
            yield return null;
        }

        colorCorou = null;
    }
}
