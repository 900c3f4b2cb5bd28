/*
 * Shop entry that sells coins for cash. SetInfo stores a ShopCoinData and fills the title, icon,
 * price text and optional effect. The buy button passes that data to PurchaseUI.CashPurchase with
 * PurchaseCallcak, which adds data.amount to GameSave.coin. SetInfo must run before any click,
 * since both handlers read data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店金币道具
/// </summary>
public class ShopCoinItem : ShopItemBase<ShopCoinData>
{
    #region 字段
    [Header("购买按钮")]
    [SerializeField] private Button buyButton;

    [Header("商品图标和名字")]
    [SerializeField] private Text title;
    [SerializeField] private Image icon;

    [Header("价格文本")]
    [SerializeField] private Text priceText;

    private ShopCoinData data;
    private Vector2 purchasedImageSize = new Vector2(300, 300);
    #endregion

    #region 方法
    // Start is called before the first frame update
    void Start()
    {
        buyButton.onClick.AddListener(BuyButtonOnClick);
    }

    public override void SetInfo(ShopCoinData data)
    {
        this.data = data;

        if (Localization.instance.language == Language.Chinese)
        {
            title.text = data.name;
        }
        else
        {
            title.text = data.englishName;
        }

        icon.sprite = data.sprite;
        // The yen sign goes in front of the price, so 6 shows as "￥6".
        priceText.text = "￥" + data.price.ToString();

        // The effect is parented to this item with its local transform reset; each SetInfo call
        // adds another instance.
        if (data.effect != null)
        {
            var effectTrans = Instantiate(data.effect, transform).transform;
            effectTrans.localPosition = Vector3.zero;
            effectTrans.localRotation = Quaternion.identity;
            effectTrans.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Coin items have no selected state.
    /// </summary>
    public override void SetSelect(bool isSelect)
    {
    }

    protected override void PurchaseCallcak()
    {
        GameSave.instance.coin += data.amount;
    }

    private void BuyButtonOnClick()
    {
        var purchaseUI = UIManager.instance.ShowUI("PurchaseUI").GetComponent<PurchaseUI>();
        purchaseUI.CashPurchase(data.sprite, data.price, purchasedImageSize, PurchaseCallcak);
    }
    #endregion
}
