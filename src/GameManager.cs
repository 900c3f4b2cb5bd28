/*
 * Coordinates a single run of the game: it loads configs and prefabs from Resources, spawns the
 * player, rope, pursuer and optional AI opponents, and keeps the run's state flags and score
 * counters. Setters on the counters push values to gameUI and raise events, so gameUI and
 * playerPhysx must be assigned before they are written. StartGame and RestartCallback both run
 * StartGameCorou, which waits for a click while isWaiting is set, spawns AI in AI mode, then sets
 * isGaming and raises onStart. Restart, Revive, ReturnToMainMenu and ReturnToShop rebuild the
 * player, map and pursuer and move the camera, and the camera callback decides what follows.
 * RefreshGameSave adds the run's counters to GameSave, so callers run it before zeroing those
 * counters.
 */
using System.Collections;
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using LayerMask = UnityEngine.LayerMask;

public class GameManager : MonoBehaviour
{
    private const string RolePath = "Role/";
    private const string RopePath = "Rope/";
    private const string OtherPaht = "Other/";
    private const string ConfigPath = "Config/";
    private const float RopeHeight = 10f;
    /// <summary>
    /// Lets the getter create at most one GameManager; once set, a null _instance is returned as
    /// null instead of spawning another.
    /// </summary>
    private static bool alreadyCreatedInstance = false;
    private static GameManager _instance;
    public static GameManager instance
    {
        get
        {
            if (_instance == null && alreadyCreatedInstance == false)
            {
                alreadyCreatedInstance = true;
                // _instance is assigned only here, so instance always refers to the GameObject
                // made by this getter.
                _instance = new GameObject("GameManager").AddComponent<GameManager>();
            }
            return _instance;
        }
    }

    [HideInInspector]
    public int playCount;
    public int maxCombo { get; private set; }

    public bool isGaming { get; private set; }
    public bool isDead { get; private set; }
    public bool isPause { get; private set; }
    public bool isWaiting { get; private set; }

    private bool _isTouchPursuer;
    public bool isTouchPursuer
    {
        get { return _isTouchPursuer; }
        // onTouchPursuer fires on every assignment of true, even when the flag was already true;
        // assigning false raises nothing.
        set
        {
            _isTouchPursuer = value;
            if (_isTouchPursuer && onTouchPursuer != null)
            {
                onTouchPursuer();
            }
        }
    }

    public RoleConfig roleConfig;
    public RopeConfig ropeConfig;
    public BGMSoundConfig bgmSoundConfig;

    public Rope rope;
    public GameUI gameUI;
    public Pursuer pursuer;
    public GameObject player;
    public Transform playerTrans;
    public MapCreater mapCreater;
    public PlayerPhysx playerPhysx;
    public PlayerJoint playerJoint;
    public PlayerControl playerControl;
    public CameraControl cameraControl;
    public PlayerAnimation playerAnimation;
    public PlayerAfterimage playerAfterimage;

    public event Action onStart;
    public event Action<bool> onPause;
    public event Action onRestart;
    public event Action onPlayerDeath;
    public event Action onReturnMenu;
    public event Action onRedrawMap;
    public event Action onSprintEnd;
    public event Action<int> onComboChanged;
    public event Action<int> onComboBuffChanged;
    public event Action<MapType> onSwitchMap;
    public event Action onTouchPursuer;

    public RoleItem roleItem { get; private set; }
    public RopeItem ropeItem { get; private set; }

    //当前距离
    private float _distance;
    public float distance
    {
        get { return _distance; }
        // Every write, including the reset to 0, is forwarded to gameUI.SetDistance.
        set
        {
            _distance = value;
            gameUI.SetDistance(value);
        }
    }

    //捡到的东西
    private int _specialThing;
    public int specialThing
    {
        get { return _specialThing; }
        // The stored count always changes, but the UI is left untouched while the player is in
        // SprintMotion.
        set
        {
            _specialThing = value;
            if (playerPhysx.motion != Motion.SprintMotion)
            {
                gameUI.SetSpecialThing(value);
            }
        }
    }

    //冲破的障碍
    private int _destroyObstacle;
    public int destroyObstacle
    {
        get { return _destroyObstacle; }
        set
        {
            _destroyObstacle = value;
        }
    }

