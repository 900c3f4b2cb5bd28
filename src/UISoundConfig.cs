using UnityEngine;

/// <summary>
/// UI音效配置
/// </summary>
[CreateAssetMenu(menuName = "创建配置文件/音效/UI音效配置", fileName = "UISoundConfig", order = 1011)]
public class UISoundConfig : ScriptableObject
{
    /// <summary>
    /// 按钮点击
    /// </summary>
    [Header("按钮点击")]
    public SoundItem button;
}
