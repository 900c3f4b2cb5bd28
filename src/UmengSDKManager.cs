/*
 * Passes the game's analytics calls on to Umeng's Analytics and GA APIs. Initial starts the SDK
 * with a fixed app key and channel id. OpenPage keeps one active page open at a time by ending the
 * previous one before it begins the new one. The payment and bonus methods take plain ints and
 * cast them to GA enums.
 */
using UnityEngine;
using Umeng;

public class UmengSDKManager : MonoBehaviour, IAnalysticManager
{

    public SDKUnitInfo sdkInfo { get; set; }

    public void Initial(SDKUnitInfo info)
    {
        sdkInfo = info;
        UmengSDKInit();
    }

    void UmengSDKInit()
    {
        Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "taptap");
    }

    /// <summary>
    /// An empty value means no page has been begun yet. Only OpenPage updates this field.
    /// </summary>
    string curActivePage = string.Empty;
    /// <summary>
    /// Example: with "Menu" active, OpenPage("Game") ends Menu and begins Game. A second
    /// OpenPage("Game") returns early, so the same page is never begun twice.
    /// </summary>
    public void OpenPage(string newPageName)
    {
        if (newPageName == curActivePage)
        {
            return;
        }

        Debug.Log("结束：" + curActivePage + "  开始:" + newPageName);
        // On the first call no page is open, so there is nothing to end.
        if (curActivePage != string.Empty)
        {
            PageEnd(curActivePage);
        }
        curActivePage = newPageName;
        PageBegin(curActivePage);
    }

    public void Payment(double cash, double diamonds, int channel)
    {
        // The int is cast straight to the enum with no range check, so it must match
        // GA.PaySource's numbering.
        GA.PaySource paySource = (GA.PaySource)channel;
        GA.Pay(cash, paySource, diamonds);
    }

    public void Payment(double cash, string productID, int amount, double price, int channel)
    {
        GA.PaySource paySource = (GA.PaySource)channel;
        // This overload reports a payment tied to a product id, quantity and unit price instead of
        // a diamond amount.
        GA.Pay(cash, paySource, productID, amount, price);

    }

    /// <summary>
    /// 商品购买
    /// </summary>
    /// <param name="itemName">商品名称</param>
    /// <param name="number">商品数量</param>
    /// <param name="price">商品单价</param>
    public void BuyItem(string itemName, int number, double price)
    {
        GA.Buy(itemName, number, price);
    }

    /// <summary>
    /// 商品消费
    /// </summary>
    /// <param name="itemName">商品名称</param>
    /// <param name="number">商品数量</param>
    /// <param name="price">商品单价</param>
    public void UseItem(string itemName, int number, double price)
    {
        GA.Use(itemName, number, price);
    }

    /// <summary>
    /// 玩家等级
    /// </summary>
    /// <param name="newLevel">当前等级</param>
    public void PlayerLevel(int newLevel)
    {
        GA.SetUserLevel(newLevel);
    }

    /// <summary>
    /// 开始关卡
    /// </summary>
    /// <param name="levelName">关卡命名</param>
    public void StartLevel(string levelName)
    {
        GA.StartLevel(levelName);
    }

    /// <summary>
    /// 完成关卡
    /// </summary>
    /// <param name="levelName">关卡命名</param>
    public void FinishLevel(string levelName)
    {
        GA.FinishLevel(levelName);
    }

    /// <summary>
    /// 关卡失败
    /// </summary>
    /// <param name="levelName">失败关卡名称</param>
    public void FailLevel(string levelName)
    {
        GA.FailLevel(levelName);
    }


    #region 页面计数
    /// <summary>
    /// Calling PageBegin or PageEnd directly does not update curActivePage, which OpenPage relies
    /// on.
    /// </summary>
    public void PageBegin(string pageName)
    {
        Analytics.PageBegin(pageName);
    }

    public void PageEnd(string pageName)
    {
        Analytics.PageEnd(pageName);
    }
    #endregion

    #region 事件计数

    public void EventCount(string eventId)
    {
        Analytics.Event(eventId);
    }

    public void EventCount(string eventId, string label)
    {
        Analytics.Event(eventId, label);
    }

    #endregion


    public void BonusCount(int amount, int sourceInt)
    {
        // The same unchecked int-to-enum cast as in Payment, this time to GA.BonusSource.
        GA.BonusSource source = (GA.BonusSource)sourceInt;
        GA.Bonus(amount, source);

    }



}