    //当前所在地图类型
    private MapType _mapType;
    public MapType mapType
    {
        get { return _mapType; }
        set
        {
            // Equal values return early, so BGM and onSwitchMap react only to a real change of
            // map.
            if (_mapType == value)
            {
                return;
            }
            _mapType = value;
            // Music switches only during play; outside play the map type changes silently.
            if (isGaming)
            {
                PlayMapBGM(value);
            }
            if (onSwitchMap != null)
            {
                onSwitchMap(value);
            }
        }
    }

    //当前连击数
    private int _combo;
    public int combo
    {
        get { return _combo; }
        set
        {
            // An unchanged value returns before anything else, so neither the UI nor
            // onComboChanged sees repeated values.
            if (_combo == value)
            {
                return;
            }
            if (maxCombo < value)
            {
                maxCombo = value;
            }
            //吊落后的缓冲处理
            if (value <= 0 && _combo > 0) //假如下落
            {
                comboBuff--;//减少缓冲层数
            }
            else if (value > comboBuff) //假如下荡
            {
                comboBuff = value;//增加层数到和连击数相等
            }
            _combo = value;
            gameUI.ShowCombo(value);
            if (onComboChanged != null)
            {
                onComboChanged(value);
            }
        }
    }

    //连击缓冲
    private int _comboBuff;
    public int comboBuff
    {
        get { return _comboBuff; }
        set
        {
            Debug.Log("Combo Buff : " + value + "层");
            // Only the upper bound is clamped; the event fires on every assignment, even when the
            // clamped value is unchanged.
            _comboBuff = Mathf.Min(GameParameter.comboBuffLayer, value);
            if (onComboBuffChanged != null)
            {
                onComboBuffChanged(_comboBuff);
            }
        }
    }

    //当前连击带来的速度提升
    public float comboVelocity
    {
        // Linear in the buffer layers: comboBuff 2 gives twice
        // GameParameter.comboVelocityIncrease.
        get { return comboBuff * GameParameter.comboVelocityIncrease; }
    }

    //复活次数
    public int reviveTime { get; private set; }

    //最终链接的链接物
    public LinkableElement lastLinking { get; set; }

    //追击者的速度
    public float pursuerSpeed { get; set; }

    private GameObject playerPrefab;
    private GameObject pursuerPrefab;
    /// <summary>
    /// The pursuer GameObject that CreatePursuer destroys when it replaces the pursuer.
    /// </summary>
    private GameObject currPursuer;

    /// <summary>
    /// The pending StartGameCorou, kept so RestartCallback can stop it before starting another.
    /// </summary>
    private Coroutine coroutine;

    public bool isAIMode { get; set; }
    public AIControl[] ai { get; private set; }
    /// <summary>
    /// Next entry of ai that SwitchCamera will follow; equal to ai.Length means the next switch
    /// goes back to the player.
    /// </summary>
    private int cameraIndex;

    void Awake()
    {
        // Everything loaded here is needed by Start, since SetRole reads roleConfig and
        // CreatePursuer instantiates pursuerPrefab.
        roleConfig = Resources.Load<RoleConfig>(ConfigPath + "RoleConfig");
        ropeConfig = Resources.Load<RopeConfig>(ConfigPath + "RopeConfig");
        bgmSoundConfig = Resources.Load<BGMSoundConfig>(ConfigPath + "bgmSoundConfig");
        pursuerPrefab = Resources.Load<GameObject>(OtherPaht + "Pursuer");
    }

    void Start()
    {
        UIManager.instance.ShowUI("MainMenuUI");
        // SetRope runs first, so the rope already holds the saved item when SetRole's
        // PreparationDisplay displays it.
        SetRope(GameSave.instance.currentRope);
        SetRole(GameSave.instance.currentRole);
        mapCreater.InitializationCreate();
        if (GameSave.instance.firstEnter)
        {
            GameSave.instance.firstEnter = false;
            UIManager.instance.ShowUI("StartPromptUI");
        }
        //改变日期后，重置今日数据
        String today = DateTime.Now.ToShortDateString();
        // The saved date is compared as a string from ToShortDateString, which follows the current
        // culture's format.
        if (GameSave.instance.date != today)
        {
            GameSave.instance.todayBestDistance = 0;
            GameSave.instance.todayDeath = 0;
            GameSave.instance.todayDistance = 0;
            GameSave.instance.todaySpecialThing = 0;
            GameSave.instance.todayDestroyObstacle = 0;
        }
    }

