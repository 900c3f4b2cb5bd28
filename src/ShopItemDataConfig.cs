/*
 * Generic list of shop entries that enumerates them in list order and finds one by name;
 * GetItemByName returns the first exact match, or null if there is none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ShopItemDataConfig<T> : ScriptableObject, IEnumerable<T> where T : ShopItemData
{
    public List<T> data;

    public IEnumerator<T> GetEnumerator()
    {
        foreach (var item in data)
        {
            yield return item;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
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
