/*
 * A warning strip that follows a world height on screen for waitTime seconds while scrolling its
 * line and text textures. It then calls the callback with that height and destroys itself. Awake
 * caches references and plays the warn sound, so StartWarning is the one call needed. Paused
 * frames do not advance the timer, and near the end Twinkle blinks all four images.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WarningBar : MonoBehaviour
{
    private const float AnimalTime = 3f;

    private RectTransform trans;
    private CameraControl cameraControl;

    [SerializeField]
    private Image topImage;

    [SerializeField]
    private Image bottomImage;

    [SerializeField]
    private Image warningImage;

    [SerializeField]
    private SoundItem warnSound;

    private Image background;
    private Material topLineMaterial;
    private Material bottomLineMaterial;
    private Material warningTextMaterial;

    private void Awake()
    {
        trans = GetComponent<RectTransform>();
        cameraControl = GameManager.instance.cameraControl;
        background = GetComponent<Image>();
        topLineMaterial = topImage.material;
        bottomLineMaterial = bottomImage.material;
        warningTextMaterial = warningImage.material;

        SoundManager.instance.PlaySound(warnSound);
    }

    public void StartWarning(float height, float waitTime, Action<float> callback)
    {
        StartCoroutine(ShowWarning(height, waitTime, callback));
    }

    private IEnumerator ShowWarning(float height, float waitTime, Action<float> callback)
    {
        float time = 0;

        int count = 2;
        float interval = 0.1f;

        bool twinkle = false;
        while (time < waitTime)
        {
            // Paused frames add no time, so waitTime counts only unpaused play.
            if (GameManager.instance.isPause) { yield return null; continue; }

            // Blinking starts once, when remaining time is at most interval*count*2 = 0.4 s.
            // Twinkle itself takes 2 × (0.1 + 0.1) = 0.4 s, so it ends near the timer's end.
            if ((waitTime - time) <= (interval * count * 2) && !twinkle)
            {
                twinkle = true;
                StartCoroutine(Twinkle(count, interval));
            }

            // Refreshed every frame because the camera view the position depends on can change.
            RefreshHeight(height);

            // Offsets come from elapsed time: the lines scroll at -5 units per second and the text
            // at 2.5.
            topLineMaterial.mainTextureOffset = new Vector2(time * -5f, 0);
            bottomLineMaterial.mainTextureOffset = new Vector2(time * -5f, 0);
            warningTextMaterial.mainTextureOffset = new Vector2(time * 2.5f, 0);

            time += Time.deltaTime;

            yield return null;
        }

        if (callback != null)
        {
            callback(height);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Maps a world height to panel height by its fraction of the camera view. With viewBottom 10,
    /// viewHeigth 20 and height 15, the fraction is 0.25, giving a quarter of the UI height.
    /// Mathf.Lerp clamps the fraction to 0..1, so heights outside the view stick to the edges.
    /// </summary>
    private void RefreshHeight(float height)
    {
        float barToBottom = height - cameraControl.viewBottom;

        float percent = barToBottom / cameraControl.viewHeigth;

        float posY = Mathf.Lerp(0, GameManager.instance.gameUI.height, percent);

        trans.anchoredPosition = new Vector2(0, posY);
        trans.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Starts hidden, then count times shows and hides for interval each. With 2 and 0.1, it goes
    /// hidden, shown, hidden, shown, hidden over 0.4 s and ends hidden.
    /// </summary>
    private IEnumerator Twinkle(int count, float interval)
    {
        SetDisplay(false);
        while (count > 0)
        {
            yield return new WaitForSeconds(interval);
            SetDisplay(true);
            yield return new WaitForSeconds(interval);
            SetDisplay(false);
            count -= 1;
        }
    }

    private void SetDisplay(bool isShow)
    {
        topImage.enabled = isShow;
        background.enabled = isShow;
        bottomImage.enabled = isShow;
        warningImage.enabled = isShow;
    }
}
