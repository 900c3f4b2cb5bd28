/*
 * Drives a progress bar split into distance segments from GameParameter.distanceSegment. The
 * player and pursuer icons sit at their fraction of the current segment. When the player passes a
 * segment's end, the bar moves to the next segment and sets GameManager's pursuer speed from
 * distanceSegmentSpeed. Segments are numbered from 1, so indexes segment - 1 and segment give the
 * current segment's start and end.
 */
using UnityEngine;

public class DistanceBar : MonoBehaviour
{
    [SerializeField, Header("玩家图标")]
    private RectTransform playerIcon;
    [SerializeField, Header("追击者图标")]
    private RectTransform pursuerIcon;

    //能显示的总距离
    private float barWidth;
    //两个图标的长度
    private float playerIconY;
    private float pursuerIconY;

    /// <summary>
    /// Advances by at most one per RefreshIcon call, so distanceSegment and distanceSegmentSpeed
    /// need an entry for every segment the player reaches.
    /// </summary>
    public int segment { get; private set; }

    private void Awake()
    {
        //初始化道第一个区间
        segment = 1;
        //获取宽度
        barWidth = GetComponent<RectTransform>().sizeDelta.x;
        //获取图标长度
        playerIconY = playerIcon.anchoredPosition.y;
        pursuerIconY = pursuerIcon.anchoredPosition.y;
        //设置追击者速度
        GameManager.instance.pursuerSpeed = GameParameter.distanceSegmentSpeed[1];
    }

    private void Update()
    {
        if (GameManager.instance.isPause || GameManager.instance.isDead || GameManager.instance.isWaiting || !GameManager.instance.isGaming)
        {
            return;
        }

        RefreshIcon();
    }

    //获取距离在当前区间的百分比
    private float GetRateInCurrentSegment(float x)
    {
        // Fraction of the way from segment start to end, floored at 0 but not capped: with bounds
        // 0 and 100, x 50 gives 0.5 and x 120 gives 1.2.
        return Mathf.Max(0, (x - GameParameter.distanceSegment[segment - 1])/(GameParameter.distanceSegment[segment] - GameParameter.distanceSegment[segment - 1]));
    }

    //刷新
    public void RefreshIcon()
    {
        //计算玩家在当前区间的距离
        float playerRateInCurrentSegment = GetRateInCurrentSegment(GameManager.instance.distance);

        //如果玩家已经进入下一个区间
        if(playerRateInCurrentSegment >= 1)
        {
            segment++;//将区间数加1
            GameManager.instance.pursuerSpeed = GameParameter.distanceSegmentSpeed[segment];//更新追击速度
        }

        //计算各自在当前区间的距离
        float playerX = GetRateInCurrentSegment(GameManager.instance.playerTrans.position.x);
        float pursuerX = GetRateInCurrentSegment(GameManager.instance.pursuer.trans.position.x);

        //显示玩家图标
        playerIcon.anchoredPosition = new Vector2(barWidth * playerX, playerIconY);

        //显示追击者图表
        if (pursuerX == 0)
        {
            pursuerIcon.gameObject.SetActive(false);
        }
        else
        {
            pursuerIcon.gameObject.SetActive(true);
            pursuerIcon.anchoredPosition = new Vector2(barWidth * pursuerX, pursuerIconY);
        }
    }

    public void ResetDistanceBar()
    {
        segment = 1;
        pursuerIcon.gameObject.SetActive(false);
        playerIcon.anchoredPosition = new Vector2(0, playerIconY);
        pursuerIcon.anchoredPosition = new Vector2(0, pursuerIconY);

        GameManager.instance.pursuerSpeed = GameParameter.distanceSegmentSpeed[1];
    }
}
