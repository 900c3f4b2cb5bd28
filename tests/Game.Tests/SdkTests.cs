using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Issue 4 through the start: the Host run as a user would, with the server stand-in as its proxy.</summary>
public class SdkStartTests
{
    /// <summary>
    /// Names of the SDK manager objects the launch has to create. The launch test expects a
    /// creation line for each one and no creation-failure line.
    /// </summary>
    internal static readonly string[] Managers =
        { "DGIAPSDKManager", "DGReviewSDKManager", "UPAdsBannerSDKManager", "UPAdsInterSDKManager", "UPAdsVideoSDKManager", "UmengSDKManager" };

    [Fact]
    public void LaunchRegistersThenLogsInGetsTheOnlineParametersAndMakesTheManagers()
    {
        using var server = new ServerRun();
        // A fresh save makes this a first launch, which triggers the device registration. "wait 4"
        // runs past the 3 s delay before the online parameters are read.
        string output = HostRun.Run(HostRun.NewSave(), server.Proxy, "wait 4");

        string requests = server.Requests;
        // Both paths are searched in the whole request log. The second one is the login request,
        // even though its path ends in "register".
        int register = requests.IndexOf("POST /app/v1/mobile/register");
        int login = requests.IndexOf("POST /app/v1/member/register");
        // IndexOf returns -1 when a path is missing, so this one condition needs both requests
        // present with the login after the register. For example, register at 10 and login at 80
        // passes, and login at -1 fails. The request log is the failure message.
        Assert.True(register >= 0 && login > register, requests);
        Assert.Contains("GET /gameserver/app/v1/gameParam/", requests);

        // The non-empty account in the login reply, as printed by the game.
        Assert.Matches("\"dgAccount\":\"[^\"]+\"", output);
        Assert.Contains("获取在线参数:", output);
        // Read 3 s after launch (SDKBinding.DelayInitial): the server's values, not the defaults.
        foreach (var name in new[] { "VerifyMode", "ShowBanner", "InterCount", "UPAdsInter", "UPAdsVideo" })
            Assert.DoesNotContain("在线参数列表中无该值=>" + name + " ", output);

        foreach (var name in Managers)
            Assert.Contains("创建Unity实例：" + name, output);
        // None of the managers may log a creation failure.
        Assert.DoesNotContain("创建Unity实例失败", output);
    }

    [Fact]
    public void RankingButtonOpensTheServersRankingWithTheOwnRankAndHidesItAgain()
    {
        using var server = new ServerRun();
        // Both runs share this save, so the second run is the same, returning player.
        string save = HostRun.NewSave();

        // First launch (the start prompt closed first): no scores yet, the panel opens with no rows; pressing again hides it.
        string first = HostRun.Run(save, server.Proxy, "wait 1", "click BackgroundButton", "click RankingListButton", "wait 2", "screen", "click RankingListButton", "screen");
        // Splitting gives the text before the first print plus one piece per print. With two
        // prints that is 3 pieces: piece 1 has the panel open and piece 2 comes after the second
        // press.
        var screens = first.Split("> screen");
        Assert.Equal(3, screens.Length);
        Assert.Contains("[panel RankingListUI]", screens[1]);
        Assert.Contains("text BestDistance: 0.00", screens[1]);
        // There are no TopNumber rows because the server holds no scores yet.
        Assert.DoesNotContain("text TopNumber:", screens[1]);
        Assert.DoesNotContain("[panel RankingListUI]", screens[2]);

        // Two scores on the server, sent to the URL the game's upload uses: this player's (under the account the
        // game logged in with) and another device's.
        string own = Regex.Match(first, "\"dgAccount\":\"([^\"]+)\"").Groups[1].Value;
        Assert.NotEqual("", own);
        // Another device registers and logs in through the proxy, giving a second account.
        string other = Server.Login(server.Proxy);
        Server.Upload(server.Proxy, own, "玩家", "120.5");
        Server.Upload(server.Proxy, other, "邻居", "300");

        // The same player starts again and opens the ranking.
        string second = HostRun.Run(save, server.Proxy, "wait 1", "click RankingListButton", "wait 3", "screen");
        Assert.Contains("GET /app/v1/rank/total", server.Requests);
        // LastIndexOf keeps only the final screen print.
        string screen = second.Substring(second.LastIndexOf("> screen"));
        Assert.Contains("[panel RankingListUI]", screen);
        // Rows are ordered by score: 300 ranks above 120.5. The \s+ spans the line breaks and
        // indentation between a row's texts.
        Assert.Matches("text TopNumber: 1\\s+text PlayerName: 邻居\\s+text Distance: 300", screen);
        Assert.Matches("text TopNumber: 2\\s+text PlayerName: 玩家\\s+text Distance: 120.5", screen);
        Assert.Contains("text CurrentRank: 2", screen);
        // The best distance still reads 0.00 because the scores were uploaded through the helper,
        // not played, so the local save is unchanged.
        Assert.Contains("text BestDistance: 0.00", screen);
    }

