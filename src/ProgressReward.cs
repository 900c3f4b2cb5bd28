/*
 * Shows progress toward three chests. Start counts the true entries in EverydayMissionManager's
 * isFinish and passes the count to SetProgress. SetProgress fills the slider and enables a chest
 * only when its threshold is met and its reward has not been claimed in GameSave.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 进度条
/// </summary>
public class ProgressReward : MonoBehaviour
{
    [SerializeField]
    private ProgressRewardItem[] progressRewardItems;

    [SerializeField]
    private Image[] circles;

    [SerializeField]
    private Slider progressSlider;

	#region 初始化
    void Start()
    {
        int finishedNumber = 0;

        foreach (bool isFinish in EverydayMissionManager.instance.isFinish)
        {
            if (isFinish)
            {
                finishedNumber++;
            }
        }

        SetProgress(finishedNumber);
    }
    #endregion

    #region 进度条调节
    /// <summary>
    /// 设置进度条
    /// </summary>
    /// <param name="progress"></param>
    public void SetProgress(int progress)
    {
        progressSlider.value = progress;

        // progress / 2 is already integer division, so each chest needs two more finished
        // missions. For example, 5 finished gives 2, which lights circles 0 and 1 and leaves chest
        // 2 disabled. The loop needs at least three circles and three items.
        int progressCount = Mathf.FloorToInt(progress / 2);

        for (int i = 0; i < 3; i++)//从头到尾给进度条每一个图标设置状态
        {
            if (progressCount > i)//这个图标亮
            {
                circles[i].enabled = true;

                if (!GameSave.instance.GetProgressReward(i))//如果这个宝箱没有领取
                {
                    progressRewardItems[i].SetItem(true, i);
                }
                else//如果这个宝箱领取了
                {
                    progressRewardItems[i].SetItem(false, i);
                }
            }
            else//这个图标暗
            {
                progressRewardItems[i].SetItem(false, i);
            }
        }
    }
    #endregion
}