    public void StartGame()
    {
        GameSave.instance.playNumber++;
        // Clearing isWaiting lets CheckClick end on its first check, so the first game starts
        // without a second click.
        isWaiting = false;
        coroutine = StartCoroutine(StartGameCorou());
        SoundManager.instance.PlayBGM(bgmSoundConfig.forest);
    }

    IEnumerator StartGameCorou()
    {
        // Blocks until CheckClick sees a click outside the UI; isGaming stays false during this
        // wait.
        yield return StartCoroutine(CheckClick());
        if (isAIMode)
        {
            gameUI.ShowFinding(true);
            yield return StartCoroutine(CreateAI());
            cameraControl.LerpMove();
            gameUI.ShowFinding(false);
            // AI runs add a countdown after all opponents are spawned, before the game flags are
            // set.
            yield return StartCoroutine(gameUI.Countdown());
        }
        else
        {
            if (!GameSave.instance.finishGuide)
            {
                UIManager.instance.ShowUI("GuideUI");
            }
            cameraControl.LerpMove();
        }
        CreatePursuer();

        //初始化变量
        coroutine = null;
        isGaming = true;
        isDead = false;
        isPause = false;
        // Physics resumes here, after the waiting and AI setup are over.
        Physx.Pause = false;

        if (onStart != null)
        {
            onStart();
        }
    }

    /// <summary>
    /// 创建AI
    /// </summary>
    /// <returns></returns>
    IEnumerator CreateAI()
    {
        ai = new AIControl[GameParameter.aiCount];
        for (int i = 0; i < GameParameter.aiCount; i++)
        {
            // Random.Range with ints excludes the upper bound, so each opponent appears after 2 or
            // 3 seconds.
            yield return new WaitForSeconds(Random.Range(2, 4));
            // Chooses a random role from roleConfig and loads its prefab from the AI folder with
            // the "AI" suffix on the prefab name.
            string roleName = roleConfig.data[Random.Range(0, roleConfig.data.Count)].prefabName + "AI";
            GameObject go = Instantiate(Resources.Load<GameObject>("AI/" + roleName));
            Transform role = go.transform.Find("Role");
            AIControl aiControl = role.GetComponent<AIControl>();
            Vector3 pos = aiControl.trans.position;
            // Each opponent is pushed further along z by its index: 5, 10, 15 and so on.
            pos.z += i * 5 + 5;
            aiControl.trans.position = pos;
            gameUI.CreateRoleInfo(aiControl);
            // Values 0, 1 and 2 are equally likely, giving an even split among Simple, Middle and
            // Hard.
            int level = Random.Range(0, 3);
            if (level == 0)
            {
                aiControl.level = AILevel.Simple;
            }
            else if (level == 1)
            {
                aiControl.level = AILevel.Middle;
            }
            else
            {
                aiControl.level = AILevel.Hard;
            }
            this.ai[i] = aiControl;
        }
    }

    void ClearAI()
    {
        if (ai == null)
        {
            return;
        }
        foreach (AIControl aiControl in ai)
        {
            // The AIControl sits on the child named "Role", so the parent of its transform is the
            // instantiated root that gets destroyed.
            Destroy(aiControl.trans.parent.gameObject);
        }
        ai = null;
        // Reset so the next SwitchCamera cycle starts from the first opponent.
        cameraIndex = 0;
        gameUI.DestroyRoleInfo();
    }

    IEnumerator CheckClick()
    {
        while (isWaiting)
        {
            // Polled once per frame; a press that lands on UI does not end the wait.
            if (InputUnified.GetMouseDown && !InputUnified.IsClickUI)
            {
                isWaiting = false;
            }
            yield return null;
        }
    }

    public void SwitchCamera()
    {
        if (ai == null)
        {
            return;
        }
        // With two opponents the camera goes ai[0], ai[1], then the player, then ai[0] again.
        if (cameraIndex == ai.Length)
        {
            cameraIndex = 0;
            cameraControl.player = playerControl;
        }
        else
        {
            cameraControl.player = ai[cameraIndex];
            cameraIndex++;
        }
    }
    #region PublicSetting

