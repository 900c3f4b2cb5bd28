/*
 * An Image shown only in Chinese: at play time, any other language hides this object in Awake, and
 * English also turns on englishImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationImage : Image
{
    [Header("本地化")]
    [SerializeField]
    private GameObject englishImage;

    protected override void Awake()
    {
        base.Awake();
        // In edit mode or without a Localization instance, the image keeps its authored
        // visibility.
        if (Application.isPlaying && Localization.instance != null )
        {
            if (Localization.instance.language != Language.Chinese)
            {
                if (Localization.instance.language == Language.English)
                {
                    englishImage.SetActive(true);
                }
                gameObject.SetActive(false);
            }
        }
    }
}
