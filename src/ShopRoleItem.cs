/*
 * Shop entry for a role that can be bought with coins, previewed, or tried out after a video.
 * SetInfo reads ownership from GameSave and the trial role from ShopUI, chooses among four bottom
 * panels and places the role's model under the preview button. The static currentSelected keeps
 * one role item framed at a time. Selecting an item switches GameManager's role, and also stores
 * GameSave.currentRole when the role is owned or its trial is active.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店人物道具
/// </summary>
public class ShopRoleItem : ShopItemBase<ShopRoleData>
{
    #region 字段
    [Header("预览按钮")]
    [SerializeField] private Button prevButton;

    [Header("人物模型容器和名字")]
    [SerializeField] private Text title;

    [Header("未购买时底部UI")]
    [SerializeField] private GameObject noPurchase;
    [SerializeField] private Text priceText;
    [SerializeField] private Button buyButton;

    [Header("购买后的底部UI")]
    [SerializeField] private GameObject purchased;

    [Header("可试用时的UI")]
    [SerializeField] private GameObject canTryout;
    [SerializeField] private Button tryoutButton;

    [Header("试用中的底部UI")]
    [SerializeField] private GameObject tryouting;

    [Header("外框")]
    [SerializeField] private GameObject frame;

    /// <summary>
    /// Shared by every role item, so selecting one deselects the previous one across the whole
    /// list.
    /// </summary>
    private static ShopRoleItem currentSelected;
    private bool isPurchased;
    private bool isTryouting;

    private Vector2 purchasedImageSize = new Vector2(250, 250);
    private ShopRoleData data;
    #endregion

    #region 方法
    // Start is called before the first frame update
    void Start()
    {
        buyButton.onClick.AddListener(BuyButtonOnClick);
        prevButton.onClick.AddListener(PrevButtonOnClick);
        tryoutButton.onClick.AddListener(TryoutButtonOnClick);
    }

    public override void SetInfo(ShopRoleData data)
    {
        this.data = data;
        isPurchased = GameSave.instance.GetRole(data.name);
        isTryouting = ShopUI.tryoutRole == data;

        if (!isPurchased)
        {
            priceText.text = data.price.ToString();
        }

        // Panels follow the flags. Not bought and not on trial shows noPurchase. The trial role
        // shows canTryout until ShopUI.tryoutRoleObtained is set, then tryouting. purchased shows
        // whenever the save owns the role.
        purchased.SetActive(isPurchased);
        noPurchase.SetActive(!isPurchased && !isTryouting);
        canTryout.SetActive(isTryouting && !ShopUI.tryoutRoleObtained);
        tryouting.SetActive(isTryouting && ShopUI.tryoutRoleObtained);

        if (data.prefab != null)
        {
            var modelTrans = Instantiate(data.prefab, prevButton.transform).transform;
            modelTrans.localPosition = new Vector3(-10, 20, -40);
        }

        if (Localization.instance.language == Language.Chinese)
            title.text = data.name;
        else
            title.text = data.englishName;
    }

    public override void SetSelect(bool isSelect)
    {
        // Deselecting only hides the frame; currentSelected keeps its value until another item
        // replaces it.
        if (!isSelect)
        {
            frame.SetActive(false);
            return;
        }

        // Selecting the current item again returns early, so the role and save are not rewritten.
        if (currentSelected == this)
            return;

        if (currentSelected != null)
            currentSelected.SetSelect(false);

        currentSelected = this;
        frame.SetActive(true);

        // && binds tighter than ||, so this reads isPurchased || (isTryouting &&
        // tryoutRoleObtained): a role that is only being previewed changes the model but not the
        // saved current role.
        if (isPurchased || isTryouting && ShopUI.tryoutRoleObtained)
        {
            GameSave.instance.currentRole = data.name;
        }

        if (data.name != GameManager.instance.roleItem.name)
        {
            GameManager.instance.SetRole(data.name);
        }
    }

    protected override void PurchaseCallcak()
    {
        isPurchased = true;
        purchased.SetActive(true);
        noPurchase.SetActive(false);
        GameSave.instance.SetRole(data.name, true);
        GameSave.instance.currentRole = data.name;
        if (data.name != GameManager.instance.roleItem.name)
        {
            GameManager.instance.SetRole(data.name);
        }
    }

    /// <summary>
    /// 预览
    /// </summary>
    private void PrevButtonOnClick()
    {
        SetSelect(true);
    }

    private void BuyButtonOnClick()
    {
        if (!isPurchased)
        {
            var purchaseUI = UIManager.instance.ShowUI("PurchaseUI").GetComponent<PurchaseUI>();
            purchaseUI.CoinPurchase(data.sprite, data.price, purchasedImageSize, PurchaseCallcak);
        }
    }

    //广告给这个奖励
    private void TryoutButtonOnClick()
    {
        // With noAds the trial starts without a video; otherwise it waits for PlayVideo's
        // callback, and if no video is available the click does nothing.
        if (GameSave.instance.noAds)
        {
            Tryout();
        }
        else if (Singleton<SDKBinding>.Instance.VideoIsAvaliable())
        {
            Singleton<SDKBinding>.Instance.PlayVideo(VideoCallBack);
        }
    }

    /// <summary>
    /// Only a successful video starts the trial; a failed one leaves the panels unchanged.
    /// </summary>
    private void VideoCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
            Tryout();
        }
        else
        {
        }
    }

    /// <summary>
    /// Sets currentRole directly as well, because SetSelect returns early when this item is already
    /// selected and would then skip its own write.
    /// </summary>
    private void Tryout()
    {
        isTryouting = true;
        SetSelect(true);
        canTryout.SetActive(false);
        tryouting.SetActive(true);
        ShopUI.tryoutRoleObtained = true;
        GameSave.instance.currentRole = data.name;
    }

    #endregion
}
