/*
 * Picks Chinese or English from the system language at startup and translates text by looking up
 * Chinese keys in a serialized LanguageConfig. SetLanguage raises onLanguageChanged only when the
 * language actually changes, so listeners are not called for a repeat of the current language.
 */
using System;
using UnityEngine;
/// <summary>
/// 本地化系统
/// </summary>
public class Localization : MonoBehaviour
{
	//静态访问
    public static Localization instance;
	//当前的语言
	[HideInInspector]
	public Language language;
	//拖拽
	[SerializeField]
    private LanguageConfig languageConfig;

	#region 语言改变的事件
	public event Action<Language> onLanguageChanged;
	#endregion

	#region 初始化
	void Awake()
	{
        instance = this;
        //默认中文
        language = Language.Chinese;
        //判断当前系统是什么语言，如果是华语，设置中文
        if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified ||
            Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            language = Language.Chinese;
        }
        else//否则：英文
        {
            language = Language.English;
        }
    }
    #endregion

    #region 设置语言
    /// <summary>
    /// 设置语言，并调用事件
    /// </summary>
    /// <param name="language"></param>
    public void SetLanguage(Language language)
    {
        if (this.language != language)
        {
            this.language = language;
            if (onLanguageChanged != null)
            {
                onLanguageChanged(language);
            }
        }
    }
	#endregion

	#region 获取文字
	/// <summary>
	/// 根据中文Key 得到所对应的相应的语言的字符串
	/// </summary>
	/// <param name="chineseKey">中文key</param>
	/// <returns>相应的文字</returns>
	public string GetText(string chineseKey)
    {
        // In Chinese mode the key already is the display text. In English mode the first entry
        // whose chinese field equals the key supplies the English text. A missing entry is logged
        // and the Chinese key is returned, so the UI shows Chinese text rather than nothing.
        if (language == Language.English)
        {
            LanguageItem item = languageConfig.data.Find((li) => { return li.chinese == chineseKey; });

            if (item == null)
			{
				Debug.Log("缺少英文 : " + chineseKey);
			}

            return item == null ? chineseKey : item.english;
        }

        return chineseKey;
    }
	#endregion
}