    public void SetRole(string roleName)
    {
        // Choosing the role that is already active returns early and keeps the current player
        // object.
        if (roleItem != null && roleName == roleItem.name)
        {
            return;
        }
        if (player != null)
        {
            Destroy(player);
        }
        roleItem = roleConfig.GetItemByName(roleName);
        // playerPrefab is cached so CreateNewPlayer can respawn the same role later.
        playerPrefab = Resources.Load<GameObject>(RolePath + roleItem.prefabName);
        player = Instantiate(playerPrefab, new Vector2(0, roleItem.originalY), Quaternion.identity);
        playerTrans = player.transform;
        // Camera, rope and map creator are all rebound to the new player, since the old one was
        // destroyed.
        cameraControl.player = player.GetComponent<PlayerControl>();
        rope.player = player.GetComponent<PlayerPhysx>();
        mapCreater.player = playerTrans;
        PreparationDisplay(0);
    }

    public void SetRope(string ropeName)
    {
        ropeItem = ropeConfig.GetItemByName(ropeName);
        rope.SetRope(ropeItem);
    }

    public void SetPause(bool pause)
    {
        if (isPause == pause)
        {
            return;
        }
        // Pausing is refused in AI mode.
        if (isAIMode)
        {
            //不能暂停
            return;
        }
        // Physx.Pause and isPause move together here, and onPause reports the new state.
        Physx.Pause = pause;
        isPause = pause;
        if (onPause != null)
        {
            onPause(pause);
        }
    }

    public void PlayerSprint(bool isStart)
    {
        if (isStart)
        {
            // A second start while already sprinting is ignored, so the effects are not stacked.
            if (playerPhysx.isSprinting)
            {
                return;
            }
            playerPhysx.DoSprintMotion();
            playerJoint.DoSprintMotion();
            playerAnimation.PlaySprint();
            gameUI.DestroyWarning();
            mapCreater.DestroyBullet();
            cameraControl.SetEffectCamera(true);
            if (!isAIMode)
            {
                // Outside AI mode the sprint sets isPause directly, without touching Physx.Pause
                // or raising onPause; the end branch reads this flag to know whether to turn the
                // effect camera off.
                isPause = true;
            }
        }
        else
        {
            gameUI.ShowSprintButton(false);
            playerAnimation.StopAniamtion();
            playerPhysx.DoProjectileMotion();
            playerJoint.DoProjectileMotion();
            if (isPause)
            {
                isPause = false;
                cameraControl.SetEffectCamera(false);
            }
            if (onSprintEnd != null)
            {
                onSprintEnd();
            }
        }
    }

    #endregion

    #region PublicFuction

    void CreateNewPlayer()
    {
        if (player != null)
        {
            Destroy(player);
        }
        // Respawns from the prefab cached by the last SetRole at x 0 and the role's originalY
        // height.
        player = Instantiate(playerPrefab, new Vector2(0, roleItem.originalY), Quaternion.identity);
        playerTrans = player.transform;
        cameraControl.player = player.GetComponent<PlayerControl>();
        // The rope is broken before it is bound to the new PlayerPhysx.
        rope.Break();
        rope.player = player.GetComponent<PlayerPhysx>();
        mapCreater.player = playerTrans;

        isDead = false;
    }

    public void CreatePursuer()
    {
        //如果现在已经存在追逐者，且追逐者距离玩家在指定距离后，将不会生成新的
        if (pursuer != null)
        {
            // Example: with pursuerInitialDistance 20 and the player at x 100, a pursuer at x 75
            // is kept, while one at x 85 is replaced by a new one at x 80.
            if (playerTrans.position.x - pursuer.trans.position.x >= GameParameter.pursuerInitialDistance)
            {
                return;
            }
        }
        if (pursuer != null)
        {
            Destroy(currPursuer);
        }
        Vector3 pos = playerTrans.position;
        pos.x -= GameParameter.pursuerInitialDistance;
        currPursuer = Instantiate(pursuerPrefab, pos, Quaternion.identity);
        pursuer = currPursuer.GetComponent<Pursuer>();
    }

    public void PreparationDisplay(float xPos)
    {
        // The rope is displayed at height RopeHeight (10) above the given x.
        rope.DisplayRope(new Vector2(xPos, RopeHeight));
    }

    void CreateNewMap()
    {
        mapCreater.Recreate();
    }