    /// <summary>Requests to the server stand-in as another device would send them, through the same proxy.</summary>
    internal static class Server
    {
        /// <summary>
        /// Builds a client for each call that routes through the proxy, blocks on .Result and
        /// returns the reply body as text.
        /// </summary>
        static string Post(string proxy, string url, Dictionary<string, string> form)
        {
            using var http = new HttpClient(new HttpClientHandler { Proxy = new System.Net.WebProxy(proxy), UseProxy = true });
            return http.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Registers a mobile device to get a dgUdid, then logs in with it as a guest. Returns the
        /// dgAccount, or an empty string if the reply has none.
        /// </summary>
        public static string Login(string proxy)
        {
            string reply = Post(proxy, ParamsDefine.DGSERVER_URL_REGISTER, new() { ["mobileType"] = "android" });
            string udid = Regex.Match(reply, "\"dgUdid\":\"([^\"]+)\"").Groups[1].Value;
            reply = Post(proxy, ParamsDefine.DGSERVER_URL_LOGIN, new() { ["dgUdid"] = udid, ["platformType"] = "guest", ["nikename"] = "other" });
            return Regex.Match(reply, "\"dgAccount\":\"([^\"]+)\"").Groups[1].Value;
        }

        /// <summary>
        /// Sends the account in the dgUdid field. The reply must carry code "0" as a string.
        /// </summary>
        public static void Upload(string proxy, string account, string name, string score)
        {
            string reply = Post(proxy, ParamsDefine.DGSERVER_URL_UPLOADRANK,
                new() { ["dgUdid"] = account, ["userHead"] = "1", ["userName"] = name, ["userScore"] = score });
            Assert.Contains("\"code\":\"0\"", reply);
        }
    }
}

/// <summary>
/// The SDK calls that no user path reaches from the start, on one in-process game: the engine is static, so every
/// in-process SDK check shares this fixture (the scene's SDK roots, launched once against the server stand-in).
/// </summary>
public sealed class SdkGame : IDisposable
{
    readonly ServerRun server = new ServerRun();
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The original console writer, restored in Dispose.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public SdkGame()
    {
        Environment.SetEnvironmentVariable("http_proxy", server.Proxy);
        Console.SetOut(TextWriter.Synchronized(output));
        Engine.Init(AppContext.BaseDirectory, HostRun.NewSave(), 1);
        Assets.LoadScene(new[] { Path.Combine(AppContext.BaseDirectory, "scene", "60-SDK.json") });
        Engine.Run(3.5f); // past SDKBinding.DelayInitial, which reads the online parameters
    }

    /// <summary>
    /// Looked up from the singleton on each access.
    /// </summary>
    public SDKBinding Sdk => Singleton<SDKBinding>.Instance;
    public ServerRun Server => server;

    /// <summary>The console lines printed since the mark.</summary>
    public string Since(int mark) => output.ToString().Substring(mark);
    /// <summary>
    /// The buffer's current length. Since(mark) returns everything from there on: with a mark of
    /// 500 and a buffer of 620 characters, it returns the last 120.
    /// </summary>
    public int Mark => output.ToString().Length;

    /// <summary>Runs frames until done (at most 5 s).</summary>
    public void RunUntil(Func<bool> done)
    {
        // 300 frames of 1/60 s make 5 s. The condition is checked before each frame, so an
        // already-true condition runs no frames. On timeout it returns without failing, and the
        // caller's asserts report the failure.
        for (int i = 0; i < 300 && !done(); i++) Engine.Run(1f / 60f);
    }

    public void Dispose()
    {
        // The real console comes back first, so later output is not written into the dropped
        // buffer.
        Console.SetOut(console);
        Environment.SetEnvironmentVariable("http_proxy", null);
        server.Dispose();
    }
}

/// <summary>
/// xUnit gives each test in this class the same SdkGame, built before the first test and disposed
/// after the last. Every test therefore sees the state the earlier ones left behind.
/// </summary>
public class SdkInProcessTests : IClassFixture<SdkGame>
{
    readonly SdkGame game;
    public SdkInProcessTests(SdkGame game) { this.game = game; }

    [Fact]
    public void AdsPlayTheVideoWithARewardPlayTheInterstitialAndShowAndHideTheBanner()
    {
        int mark = game.Mark;
        // Null means the callback has not run yet, which is different from a false result.
        bool? rewarded = null, closed = null;
        // PlayVideo has to return true, and its callback has to report a reward.
        Assert.True(game.Sdk.PlayVideo(ok => rewarded = ok));
        game.RunUntil(() => rewarded != null);
        Assert.True(rewarded);

        Assert.True(game.Sdk.PlayInter(ok => closed = ok));
        // Only the arrival of the interstitial's callback is checked, not its value.
        game.RunUntil(() => closed != null);

        Assert.True(game.Sdk.ShowBanner(BannerAdsSDKType.UPAdsBanner));
        game.Sdk.HideBanner(BannerAdsSDKType.UPAdsBanner);

        // Only lines printed since the mark count, so output from earlier tests cannot satisfy
        // these checks.
        string lines = game.Since(mark);
        Assert.Contains("[Polymer] showRewardAd(JiLi)", lines);
        Assert.Contains("[Polymer] showInterstitialAd(ChaPing)", lines);
        Assert.Contains("[Polymer] showBannerAdAtTop(HengFu)", lines);
        Assert.Contains("[Polymer] hideBannerAdAtTop()", lines);
    }

