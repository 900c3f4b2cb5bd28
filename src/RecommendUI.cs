using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 推荐UI
/// </summary>
public class RecommendUI : UIBase {
    /// <summary>
    /// 推荐道具1
    /// </summary>
    [SerializeField]
    private RecommendItem recommendItem1;
    
    /// <summary>
    /// 推荐道具2
    /// </summary>
    [SerializeField]
    private RecommendItem recommendItem2;

    /// <summary>
    /// 充值按钮
    /// </summary>
    [SerializeField]
    private Button rechargeButton;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    [SerializeField]
    private Button closeButton;

    /// <summary>
    /// 开始函数
    /// </summary>
    private void Start() {
        // 绑定事件
        closeButton.onClick.AddListener(CloseButtonOnClick);
        rechargeButton.onClick.AddListener(RechargeButtonOnClick);
    }

    /// <summary>
    /// 当关闭按钮点击时，回调该函数
    /// </summary>
    private void CloseButtonOnClick() {
        UIManager.instance.CloseUI();
    }

    /// <summary>
    /// 当充值按钮点击时，回调该函数
    /// </summary>
    private void RechargeButtonOnClick() {
        ShopUI.ShowPage(3);
    }
}