    public void Restart()
    {
        // The tombstone uses the dead player's position, so it has to be placed before
        // CreateNewPlayer replaces that object.
        if (isDead)
        {
            mapCreater.CreateTombstone(player.transform.position.x);
        }
        if (isAIMode)
        {
            ClearAI();
        }
        isPause = true;
        // In AI mode isWaiting is false, so the next StartGameCorou skips the click wait.
        isWaiting = !isAIMode;
        isTouchPursuer = false;
        mapType = MapType.Forest;
        // Adds the finished run to the saved totals while the counters still hold its values.
        RefreshGameSave();
        combo = 0;
        maxCombo = 0;
        distance = 0;
        comboBuff = 0;
        reviveTime = 0;
        specialThing = 0;
        destroyObstacle = 0;
        ClearAI();
        CreateNewPlayer();
        CreateNewMap();
        CreatePursuer();
        gameUI.ShowCoin(false);
        gameUI.DestroyWarning();
        gameUI.ResetDistanceBar();
        PreparationDisplay(0);
        // Once the camera reaches the rope origin, RestartCallback starts the next run.
        cameraControl.CameraToPlayerPos(rope.origin, RestartCallback);
        if (onRestart != null)
        {
            onRestart();
        }
    }

    /**
     * 复活
     */
    public void Revive()
    {
        // Unlike Restart, a revive keeps distance, combo and the other counters and only counts
        // the revive.
        reviveTime++;
        isPause = true;
        isWaiting = true;
        isTouchPursuer = false;

        //determine the location of revive
        Vector3 fromPos = player.transform.position;
        // The ray starts at height 5 above the player's current x and looks for linkable objects.
        fromPos.y = 5;
        // Builds a one-bit mask for the "Linkable" layer by shifting 1 by its layer index.
        LayerMask mask = 1 << LayerMask.NameToLayer("Linkable");
        // Casts right for up to 100 units; the first linkable object hit becomes the respawn x.
        RaycastHit2D ray = Physics2D.Raycast(fromPos, new Vector2(1f, 0), 100f, mask);
        //前方没有可连接物时在原地复活
        float originPosX = ray.transform != null ? ray.transform.position.x : fromPos.x;

        CreateNewPlayer();
        Vector2 pos = new Vector2(originPosX, roleItem.originalY);
        // The new player is moved after CreateNewPlayer, which always spawns it at x 0.
        player.transform.position = pos;
        gameUI.ShowCoin(false);
        gameUI.DestroyWarning();
        mapCreater.DestroyBullet();
        PreparationDisplay(originPosX);
        cameraControl.CameraToPlayerPos(rope.origin, RestartCallback);
        CreatePursuer();
        gameUI.RefreshDistanceBar();
    }

    /**
     * 返回主菜单按钮
     */
    public void ReturnToMainMenu()
    {
        isPause = true;
        isWaiting = true;
        isTouchPursuer = false;
        if (isDead)
        {
            mapCreater.CreateTombstone(player.transform.position.x);
        }
        // A tryout role still equipped on return is swapped back to the named default role, and
        // its tryout state is cleared.
        if (ShopUI.tryoutRole != null && GameSave.instance.currentRole == ShopUI.tryoutRole.name)
        {
            SetRole("隔壁的泰山");
            ShopUI.tryoutRole = null;
            ShopUI.tryoutRoleObtained = false;
            GameSave.instance.currentRole = "隔壁的泰山";
        }
        // The same revert for a tryout rope, back to the named default rope.
        if (ShopUI.tryoutRope != null && GameSave.instance.currentRope == ShopUI.tryoutRope.name)
        {
            SetRope("爱情的藤蔓");
            ShopUI.tryoutRope = null;
            ShopUI.tryoutRopeObtained = false;
            GameSave.instance.currentRope = "爱情的藤蔓";
        }
        ClearAI();
        RefreshGameSave();
        CreateNewPlayer();
        CreateNewMap();
        CreatePursuer();
        PreparationDisplay(0);
        // ReturnMainMenuCallback clears the game flags only after the camera has reached the menu
        // position.
        cameraControl.CameraToMenuPos(ReturnMainMenuCallback);
        combo = 0;
        maxCombo = 0;
        distance = 0;
        comboBuff = 0;
        reviveTime = 0;
        specialThing = 0;
        destroyObstacle = 0;
        // Set after the counters, while isGaming is still true, so a change back to Forest plays
        // forest BGM until the callback switches to menu music.
        mapType = MapType.Forest;
        UIManager.instance.CloseAllAndShow("MainMenuUI");
        if (onReturnMenu != null)
        {
            onReturnMenu();
        }
    }

