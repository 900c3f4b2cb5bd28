/*
 * Lists the rope entries; GetItemByName returns the first entry whose name matches exactly, case
 * included, or null if none does.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName = "创建配置文件/绳子配置", fileName = "RopeConfig", order = 1004)]
public class RopeConfig : ScriptableObject
{
    public List<RopeItem> data;
    public RopeItem GetItemByName(string name)
    {
        foreach (var item in data)
        {
            if (item.name == name)
                return item;
        }
        return null;
    }
}
