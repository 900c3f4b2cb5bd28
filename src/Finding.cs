/*
 * Animates a localized waiting prompt: on each enable it stretches the prompt vertically from zero
 * to full height and cycles trailing dots on its label.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Finding : MonoBehaviour
{
    [SerializeField]
    private Transform findingPrompt;
    [SerializeField]
    private Text findingText;

    private void Awake()
    {
        if (Localization.instance.language == Language.Chinese)
        {
            findingText.text = "匹配中";
        }
        else
        {
            findingText.text = "Finding";
        }
    }

    private void OnEnable()
    {
        // Deactivating the game object stops both coroutines, so each enable restarts them from
        // the start.
        StartCoroutine(Show());
        StartCoroutine(TextAnimation());
    }

    private IEnumerator Show()
    {
        findingPrompt.localScale = Vector3.zero;
        var scale = 0f;
        while (scale < 1)
        {
            // At 5 per second, full height takes about 0.2 s; the clamp stops overshoot.
            scale += Time.deltaTime * 5;
            scale = Mathf.Min(scale, 1);
            findingPrompt.localScale = new Vector3(1, scale, 1);
            yield return null;
        }
    }

    private IEnumerator TextAnimation()
    {
        string text = null;
        if (Localization.instance.language == Language.Chinese)
        {
            text = "匹配中";
        }
        else
        {
            text = "Finding";
        }
        var wait = new WaitForSeconds(0.5f);
        while (true)
        {
            // Four half-second steps make a two-second dot cycle that runs until stopped.
            yield return wait;
            findingText.text = text + ".";
            yield return wait;
            findingText.text = text + "..";
            yield return wait;
            findingText.text = text + "...";
            yield return wait;
            findingText.text = text;
        }
    }
}