    public void ReturnToShop()
    {
        isPause = true;
        isWaiting = true;
        isTouchPursuer = false;
        if (isDead)
        {
            mapCreater.CreateTombstone(player.transform.position.x);
        }
        RefreshGameSave();
        CreateNewPlayer();
        CreateNewMap();
        PreparationDisplay(0);
        cameraControl.CameraToMenuPos(ReturnShopCallback);
        combo = 0;
        maxCombo = 0;
        distance = 0;
        comboBuff = 0;
        reviveTime = 0;
        specialThing = 0;
        destroyObstacle = 0;
        mapType = MapType.Forest;
        if (onReturnMenu != null)
        {
            onReturnMenu();
        }
    }

    void RestartCallback()
    {
        // Stops any start coroutine still running, so two of them never wait for clicks at once.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = StartCoroutine(StartGameCorou());
    }

    void ReturnMainMenuCallback()
    {
        isDead = false;
        isPause = false;
        // Leaving through the main menu also ends AI mode; the shop callback keeps it.
        isAIMode = false;
        isGaming = false;
        Physx.Pause = false;
        SoundManager.instance.PlayBGM(bgmSoundConfig.mainMenu);
    }

    void ReturnShopCallback()
    {
        isDead = false;
        isPause = false;
        isGaming = false;
        Physx.Pause = false;
        // Opens the shop on page 1 after the camera arrives.
        ShopUI.ShowPage(1);
        mapType = MapType.Forest;
        SoundManager.instance.PlayBGM(bgmSoundConfig.mainMenu);
    }

    public void PlayerDeath()
    {
        isDead = true;
        // Combo is zeroed first because its setter lowers comboBuff by one; comboBuff is then
        // wiped completely.
        combo = 0;
        comboBuff = 0;
        // The game-over UI appears after a 1.5-second delay.
        StartCoroutine(ShowGameOverUI());
        GameSave.instance.todayDeath++;
        GameSave.instance.totalDeath++;
        if (onPlayerDeath != null)
        {
            onPlayerDeath();
        }
    }

    IEnumerator ShowGameOverUI()
    {
        yield return new WaitForSeconds(1.5f);
        UIManager.instance.ShowUI("GameOverUI");
    }

    public void RefreshGameSave()
    {
        //Refresh bestDistance
        if (GameSave.instance.todayBestDistance < instance.distance)
        {
            Debug.Log("今日新纪录");
            GameSave.instance.todayBestDistance = instance.distance;
        }
        if (GameSave.instance.totalBestDistance < instance.distance)
        {
            Debug.Log("历史新纪录");
            GameSave.instance.totalBestDistance = instance.distance;
        }
        // Distance, obstacles and pickups are added to both the daily and the all-time totals.
        GameSave.instance.todayDistance += distance;
        GameSave.instance.totalDistance += distance;
        GameSave.instance.todayDestroyObstacle += destroyObstacle;
        GameSave.instance.totalDestroyObstacle += destroyObstacle;
        GameSave.instance.todaySpecialThing += specialThing;
        GameSave.instance.totalSpecialThing += specialThing;
    }

    public MapType GetMapTypeByPos(float xPos)
    {
        // Desert is tested first, so a position past both thresholds returns Desert.
        if (xPos >= GameParameter.enterDesertDistance)
        {
            return MapType.Desert;
        }
        if (xPos >= GameParameter.enterCavernDistance)
        {
            return MapType.Cavern;
        }
        return MapType.Forest;
    }

    void PlayMapBGM(MapType mapType)
    {
        // Map types without a case play nothing and keep the current BGM.
        switch (mapType)
        {
            case MapType.Forest:
                SoundManager.instance.PlayBGM(bgmSoundConfig.forest);
                break;
            case MapType.Cavern:
                SoundManager.instance.PlayBGM(bgmSoundConfig.cavern);
                break;
            case MapType.Desert:
                SoundManager.instance.PlayBGM(bgmSoundConfig.desert);
                break;
        }
    }
    #endregion
}
