/*
 * One chest on the progress bar. SetItem records which chest this is, and shows the outline and
 * enables the button only when the chest is claimable. A click disables it, marks
 * progress_reward_index as claimed in GameSave and adds the serialized amount to coins (type 1) or
 * diamonds (type 2).
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 进度条上奖励项脚本
/// </summary>
public class ProgressRewardItem : MonoBehaviour
{
    #region 图标相关
    [Header("图标相关")]
    [SerializeField]
    private Image rewardImage;
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private Text amountText;
    [SerializeField]
    private GameObject outline;
    #endregion

    #region 奖励相关
    [Header("奖励相关")]
    [SerializeField]
    private int rewardType;
    [SerializeField]
    private int rewardAmount;
    #endregion
    int index;
    Button rewardButton;

    #region 绑定事件
    /// <summary>
    /// Awake finds the Button before ProgressReward's Start calls SetItem, which needs rewardButton
    /// to be set.
    /// </summary>
    void Awake()
    {
        rewardButton = GetComponent<Button>();
        rewardButton.onClick.AddListener(RewardButtonOnClick);
    }
    /// <summary>
    /// 传入是否可交互，设置这个进度奖励项的状态
    /// </summary>
    /// <param name="interactable"></param>
    public void SetItem(bool interactable,int index)
    {
        this.index = index;
        outline.SetActive(interactable);
        rewardButton.interactable = interactable;
    }

    /// <summary>
    /// 进度奖励宝箱的点击事件
    /// </summary>
    void RewardButtonOnClick()
    {
        // Turning the chest off first stops a second click from granting the reward again.
        outline.SetActive(false);
        rewardButton.interactable = false;
        GameSave.instance.SetProgressReward(index, true);

        if (rewardType == 1)
        {
            GameSave.instance.coin = GameSave.instance.coin + rewardAmount;
        }
        else if (rewardType == 2)
        {
            GameSave.instance.diamond = GameSave.instance.diamond + rewardAmount;
        }     
    }
	#endregion
}
