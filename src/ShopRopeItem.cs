/*
 * Drives one rope entry in the shop. SetInfo fills the icon, the localized title and the price,
 * and picks which bottom panel shows from the saved ownership and the shop's shared tryout rope. A
 * static currentSelected keeps only one item's frame lit at a time. Selecting an item previews the
 * rope on GameManager, and saves it as the current rope only if it is owned or is an obtained
 * tryout. Buying goes through PurchaseUI with PurchaseCallcak as the completion callback. Trying
 * out plays a video unless ads are disabled, and Tryout runs only on success.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopRopeItem : ShopItemBase<ShopRopeData>
{
    [Header("预览按钮")]
    [SerializeField]
    Button prevButton;

    [Header("商品图标和名字")]
    [SerializeField]
    Text title;
    [SerializeField]
    Image icon;

    [Header("未购买时底部UI")]
    [SerializeField]
    GameObject noPurchase;
    [SerializeField]
    Text priceText;
    [SerializeField]
    Button buyButton;

    [Header("购买后的底部UI")]
    [SerializeField]
    GameObject purchased;

    [Header("可试用时的底部UI")]
    [SerializeField]
    GameObject canTryout;
    [SerializeField]
    Button tryoutButton;

    [Header("试用中的底部UI")]
    [SerializeField]
    GameObject tryouting;

    [Header("外框")]
    [SerializeField]
    GameObject frame;

    
    /// <summary>
    /// Shared by every rope item; SetSelect uses it to switch off the previous item's frame before
    /// lighting this one.
    /// </summary>
    static ShopRopeItem currentSelected;
    bool isPurchased;
    bool isTryouting;
    ShopItemData data;
    /// <summary>
    /// Size handed to PurchaseUI for the rope image shown in the purchase dialog.
    /// </summary>
    Vector2 purchasedImageSize = new Vector2(120, 350);

    private void Start()
    {
        buyButton.onClick.AddListener(BuyButtonOnClick);
        prevButton.onClick.AddListener(PrevButtonOnClick);
        tryoutButton.onClick.AddListener(TryoutButtonOnClick);
    }

    public override void SetInfo(ShopRopeData data)
    {
        this.data = data;
        isPurchased = GameSave.instance.GetRope(data.name);
        // Reference comparison with the shop's static tryout pick, so only that one config entry
        // counts as the tryout rope.
        isTryouting = ShopUI.tryoutRope == data;
        if (!isPurchased)
        {
            priceText.text = data.price.ToString();
        }

        // Panels follow from the two flags. For example, an unowned tryout rope that is not yet
        // obtained shows only canTryout. Once it is obtained, it shows only tryouting. An unowned
        // non-tryout rope shows only noPurchase.
        purchased.SetActive(isPurchased);
        noPurchase.SetActive(!isPurchased && !isTryouting);
        canTryout.SetActive(isTryouting && !ShopUI.tryoutRopeObtained);
        tryouting.SetActive(isTryouting && ShopUI.tryoutRopeObtained);

        icon.sprite = data.sprite;

        if (Localization.instance.language == Language.Chinese)
        {
            title.text = data.name;
        }
        else
        {
            title.text = data.englishName;
        }
    }

    public override void SetSelect(bool isSelect)
    {
        // Deselecting only hides the frame; currentSelected is reassigned by whichever item is
        // selected next.
        if (isSelect == false)
        {
            frame.SetActive(false);
            return;
        }

        // Re-selecting the already selected item returns early, so it neither re-saves nor
        // re-applies the rope.
        if (currentSelected == this)
        {
            return;
        }

        if (currentSelected != null)
        {
            currentSelected.SetSelect(false);
        }

        currentSelected = this;
        frame.SetActive(true);

        // && binds tighter than ||: the rope is saved when it is purchased, or when it is the
        // tryout rope and the tryout was obtained. Unowned ropes are still previewed below but not
        // saved.
        if (isPurchased || isTryouting && ShopUI.tryoutRopeObtained)
        {
            GameSave.instance.currentRope = data.name;
        }

        // SetRope is called only when the rope differs from the one GameManager currently holds.
        if (data.name != GameManager.instance.ropeItem.name)
        {
            GameManager.instance.SetRope(data.name);
        }
    }

    /// <summary>
    /// Called by PurchaseUI after the coin purchase; it records ownership in GameSave and makes
    /// this rope current.
    /// </summary>
    protected override void PurchaseCallcak()
    {
        isPurchased = true;
        purchased.SetActive(true);
        noPurchase.SetActive(false);
        GameSave.instance.SetRope(data.name, true);
        GameSave.instance.currentRope = data.name;
    }

    void PrevButtonOnClick()
    {
        SetSelect(true);
    }

    void BuyButtonOnClick()
    {
        // Guards against opening the purchase dialog for a rope already owned.
        if (!isPurchased)
        {
            PurchaseUI purchaseUI = UIManager.instance.ShowUI("PurchaseUI").GetComponent<PurchaseUI>();
            purchaseUI.CoinPurchase(data.sprite, data.price, purchasedImageSize, PurchaseCallcak);
        }
    }

    void TryoutButtonOnClick()
    {
        // With noAds set, the tryout is granted directly without a video.
        if (GameSave.instance.noAds)
        {
            Tryout();
        }
        else
        {
            // If no video is available, the click does nothing.
            if (Singleton<SDKBinding>.Instance.VideoIsAvaliable())
            {
                Singleton<SDKBinding>.Instance.PlayVideo(VideoCallBack);
            }
        }
    }
    void VideoCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
            Tryout();
        }
    }
    /// <summary>
    /// isTryouting is set before SetSelect, but tryoutRopeObtained is set after it. As a result
    /// SetSelect does not save the rope here, and the explicit currentRope assignment at the end
    /// does that instead. The shared flag makes later SetInfo calls show the tryouting panel.
    /// </summary>
    void Tryout()
    {
        isTryouting = true;
        SetSelect(true);
        canTryout.SetActive(false);
        tryouting.SetActive(true);
        ShopUI.tryoutRopeObtained = true;
        GameSave.instance.currentRope = data.name;
    }
}
