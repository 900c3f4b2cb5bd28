/*
 * Confirmation dialog for buying one item with coins, diamonds or real money. A caller opens it
 * through one of the three Purchase methods. Each records the payment type, price and success
 * callback, and sets the picture, title and button to match. The confirm button then either
 * deducts coins locally or hands the purchase to the SDK, and on success runs the callback and
 * turns itself into a close button. These fields are shared between the setup call and the later
 * click, so a setup method must run before the button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PurchaseUI : UIBase {
    [Header("标题")]
    [SerializeField]
    private Text title;

    [Header("展示图片")]
    [SerializeField]
    private Image displayImage;
    
    [Header("确定按钮")]
    [SerializeField]
    private Button okButton;
    [SerializeField]
    private Text buttonText;

    [Header("关闭按钮")]
    [SerializeField]
    private Button closeButton;

    /// <summary>
    /// The order is insufficient funds, purchased, then not yet purchased; the confirm button swaps
    /// among them to show its state.
    /// </summary>
    [Header("按钮精灵(金币不足、支付后、支付前)")]
    [SerializeField]
    private Sprite invalid, purchased, unpurchased;

    /// <summary>
    /// 购买价格
    /// </summary>
    private int price;

    /// <summary>
    /// 是否购买过了
    /// </summary>
    private bool isPurchased;

    /// <summary>
    /// 支付成功后的回调
    /// </summary>
    private Action callback;
    
    /// <summary>
    /// 购买的数量类型
    /// </summary>
    private int purchaseType = -1;


    /// <summary>
    /// 开始函数
    /// </summary>
    private void Start() {
        // 绑定事件
        okButton.onClick.AddListener(OkButtonOnClick);
        closeButton.onClick.AddListener(CloseButtonOnClick);
    }

    /// <summary>
    /// 以金币购买
    /// </summary>
    /// <param name="sprite">购买的物品</param>
    /// <param name="price">所需价格</param>
    /// <param name="imageSize">展示图片大小</param>
    /// <param name="callback">支付完成后的回调</param>
    public void CoinPurchase(Sprite sprite, int price, Vector2 imageSize, Action callback) {
        // Type 0 marks a coin purchase, which OkButtonOnClick settles locally; types 1 and 2 are
        // sent to the SDK.
        purchaseType = 0;
        this.price = price;
        this.callback = callback;
        this.displayImage.sprite = sprite;
        this.displayImage.rectTransform.sizeDelta = imageSize;

        // With coin 80 and price 100 the button is disabled and shows the invalid sprite, so
        // OkButtonOnClick cannot run for an unaffordable coin item.
        if(GameSave.instance.coin < price) {
            this.title.text = "无法购买";
            this.buttonText.text = "金币不足";
            this.okButton.interactable = false;
            this.okButton.image.sprite = this.invalid;
        } else {
            this.title.text = "是否购买？";
            this.buttonText.text = "购买";
            this.okButton.interactable = true;
            this.okButton.image.sprite = this.unpurchased;
        }
    }

    /// <summary>
    /// 以钻石购买
    /// </summary>
    /// <param name="sprite">购买的物品</param>
    /// <param name="price">所需价格</param>
    /// <param name="imageSize">展示图片大小</param>
    /// <param name="callback">支付完成后的回调</param>
    public void DiamondPurchase(Sprite sprite, int price, Vector2 imageSize, Action callback) {
        purchaseType = 1;
        this.price = price;
        this.callback = callback;
        this.displayImage.sprite = sprite;
        this.displayImage.rectTransform.sizeDelta = imageSize;

        if(GameSave.instance.diamond < price) {
            this.title.text = "无法购买";
            this.buttonText.text = "钻石不足";
            this.okButton.interactable = false;
            this.okButton.image.sprite = this.invalid;
        } else {
            this.title.text = "是否购买？";
            this.buttonText.text = "购买";
            this.okButton.interactable = true;
            this.okButton.image.sprite = this.unpurchased;
        }
    }

    /// <summary>
    /// 以现金购买
    /// </summary>
    /// <param name="sprite">购买的物品</param>
    /// <param name="price">所需价格</param>
    /// <param name="imageSize">展示图片大小</param>
    /// <param name="callback">支付完成后的回调</param>
    public void CashPurchase(Sprite sprite, int price, Vector2 imageSize, Action callback) {
        // There is no balance check for real-money payment, so the button is always enabled here.
        purchaseType = 2;
        this.price = price;
        this.callback = callback;
        this.displayImage.sprite = sprite;
        this.displayImage.rectTransform.sizeDelta = imageSize;
        
        this.title.text = "是否购买？";
        this.buttonText.text = "购买";
        this.okButton.interactable = true;
        this.okButton.image.sprite = this.unpurchased;
    }
    
    /// <summary>
    /// 当确定按钮点击时，回调该函数
    /// </summary>
    private void OkButtonOnClick() {
        // Once a purchase has succeeded, the same button only closes the dialog.
        if(isPurchased) {
            CloseButtonOnClick();
        } else {
            if(purchaseType == 0) {
                GameSave.instance.coin -= price;
                // The callback is invoked without a null check, so every setup call must pass one.
                callback();
                isPurchased = true;
                title.text = "购买成功！";
                buttonText.text = "确定";
                okButton.image.sprite = purchased;
                SoundManager.instance.PlayButtonSound();
            } else {
                // Every type other than 0 goes through the SDK. The result arrives later in
                // PurchaseCallback, and the dialog stays as it is until then.
                Singleton<SDKBinding>.Instance.PurchaseItem(
                    IAPSDKType.DGIAP,
                    ItemName.Item1,
                    PurchaseCallback
                );
                Debug.Log("现金支付 ：" + price);
            }
        }
    }

    /// <summary>
    /// 当关闭按钮点击时，回调该函数
    /// </summary>
    private void CloseButtonOnClick() {
        UIManager.instance.CloseUI();
    }
    
    /// <summary>
    /// 当支付回调时，回调该函数
    /// </summary>
    private void PurchaseCallback(bool isSuccess, string itemName) {
        // A failed payment leaves isPurchased false and the button unchanged, so the player can
        // press it again to retry.
        if(isSuccess) {
            callback();
            isPurchased = true;
            title.text = "购买成功！";
            buttonText.text = "确定";
            okButton.image.sprite = purchased;
            SoundManager.instance.PlayButtonSound();
        }
    }
}
