/*
 * Holds the in-game HUD and registers itself as GameManager.instance.gameUI, which is how
 * GameOverUI and RoleInfo reach it. It passes distance, special items, combo, warnings, role
 * labels and distance bar updates to child components. It also runs the start countdown and the
 * sliding coin badge as coroutines. The coin text follows GameSave through onCoinChanged,
 * subscribed in Start and removed in OnDestroy. Button handlers check GameManager state before
 * pausing, sprinting or restarting.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameUI : UIBase
{
    [Header("顶部信息栏"), SerializeField]
    private Text distacneText;
    [SerializeField]
    private SpecialThingController thingController;
    [Header("金币"), SerializeField]
    private Text coinText;
    [SerializeField]
    private RectTransform coinTrans;

    [Header("菜单按钮"), SerializeField]
    private Button pauseButton;
    [SerializeField]
    private Button restartButton;

    [Header("距离条"), SerializeField]
    private DistanceBar distanceBar;

    [Header("冲刺按钮"), SerializeField]
    private Button sprintButton;
    [Header("Combo"), SerializeField]
    private Combo combo;

    [Header("警告相关"), SerializeField]
    private GameObject arrowPrefab;
    [SerializeField]
    private RectTransform arrowContainer;

    [Header("人物信息"), SerializeField]
    private GameObject roleInfoPrefab;
    [SerializeField]
    private RectTransform roleInfoContainer;

    [Header("匹配提示"), SerializeField]
    private GameObject finding;

    [Header("倒计时"), SerializeField]
    private GameObject countdown;
    [SerializeField]
    private Text countdownText;

    [Header("测试冲刺按钮"), SerializeField]
    private Button testSprintButton;
    [Header("测试镜头切换按键"), SerializeField]
    private Button switchCameraButton;

    //获取宽高
    public float width { get; private set; }
    public float height { get; private set; }

    //金币动画
    private bool isShow;
    private Coroutine coinCorou;

    //初始化
    protected void Awake()
    {
        coinText.text = GameSave.instance.coin.ToString();

        // Set in Awake so it is available to other components' Start calls.
        GameManager.instance.gameUI = this;

        RectTransform trans = GetComponent<RectTransform>();

        width = trans.sizeDelta.x;
        height = trans.sizeDelta.y;

        // AI mode removes the in-game restart option.
        if (GameManager.instance.isAIMode)
        {
            restartButton.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        SetDistance(0);
        SetSpecialThing(0);

        //按钮监听
        pauseButton.onClick.AddListener(PauseButtonOnClick);
        sprintButton.onClick.AddListener(SprintButtonOnClick);
        restartButton.onClick.AddListener(RestartButtonOnClick);
        // The test sprint button shares the real sprint handler.
        testSprintButton.onClick.AddListener(SprintButtonOnClick);
        switchCameraButton.onClick.AddListener(SwitchCameraButtonOnClick);

        //硬币监听
        GameSave.instance.onCoinChanged += CoinListen;
    }

    private void OnDestroy()
    {
        // The null check covers a teardown order in which the save object is gone before this HUD.
        if (GameSave.instance != null)
        {
            GameSave.instance.onCoinChanged -= CoinListen;
        }
    }

    #region 设置信息方法
    //设置距离信息
    public void SetDistance(float value)
    {
        distacneText.text = value.ToString("f2") + "M";
    }
    //设置特殊物品数量
    public void SetSpecialThing(int number)
    {
        // Zero resets the item display and hides sprint; any other value adds one item, whatever
        // number is passed.
        if (number == 0)
        {
            thingController.MakeZero();
            sprintButton.gameObject.SetActive(false);
        }
        else
        {
            thingController.Add();
        }
    }

    //按钮
    public void ShowSprintButton(bool isShow)
    {
        sprintButton.gameObject.SetActive(isShow);
    }

    //展示Combo
    public void ShowCombo(int value)
    {
        // 0 or below resets and disables the combo. 1 only enables it, and its OnEnable slides in
        // the "1" that Hide left. 2 and up roll the number.
        if (value <= 0)
        {
            combo.Hide();
            combo.gameObject.SetActive(false);
        }
        else if(value == 1)
        {
            combo.gameObject.SetActive(true);
        }
        else
        {
            combo.SetCombo(value);
        }
    }
    //警告相关
    public void ShowWarnning(float height, float waitTime, Action<float> callback)
    {
        var warningBar = Instantiate(arrowPrefab, arrowContainer).GetComponent<WarningBar>();
        warningBar.StartWarning(height, waitTime, callback);
    }
    public void DestroyWarning()
    {
        // Destroy takes effect at the end of the frame, so destroying children while iterating the
        // container does not disturb the loop.
        foreach(Transform trans in arrowContainer)
        {
            Destroy(trans.gameObject);
        }
    }

    //游戏信息创建和删除
    public void CreateRoleInfo(PlayerControl player)
    {
        var roleInfo = Instantiate(roleInfoPrefab, roleInfoContainer).GetComponent<RoleInfo>();
        roleInfo.Init(player);
    }
    public void CreateRoleInfo(PlayerControl player, Sprite flag, string playerName)
    {
        var roleInfo = Instantiate(roleInfoPrefab, roleInfoContainer).GetComponent<RoleInfo>();
        roleInfo.Init(player, flag,playerName);
    }

    public void DestroyRoleInfo()
    {
        foreach(Transform trans in roleInfoContainer)
        {
            Destroy(trans.gameObject);
        }
    }

    //重置距离条有关
    public void ResetDistanceBar()
    {
        distanceBar.ResetDistanceBar();
    }
    public void RefreshDistanceBar()
    {
        distanceBar.RefreshIcon();
    }

    //倒计时
    public System.Collections.IEnumerator Countdown()
    {
        var wait = new WaitForSeconds(0.5f);

        yield return wait;

        countdown.SetActive(true);

        countdownText.text = 3.ToString();

        yield return wait;

        countdownText.text = 2.ToString();

        yield return wait;

        countdownText.text = 1.ToString();

        yield return wait;

        countdown.SetActive(false);
    }

    //aiMode 匹配结束提示
    public void ShowFinding(bool isShow)
    {
        finding.SetActive(isShow);
    }

    //右上角
    public void ShowCoin(bool isShow)
    {
        this.isShow = isShow;

        // Only one slide runs at a time. A call during a slide just changes isShow, which the
        // running loop reads every frame, so it reverses direction.
        if (coinCorou == null)
        {
            coinCorou = StartCoroutine(CoinShowCorou());
        }
    }

    private System.Collections.IEnumerator CoinShowCorou()
    {
        Vector2 pos = coinTrans.anchoredPosition;

        while (true)
        {
            if (isShow)
            {
                // At 1000 units per second, a full move between -380 and -90 (290 units) takes
                // about 0.29 seconds.
                pos.x += Time.deltaTime * 1000 ;

                if (pos.x >= -90)
                {
                    pos.x = -90;
                    coinTrans.anchoredPosition = pos;
                    coinCorou = null;
                    yield break;
                }

                coinTrans.anchoredPosition = pos;
            }
            else
            {
                pos.x -= Time.deltaTime * 1000;

                if (pos.x <= -380)
                {
                    pos.x = -380;
                    coinTrans.anchoredPosition = pos;
                    coinCorou = null;
                    yield break;
                }

                coinTrans.anchoredPosition = pos;
            }

            yield return null;
        }
    }
    #endregion

    //监听
    private void CoinListen(int number)
    {
        coinText.text = number.ToString();
    }

    //冲刺按钮
    private void SprintButtonOnClick()
    {
        // Sprint is ignored after death or while touching the pursuer.
        if (GameManager.instance.isDead || GameManager.instance.isTouchPursuer)
        {
            return;
        }

        GameManager.instance.PlayerSprint(true);
    }

    //暂停按钮
    private void PauseButtonOnClick()
    {
        if (GameManager.instance.isDead)
        {
            return;
        }

        GameManager.instance.SetPause(true);
        UIManager.instance.ShowUI("PauseUI");
    }

    //重开按钮
    private void RestartButtonOnClick()
    {
        if (GameManager.instance.isDead)
        {
            return;
        }

        // The game is paused before Restart is called.
        GameManager.instance.SetPause(true);
        GameManager.instance.Restart();
    }

    //切换视角按键
    private void SwitchCameraButtonOnClick()
    {
        GameManager.instance.SwitchCamera();
    }
}
