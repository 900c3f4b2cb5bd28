/*
 * One leaderboard row. Init fills in rank, name and distance and colours the row gold when it is
 * the player's own. It then starts an animation that slides the row's container to the origin
 * while its texts and separator fade in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜项
/// </summary>
public class RankingListItem : MonoBehaviour {
    /// <summary>
    /// 排名
    /// </summary>
    [Header("排名文本")]
    [SerializeField]
    private Text topNumberText;
    
    /// <summary>
    /// 玩家姓名文本
    /// </summary>
    [SerializeField]
    private Text playerNameText;

    /// <summary>
    /// 最佳距离文本
    /// </summary>
    [SerializeField]
    private Text distanceText;

    /// <summary>
    /// 容器
    /// </summary>
    [Header("容器")]
    [SerializeField]
    private RectTransform container;
    
    /// <summary>
    /// 分割线
    /// </summary>
    [Header("分割线")]
    [SerializeField]
    private Image line;
    
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(string topNumber, string playerName, string distance, bool isSelf, bool showLine) {
        line.gameObject.SetActive(showLine);
        topNumberText.text = topNumber;
        playerNameText.text = playerName;
        distanceText.text = distance;
        if(isSelf) {
            // This gold survives the animation because Show reuses the rank text colour for every
            // element.
            Color newC = new Color(1,0.75f,0);
            topNumberText.color = newC;
            playerNameText.color = newC;
            distanceText.color = newC;
            line.color = newC;
        }
        StartCoroutine(Show());
    }

    /// <summary>
    /// 展示动画
    /// </summary>
    private System.Collections.IEnumerator Show() {
        float f = 0f;
        Vector2 pos = container.anchoredPosition;
        // One colour, taken from the rank text, is applied to all three texts and the line, with
        // alpha rising with f. At speed 4 the fade and slide finish in about a quarter of a
        // second.
        Color c = topNumberText.color;
        while(f < 1f) {
            f += Time.deltaTime * 4f;
            if(f > 1f) {
                f = 1f;
            }
            container.anchoredPosition = Vector2.Lerp(pos, Vector2.zero, f);
            c.a = f;
            topNumberText.color = c;
            playerNameText.color = c;
            distanceText.color = c;
            line.color = c;
            yield return null;
        } 
    }
}
