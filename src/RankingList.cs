/*
 * Leaderboard panel that slides in from the left and fills itself from an SDK rank query. Awake
 * shows the saved best distance and starts the query, and OnEnable resets the panel position and
 * animates it in. When the query succeeds, the JSON reply is parsed, the player's own entry is
 * found by account id, and the top rows are created one by one. On failure a prompt is shown
 * instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜
/// </summary>
public class RankingList : UIBase {
    /// <summary>
    /// 当前排名文本
    /// </summary>
    [Header("个人信息")]
    [SerializeField]
    private Text currentRankText;

    /// <summary>
    /// 最佳距离文本
    /// </summary>
    [SerializeField]
    private Text bestDistanceText;

    /// <summary>
    /// 前50名条目预制体
    /// </summary>
    [Header("排行榜")]
    [SerializeField]
    private GameObject rankingItemPrefab;

    /// <summary>
    /// 条目容器
    /// </summary>
    [SerializeField]
    private Transform rankingItemContainer;

    /// <summary>
    /// 查询失败提示面板
    /// </summary>
    [Header("查询失败提示")]
    [SerializeField]
    private GameObject fueryFailedPrompt;
    
    /// <summary>
    /// 变形组件
    /// </summary>
    private RectTransform trans;

    /// <summary>
    /// 当前排名
    /// </summary>
    private int currentRank = -1;
    
    /// <summary>
    /// 唤醒函数
    /// </summary>
    private void Awake() {
        // Cached here because OnEnable, which Unity calls after Awake, uses it straight away.
        trans = GetComponent<RectTransform>(); 
        bestDistanceText.text = GameSave.instance.totalBestDistance.ToString("f2");
        Singleton<SDKBinding>.Instance.totalRankInfo(QueryCallback);
    }

    /// <summary>
    /// 开启时被调用
    /// </summary>
    private void OnEnable() {
        // Resetting the start point each time the panel is enabled replays the slide-in on every
        // opening.
        trans.anchoredPosition = new Vector2(-450, -80);
        StartCoroutine(Show());
    }

    /// <summary>
    /// 排行榜查询结果回调
    /// </summary>
    private void QueryCallback(bool isSuccess, string info) {
        if(isSuccess) {
            Debug.Log("查询成功");
            var rdg = RankingDataGrounp.Read(info);

            // 找数据源中自己的位置
            for(int i = 0; i < rdg.content.Length; ++i) {
                // The rank comes from the entry's position in the reply, not from its rank field,
                // so index 0 is rank 1. If no entry matches, currentRank stays -1 and no row is
                // highlighted.
                if(rdg.content[i].dgUdid == Singleton<SDKService>.Instance._dgAccount) {
                    currentRank = i + 1;
                    currentRankText.text = currentRank.ToString();
                    break;
                }
            }

            // 初始化条目
            StartCoroutine(InitRankingItem(rdg));
        } else {
            Debug.Log("查询失败");
            fueryFailedPrompt.SetActive(true);
        }
    }
    
    private System.Collections.IEnumerator Show() {
        // 非2436*1125的限制条件
        float xPos = -88;
        // 2436*1125的限制条件
        if(Screen.width == 2436 && Screen.height == 1125) {
            xPos = 0;
        }
        float f = 0f;
        Vector2 pos = trans.anchoredPosition;
        Vector2 targetPos = new Vector2(xPos, pos.y);
        while(f < 1f) {
            // At speed 3 the slide takes about a third of a second, and the clamp puts the last
            // frame exactly on the target.
            f += Time.deltaTime * 3f;
            f = Mathf.Min(f, 1f);
            trans.anchoredPosition = Vector2.Lerp(pos, targetPos, f);
            yield return null;
        }
    }

    /// <summary>
    /// 初始化排名条目
    /// </summary>
    /// <param name="rdg"></param>
    private System.Collections.IEnumerator InitRankingItem(RankingDataGrounp rdg) {
        for(int i = 0; i < 25 && i < rdg.content.Length; ++i) {
            var item = Instantiate(rankingItemPrefab, rankingItemContainer).GetComponent<RankingListItem>();
            var data = rdg.content[i];
            // The separator is hidden under the last row shown: with 10 entries that is row 10,
            // and with 40 it is row 25.
            bool isShowLine = !(i == 24 || i == rdg.content.Length - 1);
            item.Init((i + 1).ToString(), data.userName, data.userScore.ToString(), currentRank == i + 1, isShowLine);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
