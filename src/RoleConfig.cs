/*
 * Lists the role entries; GetItemByName returns the first entry whose name matches exactly, case
 * included, or null if none does.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName = "创建配置文件/角色配置", fileName = "RoleConfig", order = 1006)]
public class RoleConfig : ScriptableObject
{
    public List<RoleItem> data;
    public RoleItem GetItemByName(string name)
    {
        foreach (var item in data)
        {
            if (item.name == name)
                return item;
        }
        return null;
    }
}
