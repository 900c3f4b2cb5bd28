using UnityEngine;

/// <summary>
/// 背景音乐配置
/// </summary>
[CreateAssetMenu(menuName = "创建配置文件/音效/背景音乐配置", fileName = "BGMSoundConfig", order = 1011)]
public class BGMSoundConfig : ScriptableObject
{
    /// <summary>
    /// 主菜单背景音乐
    /// </summary>
    [Header("主菜单背景音乐")]
    public SoundItem mainMenu;
    /// <summary>
    /// 森林
    /// </summary>
    [Header("森林背景音乐")]
    public SoundItem forest;
    /// <summary>
    /// 洞窟
    /// </summary>
    [Header("洞窟背景音乐")]
    public SoundItem cavern;
    /// <summary>
    /// 沙漠
    /// </summary>
    [Header("沙漠背景音乐")]
    public SoundItem desert;
}
