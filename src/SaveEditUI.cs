/*
 * Debug panel that edits the live save singleton directly. Start wires each button and input field
 * to a handler that writes GameSave.instance, and the mission handlers also write
 * EverydayMissionManager.instance. Coin and diamond handlers clamp at zero and write the new value
 * back into their input field. Mission, role, rope and report handlers overwrite fixed entries.
 * The language buttons and the reset button leave the panel, either by reopening MainMenuUI or by
 * quitting.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 修改存档界面
/// </summary>
public class SaveEditUI : UIBase
{
    #region 字段
    /// <summary>
    /// Closes the panel through UIManager; nothing is undone, because every handler has already
    /// written to the save when it ran.
    /// </summary>
    [Header("确定按钮")]
    [SerializeField] private Button okButton;

    /// <summary>
    /// The input accepts a typed total, and the four buttons step the stored value by 100 or 1000.
    /// </summary>
    [Header("金币相关")]
    [SerializeField] private InputField coinInput;
    [SerializeField] private Button add100Coin;
    [SerializeField] private Button sub100Coin;
    [SerializeField] private Button add1000Coin;
    [SerializeField] private Button sub1000Coin;

    /// <summary>
    /// Same layout as the coin group, with steps of 10 and 100.
    /// </summary>
    [Header("钻石相关")]
    [SerializeField] private InputField diamondInput;
    [SerializeField] private Button add10Diamond;
    [SerializeField] private Button sub10Diamond;
    [SerializeField] private Button add100Diamond;
    [SerializeField] private Button sub100Diamond;

    /// <summary>
    /// Buttons mission1 to mission6 map to indices 0 to 5 in both EverydayMissionManager.isFinish
    /// and SetEverydayMission; resetMission restores all six.
    /// </summary>
    [Header("任务")]
    [SerializeField] private Button mission1;
    [SerializeField] private Button mission2;
    [SerializeField] private Button mission3;
    [SerializeField] private Button mission4;
    [SerializeField] private Button mission5;
    [SerializeField] private Button mission6;
    [SerializeField] private Button resetMission;

    /// <summary>
    /// The role and rope handlers pass fixed name strings to GameSave, so adding a role or rope to
    /// this panel means adding its name to both the get and delete handlers.
    /// </summary>
    [Header("人物")]
    [SerializeField] private Button getAllRole;
    [SerializeField] private Button deleteAllRole;

    [Header("绳子")]
    [SerializeField] private Button getAllRope;
    [SerializeField] private Button deleteAllRope;

    /// <summary>
    /// Today and total reports are cleared separately.
    /// </summary>
    [Header("成绩")]
    [SerializeField] private Button clearTodayReport;
    [SerializeField] private Button clearTotalReport;

    /// <summary>
    /// Either button switches the language and then replaces every open panel with MainMenuUI.
    /// </summary>
    [Header("本地语言")]
    [SerializeField] private Button chinese;
    [SerializeField] private Button english;

    /// <summary>
    /// Deletes the save file and quits the application.
    /// </summary>
    [Header("删除存档")]
    [SerializeField] private Button resetSave;
    #endregion

    #region 方法
    // Start is called before the first frame update
    void Start()
    {
        okButton.onClick.AddListener(OkButtonOnClick);

        // The input fields show the save values read once here; later changes made elsewhere only
        // appear when a step button rewrites the text.
        coinInput.text = GameSave.instance.coin.ToString();
        coinInput.onEndEdit.AddListener(CoinInputOnEndEdit);
        add100Coin.onClick.AddListener(Add100CoinOnClick);
        sub100Coin.onClick.AddListener(Sub100CoinOnClick);
        add1000Coin.onClick.AddListener(Add1000CoinOnClick);
        sub1000Coin.onClick.AddListener(Sub1000CoinOnClick);

        diamondInput.text = GameSave.instance.diamond.ToString();
        diamondInput.onEndEdit.AddListener(DiamondInputOnEndEdit);
        add10Diamond.onClick.AddListener(Add10DiamondOnClick);
        sub10Diamond.onClick.AddListener(Sub10DiamondOnClick);
        add100Diamond.onClick.AddListener(Add100DiamondOnClick);
        sub100Diamond.onClick.AddListener(Sub100DiamondOnClick);

        mission1.onClick.AddListener(Mission1OnClick);
        mission2.onClick.AddListener(Mission2OnClick);
        mission3.onClick.AddListener(Mission3OnClick);
        mission4.onClick.AddListener(Mission4OnClick);
        mission5.onClick.AddListener(Mission5OnClick);
        mission6.onClick.AddListener(Mission6OnClick);
        resetMission.onClick.AddListener(ResetMissionOnClick);

        getAllRole.onClick.AddListener(GetAllRoleOnClick);
        deleteAllRole.onClick.AddListener(DeleteAllRoleOnClick);

        getAllRope.onClick.AddListener(GetAllRopeOnClick);
        deleteAllRope.onClick.AddListener(DeleteAllRopeOnClick);

        clearTodayReport.onClick.AddListener(ClearTodayRoportOnClick);
        clearTotalReport.onClick.AddListener(ClearTotalRoportOnClick);

        chinese.onClick.AddListener(ChineseOnClick);
        english.onClick.AddListener(EnglishOnClick);

        resetSave.onClick.AddListener(ResetSaveOnClick);
    }

    /// <summary>
    /// Text that TryParse rejects, such as letters or a number beyond int range, is ignored and the
    /// save keeps its old value. Negative numbers are stored as 0, so "-50" saves 0. The field
    /// itself is not rewritten, so it still shows the typed text.
    /// </summary>
    private void CoinInputOnEndEdit(string s)
    {
        int coin;
        if (!int.TryParse(s, out coin))
            return;
        coin = Mathf.Max(coin, 0);
        GameSave.instance.coin = coin;
    }

    /// <summary>
    /// After adding, the text field is refreshed from the save so it shows the stored value.
    /// </summary>
    private void Add100CoinOnClick()
    {
        GameSave.instance.coin += 100;
        coinInput.text = GameSave.instance.coin.ToString();
    }

    /// <summary>
    /// Subtraction clamps at zero: with 60 coins, 60 - 100 = -40, and Mathf.Max turns that into 0.
    /// </summary>
    private void Sub100CoinOnClick()
    {
        int coin = GameSave.instance.coin;
        coin = Mathf.Max(0, coin - 100);
        GameSave.instance.coin = coin;
        coinInput.text = GameSave.instance.coin.ToString();
    }

    private void Add1000CoinOnClick()
    {
        GameSave.instance.coin += 1000;
        coinInput.text = GameSave.instance.coin.ToString();
    }

    /// <summary>
    /// Same as the 100 step but with 1000: 2500 becomes 1500, and 700 becomes 0.
    /// </summary>
    private void Sub1000CoinOnClick()
    {
        int coin = GameSave.instance.coin;
        coin = Mathf.Max(0, coin - 1000);
        GameSave.instance.coin = coin;
        coinInput.text = GameSave.instance.coin.ToString();
    }

    /// <summary>
    /// Mirrors CoinInputOnEndEdit for diamonds: unparseable text is dropped and negatives become 0.
    /// </summary>
    private void DiamondInputOnEndEdit(string s)
    {
        int diamond;
        if (!int.TryParse(s, out diamond))
            return;
        diamond = Mathf.Max(diamond, 0);
        GameSave.instance.diamond = diamond;
    }

    /// <summary>
    /// Adds 10 and refreshes the field from the save value.
    /// </summary>
    private void Add10DiamondOnClick()
    {
        GameSave.instance.diamond += 10;
        diamondInput.text = GameSave.instance.diamond.ToString();
    }

    /// <summary>
    /// Clamped at zero, so 5 diamonds minus 10 leaves 0.
    /// </summary>
    private void Sub10DiamondOnClick()
    {
        int diamond = GameSave.instance.diamond;
        diamond = Mathf.Max(0, diamond - 10);
        GameSave.instance.diamond = diamond;
        diamondInput.text = GameSave.instance.diamond.ToString();
    }

    private void Add100DiamondOnClick()
    {
        GameSave.instance.diamond += 100;
        diamondInput.text = GameSave.instance.diamond.ToString();
    }

    /// <summary>
    /// Clamped at zero, so 250 becomes 150 and 40 becomes 0.
    /// </summary>
    private void Sub100DiamondOnClick()
    {
        int diamond = GameSave.instance.diamond;
        diamond = Mathf.Max(0, diamond - 100);
        GameSave.instance.diamond = diamond;
        diamondInput.text = GameSave.instance.diamond.ToString();
    }

    /// <summary>
    /// Marks daily mission 0 as finished in the manager's runtime flags and writes slot 0 of the
    /// save through SetEverydayMission with false as the third argument; the five handlers below do
    /// the same for indices 1 to 5.
    /// </summary>
    private void Mission1OnClick()
    {
        EverydayMissionManager.instance.isFinish[0] = true;
        GameSave.instance.SetEverydayMission(0, 0, false);
    }

    private void Mission2OnClick()
    {
        EverydayMissionManager.instance.isFinish[1] = true;
        GameSave.instance.SetEverydayMission(1, 1, false);
    }

    private void Mission3OnClick()
    {
        EverydayMissionManager.instance.isFinish[2] = true;
        GameSave.instance.SetEverydayMission(2, 2, false);
    }

    private void Mission4OnClick()
    {
        EverydayMissionManager.instance.isFinish[3] = true;
        GameSave.instance.SetEverydayMission(3, 3, false);
    }

    private void Mission5OnClick()
    {
        EverydayMissionManager.instance.isFinish[4] = true;
        GameSave.instance.SetEverydayMission(4, 4, false);
    }

    private void Mission6OnClick()
    {
        EverydayMissionManager.instance.isFinish[5] = true;
        GameSave.instance.SetEverydayMission(5, 5, false);
    }

    /// <summary>
    /// Restores the daily missions in several steps. It clears playTime and playNumber, rewrites
    /// all six save slots, puts the six configured missions back into the manager, clears three
    /// progress rewards, then sets isFinish to true for index 0 and false for 1 to 5. The fixed
    /// indices assume at least six missions and three progress rewards.
    /// </summary>
    private void ResetMissionOnClick()
    {
        var mission = EverydayMissionManager.instance;
        GameSave.instance.playTime = 0;
        GameSave.instance.playNumber = 0;
        //任务
        GameSave.instance.SetEverydayMission(0, 0, false);
        GameSave.instance.SetEverydayMission(1, 1, false);
        GameSave.instance.SetEverydayMission(2, 2, false);
        GameSave.instance.SetEverydayMission(3, 3, false);
        GameSave.instance.SetEverydayMission(4, 4, false);
        GameSave.instance.SetEverydayMission(5, 5, false);

        // Each slot takes the config entry at the same index, replacing whatever mission was
        // there.
        mission.missions[0] = EverydayMissionManager.instance.everydayMissionConfig.missions[0];
        mission.missions[1] = EverydayMissionManager.instance.everydayMissionConfig.missions[1];
        mission.missions[2] = EverydayMissionManager.instance.everydayMissionConfig.missions[2];
        mission.missions[3] = EverydayMissionManager.instance.everydayMissionConfig.missions[3];
        mission.missions[4] = EverydayMissionManager.instance.everydayMissionConfig.missions[4];
        mission.missions[5] = EverydayMissionManager.instance.everydayMissionConfig.missions[5];

        GameSave.instance.SetProgressReward(0, false);
        GameSave.instance.SetProgressReward(1, false);
        GameSave.instance.SetProgressReward(2, false);

        mission.isFinish[0] = true;
        mission.isFinish[1] = false;
        mission.isFinish[2] = false;
        mission.isFinish[3] = false;
        mission.isFinish[4] = false;
        mission.isFinish[5] = false;
    }

    /// <summary>
    /// Unlocks the five listed roles by name; any role not in this list is left as it is.
    /// </summary>
    private void GetAllRoleOnClick()
    {
        GameSave.instance.SetRole("天宫养马官", true);
        GameSave.instance.SetRole("哪吒三太子", true);
        GameSave.instance.SetRole("印度舞蛇人", true);
        GameSave.instance.SetRole("巨人破坏者", true);
        GameSave.instance.SetRole("深海章鱼哥", true);
    }

    /// <summary>
    /// Locks the same five roles, then sets currentRole to a name outside that set, so the current
    /// role is never one this handler just locked.
    /// </summary>
    private void DeleteAllRoleOnClick()
    {
        GameSave.instance.SetRole("天宫养马官", false);
        GameSave.instance.SetRole("哪吒三太子", false);
        GameSave.instance.SetRole("印度舞蛇人", false);
        GameSave.instance.SetRole("巨人破坏者", false);
        GameSave.instance.SetRole("深海章鱼哥", false);
        GameSave.instance.currentRole = "隔壁的泰山";
    }

    /// <summary>
    /// Unlocks the six listed ropes by name.
    /// </summary>
    private void GetAllRopeOnClick()
    {
        GameSave.instance.SetRope("金箍棒", true);
        GameSave.instance.SetRope("混天绫", true);
        GameSave.instance.SetRope("小青龙", true);
        GameSave.instance.SetRope("蛇头杖", true);
        GameSave.instance.SetRope("飞绳", true);
        GameSave.instance.SetRope("章鱼触手", true);
    }

    /// <summary>
    /// Locks the same six ropes and moves currentRope to a name outside that set, as
    /// DeleteAllRoleOnClick does for roles.
    /// </summary>
    private void DeleteAllRopeOnClick()
    {
        GameSave.instance.SetRope("金箍棒", false);
        GameSave.instance.SetRope("混天绫", false);
        GameSave.instance.SetRope("小青龙", false);
        GameSave.instance.SetRope("蛇头杖", false);
        GameSave.instance.SetRope("飞绳", false);
        GameSave.instance.SetRope("章鱼触手", false);
        GameSave.instance.currentRope = "爱情的藤蔓";
    }

    /// <summary>
    /// Zeroes the five today* counters; the total* counters are untouched.
    /// </summary>
    private void ClearTodayRoportOnClick()
    {
        GameSave.instance.todayBestDistance = 0;
        GameSave.instance.todayDeath = 0;
        GameSave.instance.todayDestroyObstacle = 0;
        GameSave.instance.todayDistance = 0;
        GameSave.instance.todaySpecialThing = 0;
    }

    /// <summary>
    /// Zeroes the five total* counters; today's counters stay as they are.
    /// </summary>
    private void ClearTotalRoportOnClick()
    {
        GameSave.instance.totalBestDistance = 0;
        GameSave.instance.totalDeath = 0;
        GameSave.instance.totalDestroyObstacle = 0;
        GameSave.instance.totalDistance = 0;
        GameSave.instance.totalSpecialThing = 0;
    }

    /// <summary>
    /// Sets the language, then closes every panel, this one included, and shows MainMenuUI.
    /// </summary>
    private void ChineseOnClick()
    {
        Localization.instance.SetLanguage(Language.Chinese);
        UIManager.instance.CloseAllAndShow("MainMenuUI");
    }

    private void EnglishOnClick()
    {
        Localization.instance.SetLanguage(Language.English);
        UIManager.instance.CloseAllAndShow("MainMenuUI");
    }

    /// <summary>
    /// Deletes save.xml from persistentDataPath and quits. File.Delete does not throw when the file
    /// is already absent, and Application.Quit is ignored when running in the Unity editor.
    /// </summary>
    private void ResetSaveOnClick()
    {
        string datafile = Application.persistentDataPath + "/save.xml";
        System.IO.File.Delete(datafile);
        Application.Quit();
    }

    /// <summary>
    /// Only closes the panel; the edits are already in GameSave.
    /// </summary>
    private void OkButtonOnClick()
    {
        UIManager.instance.CloseUI();
    }

    #endregion
}