    [Fact]
    public void StorePurchaseAndRestoreGrantNothing()
    {
        int mark = game.Mark;
        bool? paid = null, restored = null;
        string restoredIds = null;
        game.Sdk.PurchaseItem(IAPSDKType.DGIAP, ItemName.Item1, (ok, id) => paid = ok);
        // Both requests are made before any frame runs, and the loop waits for both callbacks.
        game.Sdk.RestorePurchase(IAPSDKType.DGIAP, (ok, ids) => { restored = ok; restoredIds = ids; });
        game.RunUntil(() => paid != null && restored != null);

        // The store declines both requests: no purchase, an empty restored-id list, and the
        // purchase flag stays false.
        Assert.False(paid);
        Assert.False(restored);
        Assert.Equal("", restoredIds);
        Assert.False(SDKAdditionData.AlreadyPurchase);
        string lines = game.Since(mark);
        Assert.Contains("[Store] Purchase(item1): not paid", lines);
        Assert.Contains("[Store] Restore(): nothing found", lines);
    }

    [Fact]
    public void FinishLevelReachesUmeng()
    {
        int mark = game.Mark;
        Assert.True(game.Sdk.Analystic_FinishLevel(AnalysticSDKType.Umeng, "普通模式"));
        Assert.Contains("[Umeng] FinishLevel(普通模式)", game.Since(mark));
    }

    [Fact]
    public void ReviewOpensTheRatingPromptWhoseFinishReachesTheCallback()
    {
        int mark = game.Mark;
        bool? rated = null;
        // The review flag starts false because no other test in this class reviews on the shared
        // game.
        Assert.False(game.Sdk.AlreadyReview());
        Assert.True(game.Sdk.Review(ReviewSDKType.DGReview, ok => rated = ok));
        game.RunUntil(() => rated != null);
        // The rating prompt goes out through the logged Android bridge. The bridge's message back
        // to the manager's OnRateFinished is what completes it and calls the callback.
        Assert.Contains("[Android] CallStatic com.zalvinia.rateus.JavaRateus.app_launched(", game.Since(mark));
        Assert.Contains("[Android] UnitySendMessage(DGReviewSDKManager, OnRateFinished, )", game.Since(mark));
        Assert.True(rated);
        // The finished review is now remembered.
        Assert.True(game.Sdk.AlreadyReview());
    }

    [Fact]
    public void RankingAfterUploadScoreMarksTheOwnRow()
    {
        // A GameSave is created only when no instance exists, so running this again adds no second
        // one.
        if (GameSave.instance == null) new GameObject("GameSave").AddComponent<GameSave>(); // the panel shows the saved best
        int mark = game.Mark;
        // The space and ampersand in the name have to survive the form upload; the later assert
        // checks the text is exact.
        game.Sdk.uploadScore("玩家 1&2", 1, 120.5f);
        // Waits for the game's log line reporting a successful upload.
        game.RunUntil(() => game.Since(mark).Contains("上传排行信息成功"));
        // A second account uploads 300, so the ranking has two rows and the own score ranks
        // second.
        SdkStartTests.Server.Upload(game.Server.Proxy, SdkStartTests.Server.Login(game.Server.Proxy), "邻居", "300");

        // As GameOverUI.ShowRankingList opens it.
        var ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Windows/RankingListUI"), new GameObject("Parent").transform);
        var rows = ui.transform.Find("Container");
        // The rows fill in only after the ranking request returns. The loop waits for both rows,
        // then half a second more runs before the texts are read.
        game.RunUntil(() => rows.childCount == 2);
        Engine.Run(0.5f);

        // The own row's name is drawn in this colour, while other rows stay white.
        Color own = new Color(1, 0.75f, 0);
        Assert.Equal("2", ui.transform.Find("CurrentRank").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("邻居", rows.GetChild(0).Find("Container/PlayerName").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(Color.white, rows.GetChild(0).Find("Container/PlayerName").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal("玩家 1&2", rows.GetChild(1).Find("Container/PlayerName").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(own, rows.GetChild(1).Find("Container/PlayerName").GetComponent<UnityEngine.UI.Text>().color);
        // Destroy takes effect at the end of a frame. Running one frame removes the panel before
        // the next test uses the shared game.
        UnityEngine.Object.Destroy(ui.transform.parent.gameObject);
        Engine.Frame();
    }
}
