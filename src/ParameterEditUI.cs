/*
 * Lets the player tune the game's spacing, size, spawn, speed and distance settings at run time,
 * and keeps them across launches through PlayerPrefs. On Start the static LoadParameter copies any
 * stored values into the static GameParameter fields and PlayerControl.offsetRange. Each inspector
 * widget then gets a change handler and is filled from those same fields. Every handler writes the
 * widget's new value straight back into its static field, so edits change the in-memory settings
 * as soon as a widget reports them. The OK button writes every value to PlayerPrefs, closes the UI
 * and rebuilds the map; the reset button deletes all stored keys and quits.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 参数修改UI
/// </summary>
public class ParameterEditUI : UIBase
{
    #region 序列化参数

    /// <summary>
    /// Its handler persists every value, closes this UI and then has the map rebuilt, in that
    /// order, so the new values are on disk and in the statics before regeneration starts.
    /// </summary>
    [Header("确定按钮")]
    [SerializeField] private Button okButton;
    /// <summary>
    /// Its handler deletes every PlayerPrefs key rather than only the ones this screen writes, then
    /// quits. On the next launch LoadParameter finds no keys and every field keeps GameParameter's
    /// starting value. Application.Quit has no effect inside the Unity editor, so there the game
    /// keeps running with the current in-memory values.
    /// </summary>
    [Header("重置按钮")]
    [SerializeField]private Button resetButton;

    /// <summary>
    /// Range widgets report a pair of floats, min then max; each one here feeds two GameParameter
    /// fields, and its handler writes both ends together.
    /// </summary>
    [Header("建筑间距相关")]
    [SerializeField] private ParameterMaxMinItem buildingDiatance;
    /// <summary>
    /// Feeds minDistanceIncrease and maxDistanceIncrease; the field name is used as it stands.
    /// </summary>
    [SerializeField] private ParameterMaxMinItem buildingDiatanceIncrease;
    /// <summary>
    /// Feeds minDistanceUpperLimit and maxDistanceUpperLimit.
    /// </summary>
    [SerializeField] private ParameterMaxMinItem buildingDiatanceUpperLimit;
 
    /// <summary>
    /// Tree, guerite and cactus widgets; all six are ranges, but only gueriteStorey ends up in int
    /// fields.
    /// </summary>
    [Header("建筑大小相关")]
    [SerializeField] private ParameterMaxMinItem treeWidth;
    [SerializeField] private ParameterMaxMinItem treeHeight;
    /// <summary>
    /// Feeds the int fields gueriteMinStorey and gueriteMaxStorey, so its handler truncates
    /// whatever fractional value the widget reports.
    /// </summary>
    [SerializeField] private ParameterMaxMinItem gueriteStorey;
    [SerializeField] private ParameterMaxMinItem gueriteScale;
    [SerializeField] private ParameterMaxMinItem cactusHeight;
    [SerializeField] private ParameterMaxMinItem cactusScale;

    /// <summary>
    /// Coin counts go to int fields and coin heights to float fields, so the two widgets are stored
    /// with different PlayerPrefs calls.
    /// </summary>
    [Header("金币相关")]
    [SerializeField] private ParameterMaxMinItem coinLimit;
    [SerializeField] private ParameterMaxMinItem coinHeight;

    /// <summary>
    /// Bullet settings mix two widget kinds: the two ranges report floats, while the three
    /// ParameterItem widgets report text that their handlers must parse, as int for
    /// bulletCycleChange and as float for the other two.
    /// </summary>
    [Header("子弹相关")]
    [SerializeField] private ParameterMaxMinItem bulletLimit;
    [SerializeField] private ParameterMaxMinItem bulletHeight;
    /// <summary>
    /// Parsed as an int, so text with a decimal point is rejected by its handler.
    /// </summary>
    [SerializeField] private ParameterItem bulletCycleChange;
    [SerializeField] private ParameterItem bulletSpeed;
    [SerializeField] private ParameterItem bulletWarnningTime;

    /// <summary>
    /// Same layout as the bullet group minus speed and warning time: a count range, a height range
    /// and an int cycle change.
    /// </summary>
    [Header("辣椒相关")]
    [SerializeField] private ParameterMaxMinItem pepperLimit;
    [SerializeField] private ParameterMaxMinItem pepperHeight;
    [SerializeField] private ParameterItem pepperCycleChange;

    /// <summary>
    /// Flying animals use a count range, a height range and an int cycle change, like the pepper
    /// group.
    /// </summary>
    [Header("飞行动物出现频率")]
    [SerializeField] private ParameterMaxMinItem flyingAnimalLimit;
    [SerializeField] private ParameterMaxMinItem flyingAnimalHeight;
    [SerializeField] private ParameterItem flyingAnimalCycleChange;

    /// <summary>
    /// Six single-value widgets, each parsed as a float and mapped to a GameParameter field of the
    /// same name.
    /// </summary>
    [Header("飞行动物速度与距离")]
    [SerializeField] private ParameterItem owlSpeed;
    [SerializeField] private ParameterItem owlDistance;
    [SerializeField] private ParameterItem greenDragonSpeed;
    [SerializeField] private ParameterItem greenDragonDistance;
    [SerializeField] private ParameterItem ghostSpeed;
    [SerializeField] private ParameterItem ghostDistance;

    /// <summary>
    /// Land animals have a count range and a cycle change, but no height range widget.
    /// </summary>
    [Header("地面动物出现频率")]
    [SerializeField] private ParameterMaxMinItem landAnimalLimit; 
    [SerializeField] private ParameterItem landAnimalCycleChange;

    /// <summary>
    /// Three float speeds, one per land animal, each stored under its own field name.
    /// </summary>
    [Header("地面动物速度")]
    [SerializeField] private ParameterItem mammothSpeed;
    [SerializeField] private ParameterItem tyrannosaurusSpeed;
    [SerializeField] private ParameterItem brachiosaurusSpeed;

    /// <summary>
    /// Sky elements follow the flying animal layout: count range, height range, int cycle change.
    /// </summary>
    [Header("空中元素出现频率")]
    [SerializeField] private ParameterMaxMinItem skyElementLimit;
    [SerializeField] private ParameterMaxMinItem skyElementHeight;
    [SerializeField] private ParameterItem skyElementCycleChange;

    /// <summary>
    /// Two float speeds, kept in GameParameter under the same names.
    /// </summary>
    [Header("空中元素速度")]
    [SerializeField] private ParameterItem blackCloudSpeed;
    [SerializeField] private ParameterItem yellowCloudSpeed;

    /// <summary>
    /// comboBuffLayer is parsed as an int; the other four widgets here are parsed as floats.
    /// </summary>
    [Header("冲刺与Combo")]
    [SerializeField] private ParameterItem sprintDistance;
    [SerializeField] private ParameterItem sprintSpeed;
    [SerializeField] private ParameterItem comboVelocityLowerLimit;
    [SerializeField] private ParameterItem comboVelocityIncrease;
    [SerializeField] private ParameterItem comboBuffLayer;

    /// <summary>
    /// Mostly float settings; two exceptions are noted on their own lines.
    /// </summary>
    [Header("其他参数")]
    [SerializeField] private ParameterItem cycle;
    /// <summary>
    /// The only widget on this screen bound to PlayerControl.offsetRange instead of a GameParameter
    /// field; it is stored under the PlayerPrefs key "clickOffset".
    /// </summary>
    [SerializeField] private ParameterItem clickOffset;
    [SerializeField] private ParameterItem enterCavernDistance;
    [SerializeField] private ParameterItem enterDesertDistance;
    [SerializeField] private ParameterItem pursuerSpeed;
    [SerializeField] private ParameterItem pursuerInitialDistance;
    /// <summary>
    /// Parsed as an int and stored with SetInt.
    /// </summary>
    [SerializeField] private ParameterItem aiCount;

    #endregion

    /// <summary>
    /// Runs once when the component starts. It loads stored values, wires both buttons, and then
    /// for each widget attaches the handler before calling SetValue with the current static value.
    /// Range widgets receive min and max in that order, matching the order their handlers receive
    /// them in.
    /// </summary>
    private void Start()
    {
        // Must come before the SetValue calls below; moved after them, the widgets would be filled
        // with the pre-load values while the statics hold the loaded ones.
        LoadParameter();

        // 关闭窗口
        okButton.onClick.AddListener(OnOkButtonOnClick);
        // 重置参数并退出游戏
        resetButton.onClick.AddListener(OnResetButtonOnClick);

        #region 初始化参数项
        // 建筑间距相关
        buildingDiatance.onValueChanged += OnBuildingDistanceChanged;
        // Each handler must write the same pair of fields that SetValue reads for that widget;
        // here that is minDistanceIncrease and maxDistanceIncrease.
        buildingDiatanceIncrease.onValueChanged += OnBuildingDistanceIncreaseChanged;
        buildingDiatanceUpperLimit.onValueChanged += OnBuildingDistanceUpperLimitChanged;

        // Fills the widget from the statics that LoadParameter has just updated, so a saved
        // spacing of, say, 4 to 9 shows as 4 and 9.
        buildingDiatance.SetValue(GameParameter.buildingMinDistance, GameParameter.buildingMaxDistance);
        buildingDiatanceIncrease.SetValue(GameParameter.minDistanceIncrease, GameParameter.maxDistanceIncrease);
        buildingDiatanceUpperLimit.SetValue(GameParameter.minDistanceUpperLimit, GameParameter.maxDistanceUpperLimit);
        
        // 建筑大小相关
        treeWidth.onValueChanged += OnTreeWidthChanged;
        // Tree height and width are separate ranges, each writing its own min and max pair.
        treeHeight.onValueChanged += OnTreeHeightChanged;
        // The storey handler casts both ends to int before storing them.
        gueriteStorey.onValueChanged += OnGueriteStoreyChanged;
        gueriteScale.onValueChanged += OnGueriteScaleChanged;
        cactusHeight.onValueChanged += OnCactusHeightChanged;
        cactusScale.onValueChanged += OnCactusScaleChanged;

        // Widgets in this group show the loaded values; nothing is stored until the OK button is
        // pressed.
        treeWidth.SetValue(GameParameter.treeMinWidth, GameParameter.treeMaxWidth);
        treeHeight.SetValue(GameParameter.treeMinHeight, GameParameter.treeMaxHeight);
        // The storey range is filled from the int fields gueriteMinStorey and gueriteMaxStorey.
        gueriteStorey.SetValue(GameParameter.gueriteMinStorey, GameParameter.gueriteMaxStorey);
        gueriteScale.SetValue(GameParameter.gueriteMinScale, GameParameter.gueriteMaxScale);
        cactusHeight.SetValue(GameParameter.cactusMinHeight, GameParameter.cactusMaxHeight);
        cactusScale.SetValue(GameParameter.cactusMinScale, GameParameter.cactusMaxScale);

        // 金币相关
        coinLimit.onValueChanged += OnCoinLimitChanged;
        // Coin height stays float, unlike the coin count range above it.
        coinHeight.onValueChanged += OnCoinHeightChanged;

        // Coin counts come from int fields; the handler casts reported values back to int.
        coinLimit.SetValue(GameParameter.coinLowerLimit, GameParameter.coinUpperLimit);
        coinHeight.SetValue(GameParameter.coinLowerHeight, GameParameter.coinUpperHeight);

        // 子弹相关
        bulletLimit.onValueChanged += OnBulletLimitChanged;
        bulletHeight.onValueChanged += OnBulletHeightChanged;
        // Single-value widgets report text, so each of these three handlers parses a string.
        bulletCycleChange.onValueChanged += OnBulletCycleChangeChanged;
        bulletSpeed.onValueChanged += OnBulletSpeedChanged;
        bulletWarnningTime.onValueChanged += OnBulletWarnningTimeChanged;

        // The bullet range widgets are filled as min then max, in the same way as the building
        // ranges.
        bulletLimit.SetValue(GameParameter.bulletLowerLimit, GameParameter.bulletUpperLimit);
        bulletHeight.SetValue(GameParameter.bulletLowerHeight, GameParameter.bulletUpperHeight);
        // Single-value SetValue takes one argument, the current static value.
        bulletCycleChange.SetValue(GameParameter.bulletCycleChange);
        bulletSpeed.SetValue(GameParameter.bulletSpeed);
        bulletWarnningTime.SetValue(GameParameter.bulletWarnningTime);

        // 辣椒相关
        pepperLimit.onValueChanged += OnPepperLimitChanged;
        // Pepper height stays float, while the pepper count range goes to int fields.
        pepperHeight.onValueChanged += OnPepperHeightChanged;
        pepperCycleChange.onValueChanged += OnPepperCycleChangeChanged;

        // Filled from the values LoadParameter restored, or from GameParameter's starting values
        // when no key exists.
        pepperLimit.SetValue(GameParameter.pepperLowerLimit, GameParameter.pepperUpperLimit);
        pepperHeight.SetValue(GameParameter.pepperLowerHeight, GameParameter.pepperUpperHeight);
        pepperCycleChange.SetValue(GameParameter.pepperCycleChange);

        // 飞行生物出现频率
        flyingAnimalLimit.onValueChanged += OnFlyingAnimalLimitChanged;
        // Wired the same way as the pepper group.
        flyingAnimalHeight.onValueChanged += OnFlyingAnimalHeightChanged;
        flyingAnimalCycleChange.onValueChanged += OnFlyingAnimalCycleChangeChanged;
        // Subscription and SetValue sit together here, but the order is the same as elsewhere:
        // handler first, value second.
        flyingAnimalLimit.SetValue(GameParameter.flyingAnimalLowerLimit, GameParameter.flyingAnimalUpperLimit);
        flyingAnimalHeight.SetValue(GameParameter.flyingAnimalLowerHeight, GameParameter.flyingAnimalUpperHeight);
        flyingAnimalCycleChange.SetValue(GameParameter.flyingAnimalCycleChange);

        // 飞行动物速度与距离
        owlSpeed.onValueChanged += OnOwlSpeedChanged;
        // Owl, green dragon and ghost each have a speed and a distance handler, all parsing
        // floats.
        owlDistance.onValueChanged += OnOwlDistanceChanged;
        greenDragonSpeed.onValueChanged += OnGreenDragonSpeedChanged;
        greenDragonDistance.onValueChanged += OnGreenDragonDistanceChanged;
        ghostSpeed.onValueChanged += OnGhostSpeedChanged;
        ghostDistance.onValueChanged += OnGhostDistanceChanged;

        // Fills each widget with the current float value.
        owlSpeed.SetValue(GameParameter.owlSpeed);
        owlDistance.SetValue(GameParameter.owlDistance);
        greenDragonSpeed.SetValue(GameParameter.greenDragonSpeed);
        greenDragonDistance.SetValue(GameParameter.greenDragonDistance);
        ghostSpeed.SetValue(GameParameter.ghostSpeed);
        ghostDistance.SetValue(GameParameter.ghostDistance);

        // 地面动物出现频率
        landAnimalLimit.onValueChanged += OnLandAnimalLimitChanged;
        // The land cycle change is parsed as an int.
        landAnimalCycleChange.onValueChanged += OnLandAnimalCycleChangeChanged;

        // Count range only; land animals have no height widget.
        landAnimalLimit.SetValue(GameParameter.landAnimalLowerLimit, GameParameter.landAnimalUpperLimit);
        landAnimalCycleChange.SetValue(GameParameter.landAnimalCycleChange);

        // 地面动物速度
        mammothSpeed.onValueChanged += OnMammothSpeedChanged;
        // Each speed widget writes only its own GameParameter field.
        tyrannosaurusSpeed.onValueChanged += OnTyrannosaurusSpeedChanged;
        brachiosaurusSpeed.onValueChanged += OnBrachiosaurusSpeedChanged;

        // Shows the loaded speeds.
        mammothSpeed.SetValue(GameParameter.mammothSpeed);
        tyrannosaurusSpeed.SetValue(GameParameter.tyrannosaurusSpeed);
        brachiosaurusSpeed.SetValue(GameParameter.brachiosaurusSpeed);

        // 空中元素
        skyElementLimit.onValueChanged += OnSkyElementLimitChanged;
        // Sky element height is a float range; count and cycle change end up in ints.
        skyElementHeight.onValueChanged += OnSkyElementHeightChanged;
        skyElementCycleChange.onValueChanged += OnSkyElementCycleChangeChanged;

        // Filled as min then max.
        skyElementLimit.SetValue(GameParameter.skyElementLowerLimit, GameParameter.skyElementUpperLimit);
        skyElementHeight.SetValue(GameParameter.skyElementLowerHeight, GameParameter.skyElementUpperHeight);
        skyElementCycleChange.SetValue(GameParameter.skyElementCycleChange);

        // 空中元素速度
        blackCloudSpeed.onValueChanged += OnBlackCloudSpeedChanged;
        // Two float speeds, wired like the land animal speeds.
        yellowCloudSpeed.onValueChanged += OnYellowCloudSpeedChanged;

        blackCloudSpeed.SetValue(GameParameter.blackCloudSpeed);
        yellowCloudSpeed.SetValue(GameParameter.yellowCloudSpeed);

        // 冲刺与Combo
        sprintDistance.onValueChanged += OnSprintDistanceChanged;
        // The sprint and combo handlers write directly into GameParameter, so a changed value is
        // in memory before OK is pressed.
        sprintSpeed.onValueChanged += OnSprintSpeedChanged;
        // Parsed as a float.
        comboVelocityLowerLimit.onValueChanged += OnComboVelocityLowerLimitChanged;
        comboVelocityIncrease.onValueChanged += OnComboVelocityIncreaseChanged;
        // Parsed as an int; any other text is rejected.
        comboBuffLayer.onValueChanged += OnComboBuffLayerChanged;

        // Shows the loaded sprint and combo values.
        sprintDistance.SetValue(GameParameter.sprintDistance);
        sprintSpeed.SetValue(GameParameter.sprintSpeed);
        comboVelocityLowerLimit.SetValue(GameParameter.comboVelocityLowerLimit);
        comboVelocityIncrease.SetValue(GameParameter.comboVelocityIncrease);
        comboBuffLayer.SetValue(GameParameter.comboBuffLayer);

        // 其他参数
        cycle.onValueChanged += OnCycleChanged;
        // Writes PlayerControl.offsetRange rather than a GameParameter field.
        clickOffset.onValueChanged += OnClickOffsetChanged;
        enterCavernDistance.onValueChanged += OnEnterCavernDistanceChanged;
        enterDesertDistance.onValueChanged += OnEnterDesertDistanceChanged;
        pursuerSpeed.onValueChanged += OnPursuerSpeedChanged;
        pursuerInitialDistance.onValueChanged += OnPursuerInitialDistanceChanged;
        // Parsed as an int.
        aiCount.onValueChanged += OnAICountChanged;

        cycle.SetValue(GameParameter.cycle);
        // Reads PlayerControl.offsetRange, which LoadParameter restored from the "clickOffset"
        // key.
        clickOffset.SetValue(PlayerControl.offsetRange);
        enterCavernDistance.SetValue(GameParameter.enterCavernDistance);
        enterDesertDistance.SetValue(GameParameter.enterDesertDistance);
        pursuerSpeed.SetValue(GameParameter.pursuerSpeed);
        pursuerInitialDistance.SetValue(GameParameter.pursuerInitialDistance);
        // Last widget filled; after this every widget reflects the current statics.
        aiCount.SetValue(GameParameter.aiCount);
        #endregion
    }

    /// <summary>
    /// 确定按钮点击
    /// </summary>
    private void OnOkButtonOnClick()
    {
        // 保存参数
        SaveParameter();

        // Runs after SaveParameter has returned, so the PlayerPrefs write has already happened
        // when the UI closes.
        UIManager.instance.CloseUI();

        // Regenerates the map through the GameManager singleton's mapCreater, at a point where the
        // statics already hold the edited values.
        GameManager.instance.mapCreater.Recreate();
    }

    /// <summary>
    /// 重置按钮点击
    /// </summary>
    private void OnResetButtonOnClick()
    {
        // 删除所有键值对
        PlayerPrefs.DeleteAll();
        // 保存设置
        PlayerPrefs.Save();
        // 退出游戏
        Application.Quit();
    }

    //=================================================事件

    /// <summary>
    /// 建筑间距值改变
    /// </summary>
    private void OnBuildingDistanceChanged(float min, float max)
    {
        // Both ends are copied as reported; this handler does not compare them, so whatever order
        // the widget allows is what is stored.
        GameParameter.buildingMinDistance = min;
        GameParameter.buildingMaxDistance = max;
    }

    /// <summary>
    /// 建筑间距增量
    /// </summary>
    private void OnBuildingDistanceIncreaseChanged(float min, float max)
    {
        // Writes the spacing increase pair used by map generation; the change takes effect in
        // memory at once.
        GameParameter.minDistanceIncrease = min;
        GameParameter.maxDistanceIncrease = max;
    }

    /// <summary>
    /// 建筑间距上限
    /// </summary>
    private void OnBuildingDistanceUpperLimitChanged(float min, float max)
    {
        // Same pattern for the spacing upper limit pair.
        GameParameter.minDistanceUpperLimit = min;
        GameParameter.maxDistanceUpperLimit = max;
    }

    /// <summary>
    /// 树木宽度值改变
    /// </summary>
    private void OnTreeWidthChanged(float min, float max)
    {
        // Tree width is stored as two floats with no rounding.
        GameParameter.treeMinWidth = min;
        GameParameter.treeMaxWidth = max;
    }

    /// <summary>
    /// 树木高度值改变
    /// </summary>
    private void OnTreeHeightChanged(float min, float max)
    {
        // Tree height, the same float pair pattern.
        GameParameter.treeMinHeight = min;
        GameParameter.treeMaxHeight = max;
    }

    /// <summary>
    /// 亭子层数值改变
    /// </summary>
    private void OnGueriteStoreyChanged(float min, float max)
    {
        // The (int) cast truncates toward zero: a reported 3.7 stores 3, and -0.5 stores 0. A
        // widget showing 2.9 to 4.2 therefore stores storeys 2 to 4.
        GameParameter.gueriteMinStorey = (int)min;
        GameParameter.gueriteMaxStorey = (int)max;
    }

    /// <summary>
    /// 亭子缩放值改变
    /// </summary>
    private void OnGueriteScaleChanged(float min, float max)
    {
        // Guerite scale keeps the exact float values.
        GameParameter.gueriteMinScale = min;
        GameParameter.gueriteMaxScale = max;
    }

    /// <summary>
    /// 仙人掌高度值改变
    /// </summary>
    private void OnCactusHeightChanged(float min, float max)
    {
        // Cactus height stored as reported.
        GameParameter.cactusMinHeight = min;
        GameParameter.cactusMaxHeight = max;
    }

    /// <summary>
    /// 仙人掌缩放值改变
    /// </summary>
    private void OnCactusScaleChanged(float min, float max)
    {
        // Cactus scale stored as reported.
        GameParameter.cactusMinScale = min;
        GameParameter.cactusMaxScale = max;
    }



    /// <summary>
    /// 金币数量值改变
    /// </summary>
    private void OnCoinLimitChanged(float min, float max)
    {
        // Counts are truncated the same way as storeys: a reported 5.8 becomes 5 coins.
        GameParameter.coinLowerLimit = (int)min;
        GameParameter.coinUpperLimit = (int)max;
    }

    /// <summary>
    /// 金币高度值改变
    /// </summary>
    private void OnCoinHeightChanged(float min, float max)
    {
        // Coin heights keep their fractions.
        GameParameter.coinLowerHeight = min;
        GameParameter.coinUpperHeight = max;
    }



    /// <summary>
    /// 子弹数量值更改
    /// </summary>
    private void OnBulletLimitChanged(float min, float max)
    {
        // Truncates both ends to int: a reported 1.5 to 3.99 stores 1 and 3.
        GameParameter.bulletLowerLimit = (int)min;
        GameParameter.bulletUpperLimit = (int)max;
    }

    /// <summary>
    /// 子弹高度值更改
    /// </summary>
    private void OnBulletHeightChanged(float min, float max)
    {
        // Bullet heights stay floats.
        GameParameter.bulletLowerHeight = min;
        GameParameter.bulletUpperHeight = max;
    }

    /// <summary>
    /// 子弹周期变化更改
    /// </summary>
    private void OnBulletCycleChangeChanged(string s)
    {
        // int.Parse accepts only whole-number text; "3" stores 3, while "3.0", an empty string or
        // a value beyond the int range throws, and bulletCycleChange keeps its earlier value.
        GameParameter.bulletCycleChange = int.Parse(s);
    }

    /// <summary>
    /// 子弹速度更改
    /// </summary>
    private void OnBulletSpeedChanged(string s)
    {
        // float.Parse reads the text using the current culture, so which decimal separator is
        // accepted depends on the system's locale; text it cannot parse throws, and bulletSpeed
        // stays as it was.
        GameParameter.bulletSpeed = float.Parse(s);
    }

    /// <summary>
    /// 子弹警示时间更改
    /// </summary>
    private void OnBulletWarnningTimeChanged(string s)
    {
        // Parsed as a float under the same culture rules as bullet speed.
        GameParameter.bulletWarnningTime = float.Parse(s);
    }



    /// <summary>
    /// 辣椒数量更改
    /// </summary>
    private void OnPepperLimitChanged(float min, float max)
    {
        // Truncates reported counts to int, e.g. 2.5 to 6.5 stores 2 and 6.
        GameParameter.pepperLowerLimit = (int)min;
        GameParameter.pepperUpperLimit = (int)max;
    }

    /// <summary>
    /// 辣椒高度更改
    /// </summary>
    private void OnPepperHeightChanged(float min, float max)
    {
        // Heights are kept as floats.
        GameParameter.pepperLowerHeight = min;
        GameParameter.pepperUpperHeight = max;
    }

    /// <summary>
    /// 辣椒周期变化更改
    /// </summary>
    private void OnPepperCycleChangeChanged(string s)
    {
        // Whole-number text only; "4" stores 4.
        GameParameter.pepperCycleChange = int.Parse(s);
    }



    /// <summary>
    /// 飞行动物数量更改
    /// </summary>
    private void OnFlyingAnimalLimitChanged(float min, float max)
    {
        // Same truncation as the other count ranges.
        GameParameter.flyingAnimalLowerLimit = (int)min;
        GameParameter.flyingAnimalUpperLimit = (int)max;
    }
    
    /// <summary>
    /// 飞行动物高度更改
    /// </summary>
    private void OnFlyingAnimalHeightChanged(float min, float max)
    {
        // Float heights, copied as reported.
        GameParameter.flyingAnimalLowerHeight = min;
        GameParameter.flyingAnimalUpperHeight = max;
    }

    /// <summary>
    /// 飞行动物周期变化更改
    /// </summary>
    private void OnFlyingAnimalCycleChangeChanged(string s)
    {
        // int.Parse of the widget text; a failed parse leaves the previous value in place.
        GameParameter.flyingAnimalCycleChange = int.Parse(s);
    }



    /// <summary>
    /// 猫头鹰速度更改
    /// </summary>
    private void OnOwlSpeedChanged(string s)
    {
        // Each speed or distance handler parses a float from the text and replaces the matching
        // field.
        GameParameter.owlSpeed = float.Parse(s);
    }

    /// <summary>
    /// 猫头鹰距离更改
    /// </summary>
    private void OnOwlDistanceChanged(string s)
    {
        // Owl distance, float parse.
        GameParameter.owlDistance = float.Parse(s);
    }

    /// <summary>
    /// 绿龙速度更改
    /// </summary>
    private void OnGreenDragonSpeedChanged(string s)
    {
        // Green dragon speed, float parse.
        GameParameter.greenDragonSpeed = float.Parse(s);
    }

    /// <summary>
    /// 绿龙距离更改
    /// </summary>
    private void OnGreenDragonDistanceChanged(string s)
    {
        // Green dragon distance, float parse.
        GameParameter.greenDragonDistance = float.Parse(s);
    }

    /// <summary>
    /// 幽灵速度更改
    /// </summary>
    private void OnGhostSpeedChanged(string s)
    {
        // Ghost speed, float parse.
        GameParameter.ghostSpeed = float.Parse(s);
    }

    /// <summary>
    /// 幽灵距离更改
    /// </summary>
    private void OnGhostDistanceChanged(string s)
    {
        // Ghost distance, float parse.
        GameParameter.ghostDistance = float.Parse(s);
    }



    /// <summary>
    /// 地面动物数量更改
    /// </summary>
    private void OnLandAnimalLimitChanged(float min, float max)
    {
        // Truncated to int like the other count ranges.
        GameParameter.landAnimalLowerLimit = (int)min;
        GameParameter.landAnimalUpperLimit = (int)max;
    }
    
    /// <summary>
    /// 地面动物周期变化更改
    /// </summary>
    private void OnLandAnimalCycleChangeChanged(string s)
    {
        // Whole-number text only.
        GameParameter.landAnimalCycleChange = int.Parse(s);
    }



    /// <summary>
    /// 猛犸象速度更改
    /// </summary>
    private void OnMammothSpeedChanged(string s)
    {
        // Float parse of the mammoth speed.
        GameParameter.mammothSpeed = float.Parse(s);
    }

    /// <summary>
    /// 霸王龙速度更改
    /// </summary>
    private void OnTyrannosaurusSpeedChanged(string s)
    {
        // Float parse of the tyrannosaurus speed.
        GameParameter.tyrannosaurusSpeed = float.Parse(s);
    }

    /// <summary>
    /// 腕龙速度更改
    /// </summary>
    private void OnBrachiosaurusSpeedChanged(string s)
    {
        // Float parse of the brachiosaurus speed.
        GameParameter.brachiosaurusSpeed = float.Parse(s);
    }

    /// <summary>
    /// 空中元素数量值更改
    /// </summary>
    private void OnSkyElementLimitChanged(float min, float max)
    {
        // Reported floats are truncated, e.g. 0.9 becomes 0.
        GameParameter.skyElementLowerLimit = (int)min;
        GameParameter.skyElementUpperLimit = (int)max;
    }

    /// <summary>
    /// 空中元素高度值更改
    /// </summary>
    private void OnSkyElementHeightChanged(float min, float max)
    {
        // Kept as floats.
        GameParameter.skyElementLowerHeight = min;
        GameParameter.skyElementUpperHeight = max;
    }

    /// <summary>
    /// 空中元素周期变化更改
    /// </summary>
    private void OnSkyElementCycleChangeChanged(string s)
    {
        // int.Parse; "2" stores 2, and "2.5" throws.
        GameParameter.skyElementCycleChange = int.Parse(s);
    }



    /// <summary>
    /// 黑云速度更改
    /// </summary>
    private void OnBlackCloudSpeedChanged(string s)
    {
        // Float parse.
        GameParameter.blackCloudSpeed = float.Parse(s);
    }

    /// <summary>
    /// 黄云速度更改
    /// </summary>
    private void OnYellowCloudSpeedChanged(string s)
    {
        // Float parse.
        GameParameter.yellowCloudSpeed = float.Parse(s);
    }



    /// <summary>
    /// 冲刺距离更改
    /// </summary>
    private void OnSprintDistanceChanged(string s)
    {
        // Float parse of the sprint distance.
        GameParameter.sprintDistance = float.Parse(s);
    }

    /// <summary>
    /// 冲刺速度更改
    /// </summary>
    private void OnSprintSpeedChanged(string s)
    {
        // Float parse of the sprint speed.
        GameParameter.sprintSpeed = float.Parse(s);
    }

    /// <summary>
    /// 冲刺生效最低速度更改
    /// </summary>
    private void OnComboVelocityLowerLimitChanged(string s)
    {
        // Float parse.
        GameParameter.comboVelocityLowerLimit = float.Parse(s);
    }

    /// <summary>
    /// 多层冲刺速度增益更改
    /// </summary>
    private void OnComboVelocityIncreaseChanged(string s)
    {
        // Float parse.
        GameParameter.comboVelocityIncrease = float.Parse(s);
    }

    /// <summary>
    /// 冲刺速度增益生效层数更改
    /// </summary>
    private void OnComboBuffLayerChanged(string s)
    {
        // int.Parse, so the combo layer count must be typed as a whole number.
        GameParameter.comboBuffLayer = int.Parse(s);
    }



    /// <summary>
    /// 基础速度更改
    /// </summary>
    private void OnCycleChanged(string s)
    {
        // Float parse; stored under the key "cycle".
        GameParameter.cycle = float.Parse(s);
    }

    /// <summary>
    /// 鼠标偏移量更改
    /// </summary>
    private void OnClickOffsetChanged(string s)
    {
        // Goes straight to PlayerControl.offsetRange; SaveParameter later stores this value under
        // "clickOffset".
        PlayerControl.offsetRange = float.Parse(s);
    }

    /// <summary>
    /// 进入洞穴距离更改
    /// </summary>
    private void OnEnterCavernDistanceChanged(string s)
    {
        // Float parse.
        GameParameter.enterCavernDistance = float.Parse(s);
    }

    /// <summary>
    /// 进入沙漠距离更改
    /// </summary>
    private void OnEnterDesertDistanceChanged(string s)
    {
        // Float parse.
        GameParameter.enterDesertDistance = float.Parse(s);
    }

    /// <summary>
    /// 追赶者速度更改
    /// </summary>
    private void OnPursuerSpeedChanged(string s)
    {
        // Float parse.
        GameParameter.pursuerSpeed = float.Parse(s);
    }

    /// <summary>
    /// 追赶者初始距离更改
    /// </summary>
    private void OnPursuerInitialDistanceChanged(string s)
    {
        // Float parse.
        GameParameter.pursuerInitialDistance = float.Parse(s);
    }

    /// <summary>
    /// AI数量更改
    /// </summary>
    private void OnAICountChanged(string s)
    {
        // int.Parse; "3" stores 3.
        GameParameter.aiCount = int.Parse(s);
    }


    //=================================================方法

    /// <summary>
    /// 保存参数
    /// </summary>
    private void SaveParameter()
    {
        #region 保存参数到硬盘

        // 建筑间距相关
        PlayerPrefs.SetFloat("buildingMaxDistance", GameParameter.buildingMaxDistance);
        // Each key matches the GameParameter field name, except "clickOffset", and LoadParameter
        // reads the same keys. Changing a key on only one side leaves the saved value unread, and
        // the default is used instead. The order of the writes does not matter, because each key
        // is independent.
        PlayerPrefs.SetFloat("buildingMinDistance", GameParameter.buildingMinDistance);
        PlayerPrefs.SetFloat("maxDistanceIncrease", GameParameter.maxDistanceIncrease);
        PlayerPrefs.SetFloat("minDistanceIncrease", GameParameter.minDistanceIncrease);
        PlayerPrefs.SetFloat("maxDistanceUpperLimit", GameParameter.maxDistanceUpperLimit);
        PlayerPrefs.SetFloat("minDistanceUpperLimit", GameParameter.minDistanceUpperLimit);

        // 建筑大小相关
        PlayerPrefs.SetFloat("treeMinWidth", GameParameter.treeMinWidth);
        // Float values use SetFloat; the matching read in LoadParameter must use GetFloat.
        PlayerPrefs.SetFloat("treeMaxWidth", GameParameter.treeMaxWidth);
        PlayerPrefs.SetFloat("treeMinHeight", GameParameter.treeMinHeight);
        PlayerPrefs.SetFloat("treeMaxHeight", GameParameter.treeMaxHeight);
        // Storeys are written with SetInt and read back with GetInt; PlayerPrefs keeps int and
        // float entries apart, so a getter of the other type does not return this value.
        PlayerPrefs.SetInt("gueriteMinStorey", GameParameter.gueriteMinStorey);
        PlayerPrefs.SetInt("gueriteMaxStorey", GameParameter.gueriteMaxStorey);
        PlayerPrefs.SetFloat("gueriteMinScale", GameParameter.gueriteMinScale);
        PlayerPrefs.SetFloat("gueriteMaxScale", GameParameter.gueriteMaxScale);
        PlayerPrefs.SetFloat("cactusMinHeight", GameParameter.cactusMinHeight);
        PlayerPrefs.SetFloat("cactusMaxHeight", GameParameter.cactusMaxHeight);
        PlayerPrefs.SetFloat("cactusMinScale", GameParameter.cactusMinScale);
        PlayerPrefs.SetFloat("cactusMaxScale", GameParameter.cactusMaxScale);

        // 金币相关
        PlayerPrefs.SetInt("coinLowerLimit", GameParameter.coinLowerLimit);
        // Coin counts are ints, and coin heights below them are floats.
        PlayerPrefs.SetInt("coinUpperLimit", GameParameter.coinUpperLimit);
        PlayerPrefs.SetFloat("coinLowerHeight", GameParameter.coinLowerHeight);
        PlayerPrefs.SetFloat("coinUpperHeight", GameParameter.coinUpperHeight);

        // 子弹相关
        PlayerPrefs.SetInt("bulletUpperLimit", GameParameter.bulletUpperLimit);
        // The bullet lower and upper limits are both ints.
        PlayerPrefs.SetInt("bulletLowerLimit", GameParameter.bulletLowerLimit);
        PlayerPrefs.SetFloat("bulletUpperHeight", GameParameter.bulletUpperHeight);
        PlayerPrefs.SetFloat("bulletLowerHeight", GameParameter.bulletLowerHeight);
        // Stored as an int to match its int field.
        PlayerPrefs.SetInt("bulletCycleChange", GameParameter.bulletCycleChange);
        PlayerPrefs.SetFloat("bulletSpeed", GameParameter.bulletSpeed);
        PlayerPrefs.SetFloat("bulletWarnningTime", GameParameter.bulletWarnningTime);

        // 辣椒相关
        PlayerPrefs.SetInt("pepperUpperLimit", GameParameter.pepperUpperLimit);
        // Pepper counts and cycle change are ints; heights are floats.
        PlayerPrefs.SetInt("pepperLowerLimit", GameParameter.pepperLowerLimit);
        PlayerPrefs.SetFloat("pepperUpperHeight", GameParameter.pepperUpperHeight);
        PlayerPrefs.SetFloat("pepperLowerHeight", GameParameter.pepperLowerHeight);
        PlayerPrefs.SetInt("pepperCycleChange", GameParameter.pepperCycleChange);

        // 飞行动物相关
        PlayerPrefs.SetInt("flyingAnimalUpperLimit", GameParameter.flyingAnimalUpperLimit);
        // Same int/float split as the pepper group.
        PlayerPrefs.SetInt("flyingAnimalLowerLimit", GameParameter.flyingAnimalLowerLimit);
        PlayerPrefs.SetFloat("flyingAnimalUpperHeight", GameParameter.flyingAnimalUpperHeight);
        PlayerPrefs.SetFloat("flyingAnimalLowerHeight", GameParameter.flyingAnimalLowerHeight);
        PlayerPrefs.SetInt("flyingAnimalCycleChange", GameParameter.flyingAnimalCycleChange);

        // 飞行动物速度与距离
        PlayerPrefs.SetFloat("owlSpeed", GameParameter.owlSpeed);
        // All six flying animal speeds and distances are floats.
        PlayerPrefs.SetFloat("owlDistance", GameParameter.owlDistance);
        PlayerPrefs.SetFloat("greenDragonSpeed", GameParameter.greenDragonSpeed);
        PlayerPrefs.SetFloat("greenDragonDistance", GameParameter.greenDragonDistance);
        PlayerPrefs.SetFloat("ghostSpeed", GameParameter.ghostSpeed);
        PlayerPrefs.SetFloat("ghostDistance", GameParameter.ghostDistance);

        // 地面动物出现频率
        PlayerPrefs.SetInt("landAnimalLowerLimit", GameParameter.landAnimalLowerLimit);
        // Land animal counts and cycle change are ints.
        PlayerPrefs.SetInt("landAnimalUpperLimit", GameParameter.landAnimalUpperLimit);
        PlayerPrefs.SetInt("landAnimalCycleChange", GameParameter.landAnimalCycleChange);

        // 地面动物速度
        PlayerPrefs.SetFloat("mammothSpeed", GameParameter.mammothSpeed);
        // Floats.
        PlayerPrefs.SetFloat("tyrannosaurusSpeed", GameParameter.tyrannosaurusSpeed);
        PlayerPrefs.SetFloat("brachiosaurusSpeed", GameParameter.brachiosaurusSpeed);

        // 空中元素相关
        PlayerPrefs.SetInt("skyElementLowerLimit", GameParameter.skyElementLowerLimit);
        // Sky element counts and cycle change are ints; heights are floats.
        PlayerPrefs.SetInt("skyElementUpperLimit", GameParameter.skyElementUpperLimit);
        PlayerPrefs.SetFloat("skyElementLowerHeight", GameParameter.skyElementLowerHeight);
        PlayerPrefs.SetFloat("skyElementUpperHeight", GameParameter.skyElementUpperHeight);
        PlayerPrefs.SetInt("skyElementCycleChange", GameParameter.skyElementCycleChange);

        // 空中元素速度
        PlayerPrefs.SetFloat("blackCloudSpeed", GameParameter.blackCloudSpeed);
        // Float.
        PlayerPrefs.SetFloat("yellowCloudSpeed", GameParameter.yellowCloudSpeed);

        // 冲刺与Combo
        PlayerPrefs.SetFloat("sprintDistance", GameParameter.sprintDistance);
        // Sprint values are floats; comboBuffLayer below is the int in this group.
        PlayerPrefs.SetFloat("sprintSpeed", GameParameter.sprintSpeed);
        PlayerPrefs.SetFloat("comboVelocityIncrease", GameParameter.comboVelocityIncrease);
        PlayerPrefs.SetInt("comboBuffLayer", GameParameter.comboBuffLayer);
        PlayerPrefs.SetFloat("comboVelocityLowerLimit", GameParameter.comboVelocityLowerLimit);

        // 其他参数
        PlayerPrefs.SetFloat("cycle", GameParameter.cycle);
        // Stores PlayerControl.offsetRange under "clickOffset", the one key that does not match a
        // field name.
        PlayerPrefs.SetFloat("clickOffset", PlayerControl.offsetRange);
        PlayerPrefs.SetFloat("enterCavernDistance", GameParameter.enterCavernDistance);
        PlayerPrefs.SetFloat("enterDesertDistance", GameParameter.enterDesertDistance);
        PlayerPrefs.SetFloat("pursuerSpeed", GameParameter.pursuerSpeed);
        PlayerPrefs.SetFloat("pursuerInitialDistance", GameParameter.pursuerInitialDistance);
        // Last int write; the Save call that follows writes all the queued values to storage.
        PlayerPrefs.SetInt("aiCount", GameParameter.aiCount);

        // 保存设置
        PlayerPrefs.Save();

        #endregion
    }

    /// <summary>
    /// 加载参数
    /// </summary>
    public static void LoadParameter()
    {
        #region 从硬盘加载参数

        // 建筑间距相关
        GameParameter.buildingMaxDistance = PlayerPrefs.GetFloat("buildingMaxDistance",
            GameParameter.buildingMaxDistance);
        // Each read passes the field's current value as the default, so a key that was never
        // saved, or was removed by the reset button, leaves the field unchanged. For example,
        // after a reset buildingMinDistance keeps GameParameter's starting value. Because the
        // method is static and public, other code can call it without an instance; Start here
        // calls it as well.
        GameParameter.buildingMinDistance = PlayerPrefs.GetFloat("buildingMinDistance",
            GameParameter.buildingMinDistance);
        GameParameter.maxDistanceIncrease = PlayerPrefs.GetFloat("maxDistanceIncrease",
            GameParameter.maxDistanceIncrease);
        GameParameter.minDistanceIncrease = PlayerPrefs.GetFloat("minDistanceIncrease",
            GameParameter.minDistanceIncrease);
        GameParameter.maxDistanceUpperLimit = PlayerPrefs.GetFloat("maxDistanceUpperLimit",
            GameParameter.maxDistanceUpperLimit);
        GameParameter.minDistanceUpperLimit = PlayerPrefs.GetFloat("minDistanceUpperLimit",
            GameParameter.minDistanceUpperLimit);

        // 建筑大小相关
        GameParameter.treeMinWidth = PlayerPrefs.GetFloat("treeMinWidth",
            GameParameter.treeMinWidth);
        // Floats read with GetFloat to match the SetFloat writes.
        GameParameter.treeMaxWidth = PlayerPrefs.GetFloat("treeMaxWidth",
            GameParameter.treeMaxWidth);
        GameParameter.treeMinHeight = PlayerPrefs.GetFloat("treeMinHeight",
            GameParameter.treeMinHeight);
        GameParameter.treeMaxHeight = PlayerPrefs.GetFloat("treeMaxHeight",
            GameParameter.treeMaxHeight);
        // Read with GetInt to match the SetInt write; the default is the current int value.
        GameParameter.gueriteMinStorey = PlayerPrefs.GetInt("gueriteMinStorey",
            GameParameter.gueriteMinStorey);
        GameParameter.gueriteMaxStorey = PlayerPrefs.GetInt("gueriteMaxStorey",
            GameParameter.gueriteMaxStorey);
        GameParameter.gueriteMinScale = PlayerPrefs.GetFloat("gueriteMinScale",
            GameParameter.gueriteMinScale);
        GameParameter.gueriteMaxScale = PlayerPrefs.GetFloat("gueriteMaxScale",
            GameParameter.gueriteMaxScale);
        GameParameter.cactusMinHeight = PlayerPrefs.GetFloat("cactusMinHeight",
            GameParameter.cactusMinHeight);
        GameParameter.cactusMaxHeight = PlayerPrefs.GetFloat("cactusMaxHeight",
            GameParameter.cactusMaxHeight);
        GameParameter.cactusMinScale = PlayerPrefs.GetFloat("cactusMinScale",
            GameParameter.cactusMinScale);
        // Last of the size settings.
        GameParameter.cactusMaxScale = PlayerPrefs.GetFloat("cactusMaxScale",
            GameParameter.cactusMaxScale);

        // 金币相关
        GameParameter.coinLowerLimit = PlayerPrefs.GetInt("coinLowerLimit",
            GameParameter.coinLowerLimit);
        // Coin counts are read as ints.
        GameParameter.coinUpperLimit = PlayerPrefs.GetInt("coinUpperLimit",
            GameParameter.coinUpperLimit);
        GameParameter.coinLowerHeight = PlayerPrefs.GetFloat("coinLowerHeight",
            GameParameter.coinLowerHeight);
        GameParameter.coinUpperHeight = PlayerPrefs.GetFloat("coinUpperHeight",
            GameParameter.coinUpperHeight);

        // 子弹相关
        GameParameter.bulletUpperLimit = PlayerPrefs.GetInt("bulletUpperLimit",
            GameParameter.bulletUpperLimit);
        // Bullet counts are read as ints, and the other bullet settings as floats except for cycle
        // change.
        GameParameter.bulletLowerLimit = PlayerPrefs.GetInt("bulletLowerLimit",
            GameParameter.bulletLowerLimit);
        GameParameter.bulletUpperHeight = PlayerPrefs.GetFloat("bulletUpperHeight",
            GameParameter.bulletUpperHeight);
        GameParameter.bulletLowerHeight = PlayerPrefs.GetFloat("bulletLowerHeight",
            GameParameter.bulletLowerHeight);
        // int read for the cycle change.
        GameParameter.bulletCycleChange = PlayerPrefs.GetInt("bulletCycleChange",
            GameParameter.bulletCycleChange);
        GameParameter.bulletSpeed = PlayerPrefs.GetFloat("bulletSpeed",
            GameParameter.bulletSpeed);
        GameParameter.bulletWarnningTime = PlayerPrefs.GetFloat("bulletWarnningTime",
            GameParameter.bulletWarnningTime);

        // 辣椒相关
        GameParameter.pepperUpperLimit = PlayerPrefs.GetInt("pepperUpperLimit",
            GameParameter.pepperUpperLimit);
        // Pepper values use the same int/float split as in SaveParameter.
        GameParameter.pepperLowerLimit = PlayerPrefs.GetInt("pepperLowerLimit",
            GameParameter.pepperLowerLimit);
        GameParameter.pepperUpperHeight = PlayerPrefs.GetFloat("pepperUpperHeight",
            GameParameter.pepperUpperHeight);
        GameParameter.pepperLowerHeight = PlayerPrefs.GetFloat("pepperLowerHeight",
            GameParameter.pepperLowerHeight);
        GameParameter.pepperCycleChange = PlayerPrefs.GetInt("pepperCycleChange",
            GameParameter.pepperCycleChange);

        // 飞行生物相关
        GameParameter.flyingAnimalUpperLimit = PlayerPrefs.GetInt("flyingAnimalUpperLimit",
            GameParameter.flyingAnimalUpperLimit);
        // Flying animal counts are read as ints.
        GameParameter.flyingAnimalLowerLimit = PlayerPrefs.GetInt("flyingAnimalLowerLimit",
            GameParameter.flyingAnimalLowerLimit);
        GameParameter.flyingAnimalUpperHeight = PlayerPrefs.GetFloat("flyingAnimalUpperHeight",
            GameParameter.flyingAnimalUpperHeight);
        GameParameter.flyingAnimalLowerHeight = PlayerPrefs.GetFloat("flyingAnimalLowerHeight",
            GameParameter.flyingAnimalLowerHeight);
        // Cycle change read as int.
        GameParameter.flyingAnimalCycleChange = PlayerPrefs.GetInt("flyingAnimalCycleChange",
            GameParameter.flyingAnimalCycleChange);

        // 飞行动物速度与距离
        GameParameter.owlSpeed = PlayerPrefs.GetFloat("owlSpeed",
            GameParameter.owlSpeed);
        // Float reads with the current values as defaults.
        GameParameter.owlDistance = PlayerPrefs.GetFloat("owlDistance",
            GameParameter.owlDistance);
        GameParameter.greenDragonSpeed = PlayerPrefs.GetFloat("greenDragonSpeed",
            GameParameter.greenDragonSpeed);
        GameParameter.greenDragonDistance = PlayerPrefs.GetFloat("greenDragonDistance",
            GameParameter.greenDragonDistance);
        GameParameter.ghostSpeed = PlayerPrefs.GetFloat("ghostSpeed",
            GameParameter.ghostSpeed);
        GameParameter.ghostDistance = PlayerPrefs.GetFloat("ghostDistance",
            GameParameter.ghostDistance);

        // 地面动物相关
        GameParameter.landAnimalLowerLimit = PlayerPrefs.GetInt("landAnimalLowerLimit",
            GameParameter.landAnimalLowerLimit);
        // Land animal counts and cycle change are read as ints.
        GameParameter.landAnimalUpperLimit = PlayerPrefs.GetInt("landAnimalUpperLimit",
            GameParameter.landAnimalUpperLimit);
        GameParameter.landAnimalCycleChange = PlayerPrefs.GetInt("landAnimalCycleChange",
            GameParameter.landAnimalCycleChange);

        // 地面动物速度
        GameParameter.mammothSpeed = PlayerPrefs.GetFloat("mammothSpeed",
            GameParameter.mammothSpeed);
        // Float speeds.
        GameParameter.tyrannosaurusSpeed = PlayerPrefs.GetFloat("tyrannosaurusSpeed",
            GameParameter.tyrannosaurusSpeed);
        GameParameter.brachiosaurusSpeed = PlayerPrefs.GetFloat("brachiosaurusSpeed",
            GameParameter.brachiosaurusSpeed);

        // 空中元素相关
        GameParameter.skyElementLowerLimit = PlayerPrefs.GetInt("skyElementLowerLimit",
            GameParameter.skyElementLowerLimit);
        // Sky element counts are read as ints.
        GameParameter.skyElementUpperLimit = PlayerPrefs.GetInt("skyElementUpperLimit",
            GameParameter.skyElementUpperLimit);
        GameParameter.skyElementLowerHeight = PlayerPrefs.GetFloat("skyElementLowerHeight",
            GameParameter.skyElementLowerHeight);
        GameParameter.skyElementUpperHeight = PlayerPrefs.GetFloat("skyElementUpperHeight",
            GameParameter.skyElementUpperHeight);
        GameParameter.skyElementCycleChange = PlayerPrefs.GetInt("skyElementCycleChange",
            GameParameter.skyElementCycleChange);
        // The cloud speeds are read here, next to the sky element group.
        GameParameter.blackCloudSpeed = PlayerPrefs.GetFloat("blackCloudSpeed",
            GameParameter.blackCloudSpeed);
        GameParameter.yellowCloudSpeed = PlayerPrefs.GetFloat("yellowCloudSpeed",
            GameParameter.yellowCloudSpeed);

        // 冲刺与Combo
        GameParameter.sprintDistance = PlayerPrefs.GetFloat("sprintDistance",
            GameParameter.sprintDistance);
        // Sprint and combo floats, with comboBuffLayer read as an int.
        GameParameter.sprintSpeed = PlayerPrefs.GetFloat("sprintSpeed",
            GameParameter.sprintSpeed);
        GameParameter.comboVelocityIncrease = PlayerPrefs.GetFloat("comboVelocityIncrease",
            GameParameter.comboVelocityIncrease);
        GameParameter.comboBuffLayer = PlayerPrefs.GetInt("comboBuffLayer",
            GameParameter.comboBuffLayer);
        GameParameter.comboVelocityLowerLimit = PlayerPrefs.GetFloat("comboVelocityLowerLimit",
            GameParameter.comboVelocityLowerLimit);

        // 其他参数
        GameParameter.cycle = PlayerPrefs.GetFloat("cycle",
            GameParameter.cycle);
        // Restores PlayerControl.offsetRange from "clickOffset", the key SaveParameter uses for
        // it.
        PlayerControl.offsetRange = PlayerPrefs.GetFloat("clickOffset",
            PlayerControl.offsetRange);
        GameParameter.enterCavernDistance = PlayerPrefs.GetFloat("enterCavernDistance",
            GameParameter.enterCavernDistance);
        GameParameter.enterDesertDistance = PlayerPrefs.GetFloat("enterDesertDistance",
            GameParameter.enterDesertDistance);
        GameParameter.pursuerSpeed = PlayerPrefs.GetFloat("pursuerSpeed",
            GameParameter.pursuerSpeed);
        GameParameter.pursuerInitialDistance = PlayerPrefs.GetFloat("pursuerInitialDistance",
            GameParameter.pursuerInitialDistance);
        // Last read; every field now holds either its stored value or the value it had before the
        // call.
        GameParameter.aiCount = PlayerPrefs.GetInt("aiCount",
            GameParameter.aiCount);

        #endregion
    }
}
