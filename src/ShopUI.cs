/*
 * Runs the shop screen. Awake builds every item list from the configs, shows the coin and diamond
 * balances, and wires the tab toggles, buttons and GameSave change events. It also moves the
 * camera to the shop view. Start feeds the screen x of a world point into two materials as
 * _MaskRange; OnDestroy resets that value and unhooks the events. The static tryout role and rope
 * are drawn once at random among unowned items and read by the item components. ShowPage opens the
 * shop on a given tab. The background button reapplies the saved role and rope, moves the camera
 * back and returns to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : UIBase
{
    [Header("背景的按钮")]
    [SerializeField]
    Button backgroundButton;

    [Header("配置文件")]
    [SerializeField]
    ShopRoleConfig shopRoleConfig;
    [SerializeField]
    ShopRopeConfig shopRopeConfig;
    [SerializeField]
    ShopCoinConfig shopCoinConfig;
    [SerializeField]
    ShopDiamondConfig shopDiamondConfig;
    [SerializeField]
    ShopCoinConfig shopPackageConfig;

    [Header("侧栏开关")]
    [SerializeField]
    Toggle roleAndRopeToggle;
    [SerializeField]
    Toggle coinToggle;
    [SerializeField]
    Toggle diamondToggle;
    [SerializeField]
    Toggle packageToggle;

    [Header("商品界面父物体")]
    [SerializeField]
    GameObject roleAndRopePage;
    [SerializeField]
    GameObject coinPage;
    [SerializeField]
    GameObject diamondPage;
    [SerializeField]
    GameObject packagePage;

    [Header("金币钻石文本")]
    [SerializeField]
    Text coinText;
    [SerializeField]
    Text diamondText;

    [Header("商品列表父物体")]
    [SerializeField]
    RectTransform roleItemContainer;
    [SerializeField]
    RectTransform ropeItemContainer;
    [SerializeField]
    RectTransform coinItemContainer;
    [SerializeField]
    RectTransform diamondItemContainer;
    [SerializeField]
    RectTransform packageItemContainer;

    [Header("商品预制体")]
    [SerializeField]
    GameObject shopRoleItem;
    [SerializeField]
    GameObject shopRopeItem;
    [SerializeField]
    GameObject shopCoinItem;
    [SerializeField]
    GameObject shopDiamondItem;
    [SerializeField]
    GameObject shopPackageItem;

    [Header("玩家名")]
    [SerializeField]
    InputField playerNameInput;
    [SerializeField]
    Button randomNameButton;

    [Header("最左边的点")]
    [SerializeField]
    Transform leftmostPoint;
    [SerializeField]
    Material uiSpriteMaterial;
    [SerializeField]
    Material maskSpriteMaterial;

    [Header("恢复购买按钮")]
    [SerializeField]
    Button restoreButton;

    /// <summary>
    /// Static, so a tryout pick and its obtained flag last across shop openings for the whole
    /// session. The obtained flags are set when the tryout is granted.
    /// </summary>
    public static ShopRoleData tryoutRole;
    public static ShopRopeData tryoutRope;
    public static bool tryoutRoleObtained;
    public static bool tryoutRopeObtained;

    /// <summary>
    /// Labels of unselected tabs are drawn at 0.65 alpha; the selected tab is fully opaque.
    /// </summary>
    static Color toggleSceletedColor = new Color(1, 1, 1, 1);
    static Color toggleUnsceletedColor = new Color(1, 1, 1, 0.65f);
    private void Awake()
    {
        #region 隐藏金币
        // Only the toggle object is hidden; its listener is still added below, and ShowPage(2) can
        // still switch it on.
        coinToggle.gameObject.SetActive(false);
        #endregion


        // Items are created before the listeners are wired. Selecting the saved role and rope
        // during creation already previews them on GameManager.
        CreateShopItem();

        coinText.text = GameSave.instance.coin.ToString();
        diamondText.text = GameSave.instance.diamond.ToString();

        backgroundButton.onClick.AddListener(BackgroundButtonOnClick);
        // Paired with CameraToShopPos(false) when the shop is left through the background button.
        GameManager.instance.cameraControl.CameraToShopPos(true);

        roleAndRopeToggle.onValueChanged.AddListener(OnRoleAndRopeToggleChange);
        coinToggle.onValueChanged.AddListener(OnCoinToggleChange);
        diamondToggle.onValueChanged.AddListener(OnDiamondToggleChange);
        packageToggle.onValueChanged.AddListener(OnPackageToggleChange);

        playerNameInput.onEndEdit.AddListener(OnPlayerNameInputEndEdit);
        randomNameButton.onClick.AddListener(RandomNameButtonOnClick);

        restoreButton.onClick.AddListener(RestoreButtonOnClick);

        // Removed again in OnDestroy so GameSave does not call into a destroyed shop.
        GameSave.instance.onCoinChanged += CoinListener;
        GameSave.instance.onDiamondChanged += DiamondListener;

        // Only an exact 2436x1125 screen moves the coin panel to (0, 145); any other size keeps
        // its layout.
        if (Screen.width == 2436 && Screen.height == 1125)
        {
            coinText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 145);
        }
    }
    private void Start()
    {
        playerNameInput.text = GameSave.instance.playerName;

        // Screen x of leftmostPoint becomes _MaskRange on both materials. The same Material
        // objects are set back to 0 in OnDestroy.
        float distance = UIManager.instance.WorldToScrenePoint(leftmostPoint.position).x;
        uiSpriteMaterial.SetFloat("_MaskRange", distance);
        maskSpriteMaterial.SetFloat("_MaskRange", distance);
    }
    private void OnDestroy()
    {
        uiSpriteMaterial.SetFloat("_MaskRange", 0);
        maskSpriteMaterial.SetFloat("_MaskRange", 0);

        GameSave.instance.onCoinChanged -= CoinListener;
        GameSave.instance.onDiamondChanged -= DiamondListener;
    }

    /// <summary>
    /// Each change starts its own animation from whatever number the text currently shows.
    /// </summary>
    void CoinListener(int number)
    {
        StartCoroutine(CoinAddCorou(number));
    }

    /// <summary>
    /// f grows by 2.5 per second, so the count reaches the target in about 0.4 s. For example,
    /// going from 100 to 200 at f = 0.1 shows 110. CeilToInt rounds up each frame, and Lerp clamps
    /// f at 1, so value lands exactly on number and the loop ends. The text must hold a plain
    /// integer for int.Parse to succeed.
    /// </summary>
    IEnumerator CoinAddCorou(int number)
    {
        int curCoin = int.Parse(coinText.text);
        float value = curCoin;
        float f = 0;
        while (value != number)
        {
            f += Time.deltaTime * 2.5f;
            value = Mathf.CeilToInt(Mathf.Lerp(curCoin, number, f));
            coinText.text = value.ToString();
            yield return null;
        }
    }
    /// <summary>
    /// Diamonds update at once, without the counting animation used for coins.
    /// </summary>
    void DiamondListener(int number)
    {
        diamondText.text = number.ToString();
    }

    void CreateShopItem()
    {
        // A tryout role is drawn only while none is set, so a pick stays fixed once made.
        if (tryoutRole == null)
        {
            // Only roles the save does not own are candidates.
            List<ShopRoleData> list = new List<ShopRoleData>(shopRoleConfig.data.Count);
            foreach (var role in shopRoleConfig)
            {
                if (!GameSave.instance.GetRole(role.name))
                {
                    list.Add(role);
                }
            }
            // The int overload excludes the max, so the index falls in 0..Count. Hitting Count
            // means no tryout this time. For example, 3 candidates give a 1 in 4 chance of none.
            // With no candidates the index is 0, which equals Count, so nothing is picked.
            int index = UnityEngine.Random.Range(0, list.Count+1);
            if (index != list.Count)
            {
                tryoutRole = list[index];
            }
        }
        foreach (var role in shopRoleConfig)
        {
            ShopRoleItem roleItem = Instantiate(shopRoleItem, roleItemContainer).GetComponent<ShopRoleItem>();
            roleItem.SetInfo(role);
            // Selecting the saved role lights its frame and previews it on GameManager.
            if (GameSave.instance.currentRole == role.name)
            {
                roleItem.SetSelect(true);
            }
        }


        // Same draw as for roles: one unowned rope, or none with a 1 in (Count + 1) chance.
        if (tryoutRope == null)
        {
            List<ShopRopeData> list = new List<ShopRopeData>(shopRopeConfig.data.Count);
            foreach (var rope in shopRopeConfig)
            {
                if (!GameSave.instance.GetRope(rope.name))
                {
                    list.Add(rope);
                }
            }
            int index = UnityEngine.Random.Range(0, list.Count + 1);
            if (index != list.Count)
            {
                tryoutRope = list[index];
            }
        }
        foreach (var rope in shopRopeConfig)
        {
            ShopRopeItem ropeItem = Instantiate(shopRopeItem, ropeItemContainer).GetComponent<ShopRopeItem>();
            ropeItem.SetInfo(rope);
            // Selecting the saved rope lights its frame; SetSelect skips SetRope when GameManager
            // already holds it.
            if (GameSave.instance.currentRope == rope.name)
            {
                ropeItem.SetSelect(true);
            }
        }


        foreach (var coin in shopCoinConfig)
        {
            ShopCoinItem coinItem = Instantiate(shopCoinItem, coinItemContainer).GetComponent<ShopCoinItem>();
            coinItem.SetInfo(coin);
        }
        // An ads entry loaded from Resources is appended after the coin items.
        GameObject adsPrefab = Resources.Load<GameObject>("UI/Prefabs/ShopAdsItem");
        Instantiate(adsPrefab, coinItemContainer);


        foreach (var diamond in shopDiamondConfig)
        {
            ShopDiamondItem diamondItem = Instantiate(shopDiamondItem, diamondItemContainer).GetComponent<ShopDiamondItem>();
            diamondItem.SetInfo(diamond);
        }
    }

    /// <summary>
    /// Indices 1 to 4 map to the role/rope, coin, diamond and package tabs. Any other value leaves
    /// the tabs as they are. Setting isOn fires the toggle handler, which shows the page.
    /// </summary>
    public static void ShowPage(int index)
    {
        GameObject shopUI = UIManager.instance.CloseAllAndShow("ShopUI");
        ShopUI ui = shopUI.GetComponent<ShopUI>();
        switch (index)
        {
            case 1:
                ui.roleAndRopeToggle.isOn = true;
                break;
            case 2:
                ui.coinToggle.isOn = true;
                break;
            case 3:
                ui.diamondToggle.isOn = true;
                break;
            case 4:
                ui.packageToggle.isOn = true;
                break;
        }
    }

    /// <summary>
    /// Reapplying the saved role and rope undoes any preview of an unowned item made by selecting
    /// it.
    /// </summary>
    void BackgroundButtonOnClick()
    {
        GameManager.instance.SetRole(GameSave.instance.currentRole);
        GameManager.instance.SetRope(GameSave.instance.currentRope);
        GameManager.instance.cameraControl.CameraToShopPos(false);
        UIManager.instance.CloseAndShow("MainMenuUI");
    }

    /// <summary>
    /// The tab handlers show their page and recolor the toggle's child "Label", which must carry
    /// both a Text and an Outline.
    /// </summary>
    void OnRoleAndRopeToggleChange(bool isOn)
    {
        roleAndRopePage.SetActive(isOn);

        Transform texttf = roleAndRopeToggle.transform.Find("Label");
        texttf.GetComponent<Text>().color = isOn ? toggleSceletedColor : toggleUnsceletedColor;
        texttf.GetComponent<Outline>().effectColor = isOn ? toggleSceletedColor : toggleUnsceletedColor;
    }
    void OnCoinToggleChange(bool isOn)
    {
        coinPage.SetActive(isOn);

        Transform texttf = coinToggle.transform.Find("Label");
        texttf.GetComponent<Text>().color = isOn ? toggleSceletedColor : toggleUnsceletedColor;
        texttf.GetComponent<Outline>().effectColor = isOn ? toggleSceletedColor : toggleUnsceletedColor;
    }
    void OnDiamondToggleChange(bool isOn)
    {
        diamondPage.SetActive(isOn);

        Transform texttf = diamondToggle.transform.Find("Label");
        texttf.GetComponent<Text>().color = isOn ? toggleSceletedColor : toggleUnsceletedColor;
        texttf.GetComponent<Outline>().effectColor = isOn ? toggleSceletedColor : toggleUnsceletedColor;
    }
    void OnPackageToggleChange(bool isOn)
    {
        packagePage.SetActive(isOn);

        Transform texttf = packageToggle.transform.Find("Label");
        texttf.GetComponent<Text>().color = isOn ? toggleSceletedColor : toggleUnsceletedColor;
        texttf.GetComponent<Outline>().effectColor = isOn ? toggleSceletedColor : toggleUnsceletedColor;
    }

    /// <summary>
    /// The name is saved when editing ends, not on each keystroke.
    /// </summary>
    void OnPlayerNameInputEndEdit(string text)
    {
        GameSave.instance.playerName = text;
    }

    /// <summary>
    /// The name arrays must be non-empty, since Random.Range(0, 0) returns 0.
    /// </summary>
    void RandomNameButtonOnClick()
    {
        string playerName = null;
        if (Localization.instance.language == Language.Chinese)
        {
            playerName = Username.chineseName[Random.Range(0, Username.chineseName.Length)];
        }
        else
        {
            playerName = Username.englishName[Random.Range(0, Username.englishName.Length)];
        }
        playerNameInput.text = playerName;
        GameSave.instance.playerName = playerName;
    }

    void RestoreButtonOnClick()
    {
        Singleton<SDKBinding>.Instance.RestorePurchase(IAPSDKType.DGIAP, RestorePurchaseCallback);
    }
    /// <summary>
    /// The match is case-sensitive: only "ads" or "ADS" in the info turns ads off. Failures, empty
    /// info and any other restored items are ignored here.
    /// </summary>
    void RestorePurchaseCallback(bool isSuccess, string info)
    {
        if (!isSuccess || string.IsNullOrEmpty(info))
        {
            return;
        }
        if(info.Contains("ads")||info.Contains("ADS"))
        {
            GameSave.instance.noAds = true;
        }
    }
}
