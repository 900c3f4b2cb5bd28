/*
 * One localization entry, pairing a Chinese text with its English text.
 */
using UnityEngine;
[System.Serializable]
public class LanguageItem
{
    public string chinese;
    public string english;
}
