using UnityEngine;

/// <summary>
/// 角色音效
/// </summary>
[CreateAssetMenu(menuName = "创建配置文件/音效/角色音效配置", fileName = "RoleSoundConfig",order =1011)]
public class RoleSoundConfig : ScriptableObject
{
    /// <summary>
    /// 绳子发射的声音
    /// </summary>
    [Header("绳子发射")]
    public SoundItem[] ropeLaunch;
    /// <summary>
    /// 跌落
    /// </summary>
    [Header("跌落")]
    public SoundItem fall;
}
