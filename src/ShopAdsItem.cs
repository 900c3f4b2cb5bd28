/*
 * Shop entry for the one-off no-ads purchase. Start picks the purchased or not-purchased look from
 * GameSave.noAds. The buy button opens PurchaseUI as a cash purchase whose callback switches to
 * the purchased look and sets noAds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 特权礼包
/// </summary>
public class ShopAdsItem : MonoBehaviour
{
    #region 字段
    [Header("购买按钮")]
    [SerializeField] private Button buyButton;

    [Header("已购买和未购买")]
    [SerializeField] private GameObject purchased;
    [SerializeField] private GameObject noPurchase;

    [Header("精灵")]
    [SerializeField] private Sprite chineseSprite;
    [SerializeField] private Sprite englishSprite;

    /// <summary>
    /// Cash price passed to CashPurchase; purchasedImageSize is the size handed to PurchaseUI along
    /// with the sprite.
    /// </summary>
    private int price = 12;
    private Vector2 purchasedImageSize = new Vector2(275, 286);

    #endregion

    #region 方法
    // Start is called before the first frame update
    void Start()
    {
        if (GameSave.instance.noAds)
        {
            purchased.SetActive(true);
            noPurchase.SetActive(false);
        }
        else
        {
            purchased.SetActive(false);
            noPurchase.SetActive(true);
        }

        buyButton.onClick.AddListener(BuyButtonOnClick);
    }

    private void PurchaseCallcak()
    {
        purchased.SetActive(true);
        noPurchase.SetActive(false);
        GameSave.instance.noAds = true;
    }

    private void BuyButtonOnClick()
    {
        // A click does nothing once noAds is set; the sprite shown in PurchaseUI follows the
        // current language.
        if (!GameSave.instance.noAds)
        {
            Sprite sprite = Localization.instance.language == Language.Chinese ? chineseSprite : englishSprite;
            var purchaseUI = UIManager.instance.ShowUI("PurchaseUI").GetComponent<PurchaseUI>();
            purchaseUI.CashPurchase(sprite, price, purchasedImageSize, PurchaseCallcak);
        }
    }
    #endregion
}
