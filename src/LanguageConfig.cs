/*
 * Holds the localization entries and enumerates them in list order as untyped objects, so callers
 * cast each one to LanguageItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName = "创建配置文件/语言本地化配置", fileName = "LanguageConfig", order = 1012)]
public class LanguageConfig : ScriptableObject, IEnumerable
{
    public List<LanguageItem> data;
    public IEnumerator GetEnumerator()
    {
        foreach (var item in data)
        {
            yield return item;
        }
    }
}
