using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName = "创建配置文件/每日任务配置", fileName = "EverydayMissionConfig", order = 1005)]
public class EverydayMissionConfig : ScriptableObject
{
    public List<EverydayMissionItem> missions;
}
/// <summary>
/// 每日任务列项
/// </summary>
[System.Serializable]
public class EverydayMissionItem
{
    public int id;
    /// <summary>
    /// 任务类型
    /// </summary>
    public MissionType type;
    /// <summary>
    /// 任务名称
    /// </summary>
    public string name;
    /// <summary>
    /// 任务的英文名称
    /// </summary>
    public string englishName;
    /// <summary>
    /// 任务目标
    /// </summary>
    public float missionTarget;
    /// <summary>
    /// 任务奖励类型
    /// </summary>
    public int rewardType;
    /// <summary>
    /// 奖励数值
    /// </summary>
    public int reward;
    /// <summary>
    /// 任务积分
    /// </summary>
    public int missionPoint;
}
