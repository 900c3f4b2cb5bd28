/*
 * Drives one row of the daily-mission list, picked by the serialized index into
 * EverydayMissionManager's missions and isFinish arrays. Start fills in the description for the
 * current language and the reward amount. It then picks one of three button looks from the
 * manager's finish flag and the saved received flag, and wires the click. A click can only happen
 * in the claimable look: it marks the row as received in GameSave, adds the reward to coins or
 * diamonds and raises the manager's onMissionReceive callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class EverydayMissionItemUI : MonoBehaviour
{
    #region 每日任务序列
    [Header("这是第几个任务?")]
    [SerializeField]
    private int index;
    #endregion
    #region 任务项信息
    [Header("任务描述")]
    [SerializeField]
    private Text missionInfoText;
    [Header("任务奖励显示")]
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private Text amountText;
    [Header("领取按钮")]
    [SerializeField]
    private Button receiveButton;
    [SerializeField]
    private Text receiveButtonText;
    #endregion
    #region 三种状态精灵
    [Header("三种状态精灵")]
    [SerializeField]
    private Sprite receive;
    [SerializeField]
    private Sprite alreadyReceive;
    [SerializeField]
    private Sprite uncompleted;
    #endregion
    #region 颜色配置
    /// <summary>
    /// Static, so every row shares the same three label colours; only the uncompleted label is
    /// greyed out.
    /// </summary>
    static Color receiveColor = Color.white;
    static Color alreadyReceiveColor = Color.white;
    static Color uncompletedColor = new Color(0.75f, 0.75f, 0.75f);
    #endregion
    #region 设置任务图文
    void Start()
    {
        // index must lie within the manager's missions and isFinish arrays, otherwise Start throws
        // before the button is wired.
        EverydayMissionItem mission = EverydayMissionManager.instance.missions[index];
        #region 设置任务描述
        if (Localization.instance.language == Language.Chinese)
        {
            missionInfoText.text = mission.name;
        }
        else
        {
            missionInfoText.text = mission.englishName;
        }

        amountText.text = mission.reward.ToString();
        #endregion
        #region 设置任务图标状态
        bool isFinish = EverydayMissionManager.instance.isFinish[index];
        // Finished and already claimed gives the disabled claimed look. Finished and not claimed
        // gives the enabled claim look. Not finished gives the greyed look, whatever the saved
        // flag says.
        if (isFinish)
        {
            bool isReceive = GameSave.instance.GetEverydayMissionReceive(index);
            if (isReceive)
            {
                SetAlreadyReceive();
            }
            else
            {
                SetReceive();
            }
        }
        else
        {
            SetUncompleted();
        }
        #endregion
        #region 绑定事件
        receiveButton.onClick.AddListener(ReceiveButtonOnClick);
        #endregion
    }
    /// <summary>
    /// The only state that leaves the button interactable, so ReceiveButtonOnClick can only run
    /// after this look was applied.
    /// </summary>
    void SetReceive()
    {
        receiveButton.interactable = true;
        receiveButton.image.sprite = receive;
        receiveButtonText.color = receiveColor;
        receiveButtonText.text = "领取";
    }
    void SetAlreadyReceive()
    {
        receiveButton.interactable = false;
        receiveButton.image.sprite = alreadyReceive;
        receiveButtonText.color = alreadyReceiveColor;
        receiveButtonText.text = "已领取";
    }
    void SetUncompleted()
    {
        receiveButton.interactable = false;
        receiveButton.image.sprite = uncompleted;
        receiveButtonText.color = uncompletedColor;
        receiveButtonText.text = "未完成";
    }
    #endregion
    #region 按钮事件
    void ReceiveButtonOnClick()
    {
        // Switching to the claimed look first makes the button non-interactable, so a second click
        // cannot grant the reward again.
        SetAlreadyReceive();
        //存档中记录这个任务已经被完成并领取了奖励
        GameSave.instance.SetEverydayMission(index, true);
        //获得相应的奖励
        EverydayMissionItem mission = EverydayMissionManager.instance.missions[index];
        // rewardType 1 adds coins and 2 adds diamonds; any other value records the claim but
        // grants nothing. Each addition goes through a GameSave setter, which schedules a save and
        // notifies that value's listeners.
        if (mission.rewardType == 1)
        {
            GameSave.instance.coin = GameSave.instance.coin + mission.reward;
        }
        else if (mission.rewardType == 2)
        {
            GameSave.instance.diamond = GameSave.instance.diamond + mission.reward;
        }

        //调用相应的事件
        if (EverydayMissionManager.instance.onMissionReceive != null)
        {
            EverydayMissionManager.instance.onMissionReceive();
        }
    }
    #endregion
}
