/*
 * Shows the end-of-run result window: it fills in statistics from GameManager and GameSave,
 * records new daily and all-time best distances, and wires up four buttons. In AI matching mode
 * the revive button is hidden and the player's placing is estimated from the AI positions, then
 * shown later through a delayed tip window. The coin reward, half the distance rounded up, is only
 * displayed here. It is added to GameSave when the player returns to the main menu or restarts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameOverUI : UIBase
{
    [Header("统计文本"), SerializeField]
    private Text distanceText;
    [SerializeField]
    private Text coinText;
    [SerializeField]
    private Text bestDistanceText;
    [SerializeField]
    private Text destroyObstacleText;
    [SerializeField]
    private Text deathText;
    [SerializeField]
    private Text specialThingText;
    [Header("按钮"), SerializeField]
    private Button returnMainMenuButton;
    [SerializeField]
    private Button restartButton;
    [SerializeField]
    private Button reviveButton;
    [SerializeField]
    private Button toShopButton;
    [Header("窗口标题"), SerializeField]
    private Image titleBG;
    [SerializeField]
    private Text titletext;
    [Header("新记录"), SerializeField]
    private GameObject effect;
    [SerializeField]
    private SoundItem sound;

    //初始化
    protected void Awake()
    {
        if(GameManager.instance.isAIMode)//如果是匹配模式则不用显示复活按钮并调整界面布局
        {
            reviveButton.gameObject.SetActive(false);
            returnMainMenuButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(220, 0);
            restartButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(290, 0);
        }
    }

    //开始
    private void Start()
    {
        GameManager.instance.playCount++;//统计局数

        // Every fourth finished game (playCount 4, 8, 12 and so on) shows an interstitial ad, but
        // only if one is available and the no-ads flag is off.
        if (GameManager.instance.playCount % 4 == 0 && Singleton<SDKBinding>.Instance.InterIsAvaliable() && !GameSave.instance.noAds)
        {
            Singleton<SDKBinding>.Instance.PlayInter(null);
        }

        SetInfo();//设置界面文本
        GameManager.instance.gameUI.ShowCoin(true);//展开硬币小标志

        returnMainMenuButton.onClick.AddListener(ReturnMainMenuButtonOnClick);//主菜单
        restartButton.onClick.AddListener(RestartButtonOnClick);//再来一局
        reviveButton.onClick.AddListener(ReviveButtonOnClick);//复活
        toShopButton.onClick.AddListener(ToShopButtonOnClick);//进入商店

        // The finish event is reported with a label for the current mode; the returned result only
        // changes the log message.
        if (GameManager.instance.isAIMode)
        {
            bool isSuccess = Singleton<SDKBinding>.Instance.Analystic_FinishLevel(AnalysticSDKType.Umeng, "匹配模式");

            if (isSuccess)
            {
                Debug.Log("友盟统计成功");
            }
            else
            {
                Debug.Log("友盟统计失败");
            }
        }
        else
        {
            bool isSuccess = Singleton<SDKBinding>.Instance.Analystic_FinishLevel(AnalysticSDKType.Umeng, "普通模式");

            if (isSuccess)
            {
                Debug.Log("友盟统计成功");
            }
            else
            {
                Debug.Log("友盟统计失败");
            }
        }
    }

    //设置文本信息
    private void SetInfo()
    {
        distanceText.text = GameManager.instance.distance.ToString("f2");
        // Half the distance rounded up: 7.3 gives 3.65 and so 4 coins, the same amount the return
        // and restart handlers add.
        coinText.text = Mathf.CeilToInt(GameManager.instance.distance / 2).ToString();
        // Taking the max includes the current run, because totalBestDistance is only updated
        // further down.
        bestDistanceText.text = Mathf.Max(GameSave.instance.totalBestDistance, GameManager.instance.distance).ToString("f2");
        destroyObstacleText.text = GameManager.instance.maxCombo.ToString();
        deathText.text = GameSave.instance.todayDeath.ToString();
        specialThingText.text = GameManager.instance.specialThing.ToString();

        // Two revives per run is the limit; past it the button stays visible but greyed out.
        if (GameManager.instance.reviveTime >= 2)//复活达到上限时置灰
        {
            reviveButton.interactable = false;
        }

        //匹配模式
        if (GameManager.instance.isAIMode)
        {
            titleBG.enabled = true;

            //玩家的距离
            float playerDistance = GameManager.instance.distance;

            
            int rankCloseBehind = 0;//排名紧随 
            int rankBehind = 0;//排名靠后
            int rankClosePrevious = 0;//排名在前不远
            int rankPrevious = 0;//排名靠前

            //计算玩家的排名
            foreach (AIControl ai in GameManager.instance.ai)
            {
                //落后的
                if(ai.isDead && ai.trans.position.x < playerDistance)
                {
                    rankBehind++;
                }
                else if(ai.isDead && ai.trans.position.x > playerDistance)//在前的
                {
                    rankPrevious++;
                }
                else if(!ai.isDead && ai.trans.position.x > playerDistance - 75)//存活还在后面不远的
                {
                    rankClosePrevious++;
                }
                else
                {
                    rankCloseBehind++;
                }
            }

            // Only when every AI has died behind the player is first place certain, so it goes
            // straight onto the title.
            if(rankBehind == GameParameter.aiCount)//如果所有的ai都死了
            {
                titletext.text = $"第 1 名";
            }
            else
            {
                //计算加上玩家的排名区间 （对于现在存活，并且在身后的ai，让他们有随机的时间排在玩家之前，获得第一名
                int rank = 1 + rankPrevious + rankClosePrevious + UnityEngine.Random.Range(0, rankCloseBehind);

                rank = Mathf.Min(4, rank);
                rank = Mathf.Max(1, rank);

                //界面显示
                string rankText = $"第 {rank} 名";

                // Integer Range from 10 up to, but not including, 10 * rankClosePrevious +
                // rankCloseBehind: with 2 and 1 the wait before the tip window is 10 to 20.
                float delay = UnityEngine.Random.Range(10, (10 * rankClosePrevious + rankCloseBehind));//10是为了让玩家死亡的画面多一会再弹出 
                
                DelayUtility.instance.AddListener(delay, () =>
                {
                    UIManager.instance.ShowTipUI("ResultTipUI").GetComponent<ResultTipUI>().Show(rankText);
                });
            }
        }

        //判断是否新纪录
        if (GameSave.instance.todayBestDistance < GameManager.instance.distance)
        {
            Debug.Log("今日新纪录");
            GameSave.instance.todayBestDistance = GameManager.instance.distance;
        }

        // A new all-time best also replaces the title set above with the record text and uploads
        // the score.
        if (GameSave.instance.totalBestDistance < GameManager.instance.distance)
        {
            Debug.Log("历史新纪录");

            effect.SetActive(true);
            SoundManager.instance.PlaySound(sound);

            GameSave.instance.totalBestDistance = GameManager.instance.distance;

            //更新排行榜
            StartCoroutine(RefreshRecord());

            titletext.text = "新记录";
        }
    }

    //打开排行榜
    private void ShowRankingList()
    {
        var prefab = Resources.Load<GameObject>("UI/Windows/RankingListUI");
        Instantiate(prefab, transform);
    }

    //监听====================================================================

    //主菜单
    private void ReturnMainMenuButtonOnClick()
    {
        SoundManager.instance.PlayButtonSound();
        GameSave.instance.coin += Mathf.CeilToInt(GameManager.instance.distance / 2);
        GameManager.instance.ReturnToMainMenu();
    }

    //重来
    private void RestartButtonOnClick()
    {
        SoundManager.instance.PlayButtonSound();
        // Restart also counts one more play in the save before closing this window.
        GameSave.instance.coin += Mathf.CeilToInt(GameManager.instance.distance / 2);
        GameSave.instance.playNumber++;
        UIManager.instance.CloseUI();
        GameManager.instance.Restart();
    }

    //复活
    private void ReviveButtonOnClick()
    {
        SoundManager.instance.PlayButtonSound();
        UIManager.instance.ShowUI("ReviveUI");
    }

    //进入商店
    private void ToShopButtonOnClick()
    {
        SoundManager.instance.PlayButtonSound();
        UIManager.instance.CloseAll();
        GameManager.instance.ReturnToShop();
    }

    //刷新排行榜
    private System.Collections.IEnumerator RefreshRecord()
    {
        // Uploads the distance, then waits one second before opening the ranking list as a child
        // of this window.
        Singleton<SDKBinding>.Instance.uploadScore(GameSave.instance.playerName, 1, GameManager.instance.distance);
        yield return new WaitForSeconds(1);
        ShowRankingList();
    }
}
