using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 推荐物品
/// </summary>
public class RecommendItem : MonoBehaviour {
    /// <summary>
    /// 购买按钮
    /// </summary>
    [SerializeField]
    private Button buyButton;

    /// <summary>
    /// 信息文本
    /// </summary>
    [SerializeField]
    private Text infoText;

    /// <summary>
    /// 开始函数
    /// </summary>
    private void Start() {
        // 绑定按钮事件
        buyButton.onClick.AddListener(BuyButtonOnClick);
    }
    
    /// <summary>
    /// 设置内容
    /// </summary>
    public void SetItem() {
    }
    
    /// <summary>
    /// 当购买按钮点击时，回调该函数
    /// </summary>
    private void BuyButtonOnClick() {
    }
}
