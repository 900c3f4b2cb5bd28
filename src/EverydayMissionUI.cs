/*
 * Serves as the daily-mission window; its close button, wired in Start, asks UIManager to destroy
 * the top window on its stack and re-enable clicks on the one beneath.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 给玩家看的每日任务UI界面
/// </summary>
public class EverydayMissionUI : UIBase
{
    #region 进度奖励
    [Header("进度奖励")]
    [SerializeField]
    private ProgressReward progress;
    #endregion

    #region 任务项
    [Header("任务项")]
    [SerializeField]
    private EverydayMissionItemUI[] missionItems;
    #endregion

    #region 按钮

    [Header("关闭按钮")]
    [SerializeField]
    private Button okButton;
    #endregion

    #region 按钮事件
    void Start()
    {
        okButton.onClick.AddListener(OkButtonOnClick);
    }
    /// <summary>
    /// 确认按钮
    /// </summary>
    void OkButtonOnClick()
    {    
        UIManager.instance.CloseUI();
    }
    #endregion
}
