using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ShopItemDataConfig<T> : ScriptableObject, IEnumerable where T : ShopItemData
{
    public List<T> data;

    public IEnumerator GetEnumerator()
    {
        foreach (var item in data)
        {
            yield return item;
        }
    }

    public T GetItemByName(string name)
    {
        foreach (var item in data)
        {
            if (item.name == name)
                return item;
        }
        return null;
    }
}
