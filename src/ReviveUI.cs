/*
 * Revive offer with a countdown bar and three choices: watch a video, pay coins, or decline. The
 * coin price grows with GameManager.reviveTime, and the coin button is disabled when the player
 * cannot afford it. When the bar fills, the offer closes as if declined. The paying paths call
 * GameManager.Revive and then close through UIManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 复活界面
/// </summary>
public class ReviveUI : UIBase {
    /// <summary>
    /// 计时条
    /// </summary>
    [Header("计时条")]
    [SerializeField]
    private RectTransform bar;
    
    /// <summary>
    /// 计时条总时间
    /// </summary>
    [Header("计时条时长")]
    [SerializeField]
    private float barTime;

    /// <summary>
    /// 看广告复活按钮
    /// </summary>
    [Header("按钮")]
    [SerializeField]
    private Button videoReviveButton;
    
    /// <summary>
    /// 金币复活按钮
    /// </summary>
    [SerializeField]
    private Button coinReviveButton;

    /// <summary>
    /// 取消复活按钮
    /// </summary>
    [SerializeField]
    private Button cancelReviveButton;

    /// <summary>
    /// 金币足够的图片
    /// </summary>
    [Header("金币复活按钮相关")]
    [SerializeField]
    private GameObject coinEnough;

    /// <summary>
    /// 金币不足的图片
    /// </summary>
    [SerializeField]
    private GameObject coinNotEnough;

    /// <summary>
    /// 复活花费文本
    /// </summary>
    [SerializeField]
    private Text coinReviveText;

    /// <summary>
    /// 按钮禁用精灵
    /// </summary>
    [SerializeField]
    private Sprite buttonProhibit;

    /// <summary>
    /// 复活花费
    /// </summary>
    private int price;

    private void Start() {
        // 计算复活花费
        price = (GameManager.instance.reviveTime + 1) * 100;
        // The price is (reviveTime + 1) * 100, so a reviveTime of 0 costs 100G and 2 costs 300G.
        coinReviveText.text = price + "G";

        // 如果金币不足
        if(GameSave.instance.coin < price) {
            // Disabling the button keeps CoinReviveButtonOnClick from running, because that
            // handler deducts coin without checking the balance again.
            coinReviveButton.interactable = false;
            coinReviveButton.image.sprite = buttonProhibit;
            coinEnough.SetActive(false);
            coinNotEnough.SetActive(true);
        }
        
        // 计时条
        StartCoroutine(BarCorou());
        
        // 添加按钮响应事件
        videoReviveButton.onClick.AddListener(VideoReviveButtonOnClick);
        coinReviveButton.onClick.AddListener(CoinReviveButtonOnClick);
        cancelReviveButton.onClick.AddListener(CancelReviveButtonOnClick);
    }

    /// <summary>
    /// 计时条协程
    /// </summary>
    /// <returns></returns>
    private IEnumerator BarCorou() {
        var size = bar.sizeDelta;
        var width = bar.parent.GetComponent<RectTransform>().sizeDelta.x;
        float value = 0f;
        while (value < 1f) {
            // value reaches 1 after barTime seconds, so with barTime 5 the bar grows by a fifth of
            // the parent width each second. Mathf.Lerp clamps, so the last frame matches the
            // parent width exactly.
            value += Time.deltaTime / barTime;
            size.x = Mathf.Lerp(0, width, value);
            bar.sizeDelta = size;
            yield return null;
        }

        // 计时完成，复活时间到
        CancelReviveButtonOnClick();
    }

    /// <summary>
    /// 当看广告消耗界面按钮被点击时，回调该函数
    /// </summary>
    private void VideoReviveButtonOnClick() {
        // With noAds set, the player revives without a video. Otherwise a video must be available,
        // and if none is, the click does nothing.
        if(GameSave.instance.noAds) { // 检查有无广告权限
            Revive();
        } else if(Singleton<SDKBinding>.Instance.VideoIsAvaliable()) { // SDK是否能播放广告
            Singleton<SDKBinding>.Instance.PlayVideo((isSuccess) => {
                // Revive runs only when the SDK reports that the video played successfully.
                if(isSuccess) { // 播放成功
                    Revive();
                }
            });
        }
    }

    /// <summary>
    /// 当金币消耗界面按钮被点击时，回调该函数
    /// </summary>
    private void CoinReviveButtonOnClick() {
        SoundManager.instance.PlayButtonSound();
        GameSave.instance.coin -= price;
        Revive();
    }

    /// <summary>
    /// 当取消复活按钮点击时，回调该函数
    /// </summary>
    private void CancelReviveButtonOnClick() {
        UIManager.instance.CloseUI();
    }

    private void Revive() {
        GameManager.instance.Revive();
        UIManager.instance.CloseUI();
        // CloseUI is called a second time after the first; which screens each call closes is
        // decided by UIManager.
        UIManager.instance.CloseUI();
    }
}
