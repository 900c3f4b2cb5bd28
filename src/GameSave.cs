/*
 * Keeps the player's persistent data in one XML file, with each value mirrored in a private field
 * for reads. Awake sets the instance, loads or recreates the file, then GetValue caches the nodes
 * and parses their text; a missing node or bad value makes it rebuild the file from the bundled
 * template and parse again. Property setters update the field, write text into the cached node and
 * call SaveXML, which folds all changes made in one frame into a single disk write. Unlocks and
 * mission flags are read from the nodes directly, and SetRole and SetRope write the file at once.
 */
using System.Collections;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 游戏存档
/// </summary>
public class GameSave : MonoBehaviour
{
    #region 静态访问
    public static GameSave instance
    { get; private set; }
    /// <summary>
    /// Runs before any Start, so scripts such as SoundManager can read instance and parsed values
    /// in their Start. path must be set before LoadXML because both LoadXML and CreateXML write to
    /// it.
    /// </summary>
    void Awake()
    {
        instance = this;
        path = Application.persistentDataPath + "/save.xml";
        LoadXML();
        GetValue();
    }
    #endregion
    #region 整个XML文档
    /// <summary>
    /// The single in-memory document; every node field below points into it, so after it is
    /// replaced GetValue has to run again.
    /// </summary>
    private XmlDocument xml;
    #endregion
    #region 各个节点
    /// <summary>
    /// Cached by GetValue so setters write text without searching the tree; they stay null until
    /// GetValue reaches them.
    /// </summary>
    private XmlNode rootNode;
    private XmlNode coinNode;
    private XmlNode dateNode;
    private XmlNode roleNode;
    private XmlNode ropeNode;
    private XmlNode noAdsNode;
    private XmlNode diamondNode;
    private XmlNode settingNode;
    private XmlNode playerNameNode;
    private XmlNode firstEnterNode;
    private XmlNode currentRoleNode;
    private XmlNode currentRopeNode;
    private XmlNode todayRoportNode;
    private XmlNode totalRoportNode;
    private XmlNode finishGuideNode;
    private XmlNode everydayMissionNode;
    #endregion
    #region 创建与加载
    /// <summary>
    /// Replaces the save with the bundled template and writes it to disk at once. An existing file
    /// is first copied to save.xml.bak, overwriting any earlier backup, so the unreadable data
    /// survives the reset.
    /// </summary>
    private void CreateXML()
    {
        //保留读不出的旧存档，不让模板覆盖掉
        if (File.Exists(path))
        {
            File.Copy(path, path + ".bak", true);
        }
        // xml now refers to a fresh document, dropping whatever was loaded before.
        xml = LoadUtility.GetXMLInStreaming("save.xml");
        xml.Save(path);
    }
    /// <summary>
    /// 加载XML
    /// </summary>
    void LoadXML()
    {
        // Only XML syntax errors are caught here. A well-formed file with missing or bad values
        // loads without error and is handled later by GetValue.
        if (File.Exists(path))
        {
            // A new document is created before Load so that, on success, xml holds exactly the
            // file's content.
            xml = new XmlDocument();
            try
            {
                xml.Load(path);
            }
            catch (XmlException e)
            {
                Debug.Log("存档损坏(" + e.Message + ")，xml重新创建");
                CreateXML();
            }
        }
        else
        {
            CreateXML();
        }
    }
    /// <summary>
    /// Set in Awake to the persistent data folder plus save.xml; CreateXML appends .bak to it for
    /// the backup copy.
    /// </summary>
    private static string path;
    #endregion
    #region GetValue()
    //用于初始化Xml的内容
    private void GetValue()
    {
        // Any exception below goes to the catch block: a missing element gives a
        // NullReferenceException and malformed numbers a FormatException.
        try
        {
            #region 获取各个节点
            // SelectSingleNode returns null for an absent element; the null only turns into an
            // exception when its text is read below.
            rootNode = xml.SelectSingleNode("root");

            coinNode = rootNode.SelectSingleNode("coin");

            dateNode = rootNode.SelectSingleNode("date");

            roleNode = rootNode.SelectSingleNode("role");

            ropeNode = rootNode.SelectSingleNode("rope");

            noAdsNode = rootNode.SelectSingleNode("no_ads");

            diamondNode = rootNode.SelectSingleNode("diamond");

            settingNode = rootNode.SelectSingleNode("setting");

            playerNameNode = rootNode.SelectSingleNode("player_name");

            firstEnterNode = rootNode.SelectSingleNode("first_enter");

            currentRoleNode = rootNode.SelectSingleNode("current_role");

            currentRopeNode = rootNode.SelectSingleNode("current_rope");

            todayRoportNode = rootNode.SelectSingleNode("today_roport");

            totalRoportNode = rootNode.SelectSingleNode("total_roport");

            finishGuideNode = rootNode.SelectSingleNode("finish_guide");

            everydayMissionNode = rootNode.SelectSingleNode("everyday_mission");
            #endregion
            //获取金钱和钻石
            _coin = int.Parse(coinNode.InnerText);
            _diamond = int.Parse(diamondNode.InnerText);
            //获取日期
            _date = dateNode.InnerText;
            //获取是否是第一次进游戏、完成新手引导与是否已经购买去除广告
            _firstEnter = (firstEnterNode.InnerText == "true");
            // A flag is true only when the text is exactly "true"; the comparison is ordinal and
            // case-sensitive, so "True" or an empty element reads as false.
            _finishGuide = (finishGuideNode.InnerText == "true");
            _noAds = (noAdsNode.InnerText == "true");
            //获取玩家名字和角色、绳子
            _playerName = playerNameNode.InnerText;
            _currentRole = currentRoleNode.InnerText;
            // GetRole also fails for a role that exists but is not unlocked. The fallback name is
            // stored only in the field; the node keeps the old text until the property is set.
            if (!GetRole(_currentRole))//如果获取的角色是不存在的角色
            {
                _currentRole = "隔壁的泰山";
            }
            _currentRope = currentRopeNode.InnerText;
            // Same fallback rule for the rope: not present or not unlocked means the built-in
            // default is used.
            if (!GetRope(_currentRope))//如果当前绳子是不存在的绳子
            {
                _currentRope = "爱情的藤蔓";
            }
            //获取报告
            _todayDistance = float.Parse(todayRoportNode.SelectSingleNode("distance").InnerText);
            // The today and total report elements each need the same five children (distance,
            // death, destroy_obstacle, special_thing, best_distance); a missing one under either
            // triggers the reset.
            _todayDeath = int.Parse(todayRoportNode.SelectSingleNode("death").InnerText);
            _todayDestroyObstacle = int.Parse(todayRoportNode.SelectSingleNode("destroy_obstacle").InnerText);
            _todaySpecialThing = int.Parse(todayRoportNode.SelectSingleNode("special_thing").InnerText);
            _todayBestDistance = float.Parse(todayRoportNode.SelectSingleNode("best_distance").InnerText);
            _totalDistance = float.Parse(totalRoportNode.SelectSingleNode("distance").InnerText);
            _totalDeath = int.Parse(totalRoportNode.SelectSingleNode("death").InnerText);
            _totalDestroyObstacle = int.Parse(totalRoportNode.SelectSingleNode("destroy_obstacle").InnerText);
            _totalSpecialThing = int.Parse(totalRoportNode.SelectSingleNode("special_thing").InnerText);
            _totalBestDistance = float.Parse(totalRoportNode.SelectSingleNode("best_distance").InnerText);
            //获取每日任务数据
            _playTime = float.Parse(everydayMissionNode.SelectSingleNode("play_time").InnerText);
            // Play time and count share the everyday_mission element with the mission_N and
            // progress_reward_N entries used by the methods at the end.
            _playNumber = int.Parse(everydayMissionNode.SelectSingleNode("play_number").InnerText);
            //获取设定
            _bgmVolume = float.Parse(settingNode.SelectSingleNode("bgm_volume").InnerText);
            _soundVolume = float.Parse(settingNode.SelectSingleNode("sound_volume").InnerText);
        }
        catch (System.Exception e)
        {
            // CreateXML replaces xml, so GetValue runs again to re-cache every node from the new
            // document; the previous file remains as save.xml.bak.
            Debug.Log("存档读取失败(" + e.Message + ")，xml重新创建");
            CreateXML();
            GetValue();
        }
    }
    #endregion
    #region 启动协程
    /// <summary>
    /// Non-null while a save is pending; SaveXML uses it to avoid scheduling a second write for the
    /// same frame.
    /// </summary>
    Coroutine saveCorou;
    void Start()
    {
        StartCoroutine(TimerCorou());
    }
    /// <summary>
    /// Adds 1 to playTime every 60 seconds of real time, regardless of Time.timeScale, so playTime
    /// grows by whole minutes on top of the saved value. Each tick goes through the setter and so
    /// also schedules a save.
    /// </summary>
    IEnumerator TimerCorou()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(60);
            playTime++;
        }
    }
    /// <summary>
    /// Defers the write to the next frame. For example, a reward that sets coin and then diamond
    /// calls SaveXML twice, but the second call finds saveCorou set, so one file write captures
    /// both changes.
    /// </summary>
    void SaveXML()
    {
        if (saveCorou == null)
        {
            saveCorou = StartCoroutine(SaveCorou());
        }
    }
    IEnumerator SaveCorou()
    {
        // Waiting one frame lets every setter call made this frame reach the document before it is
        // written.
        yield return null;
        xml.Save(path);
        // Cleared after writing so that the next change schedules a new save.
        saveCorou = null;
    }
    #endregion
    #region 存取函数
    /// <summary>
    /// 今日或总a里程、今日或总死亡次数、今日或总障碍物摧毁个数、今日或总特殊物品捡到个数
    /// </summary>
    /********************************************************/
    /// <summary>
    /// 是否是第一次进游戏
    /// </summary>
    public bool firstEnter
    {
        get { return _firstEnter; }
        set
        {
            _firstEnter = value;
            // The node text changes together with the field, so the next save writes the same
            // value the getter returns.
            firstEnterNode.InnerText = value ? "true" : "false";
            SaveXML();
        }
    }
    private bool _firstEnter;
    /// <summary>
    /// 是否完成新手引导
    /// </summary>
    public bool finishGuide
    {
        get { return _finishGuide; }
        set
        {
            _finishGuide = value;
            finishGuideNode.InnerText = value ? "true" : "false";
            SaveXML();
        }
    }
    private bool _finishGuide;
    /// <summary>
    /// 是否是已经去除广告
    /// </summary>
    public bool noAds
    {
        get { return _noAds; }
        set
        {
            _noAds = value;
            noAdsNode.InnerText = value ? "true" : "false";
            SaveXML();
        }
    }
    private bool _noAds;
    /*********************************************************/
    /// <summary>
    /// 金币
    /// </summary>
    public System.Action<int> onCoinChanged;
    /// <summary>
    /// The event fires after the field, node and save request are updated, so listeners that read
    /// coin see the new value. It fires on every set, even when the amount is unchanged.
    /// </summary>
    public int coin
    {
        get
        {
            return _coin;
        }
        set
        {
            _coin = value;
            coinNode.InnerText = value.ToString();
            SaveXML();

            if (onCoinChanged != null)
            {
                onCoinChanged(value);
            }
        }
    }
    private int _coin;
    /// <summary>
    /// 钻石
    /// </summary>
    public System.Action<int> onDiamondChanged;
    /// <summary>
    /// Same order as coin: field, node text, deferred save, then onDiamondChanged with the new
    /// value.
    /// </summary>
    public int diamond
    {
        get
        {
            return _diamond;
        }

        set
        {
            _diamond = value;
            diamondNode.InnerText = value.ToString();
            SaveXML();

            if (onDiamondChanged != null)
            {
                onDiamondChanged(value);
            }
        }
    }
    private int _diamond;
    /// <summary>
    /// 日期
    /// </summary>
    public string date
    {
        get
        {
            return _date;
        }

        set
        {
            _date = value;
            dateNode.InnerText = value.ToString();
            SaveXML();
        }
    }
    private string _date;
    /// <summary>
    /// 玩家名字
    /// </summary>
    public string playerName
    {
        get { return _playerName; }

        set
        {
            _playerName = value;
            playerNameNode.InnerText = value.ToString();
            SaveXML();
        }
    }
    private string _playerName;
    /***********************************************************/
    /// <summary>
    /// 当前角色
    /// </summary>
    public System.Action<string> onCurrentRoleChanged;
    public string currentRole
    {
        get { return _currentRole; }

        set
        {
            if (value == _currentRole)//如果当前角色与设置进去的相同 那么退出函数
            {
                return;
            }

            // No unlock check happens here; the fallback in GetValue applies only when the save is
            // loaded.
            _currentRole = value;
            currentRoleNode.InnerText = value;
            SaveXML();

            if (onCurrentRoleChanged != null)
            {
                onCurrentRoleChanged(value);
            }
        }
    }
    private string _currentRole;
    /// <summary>
    /// 当前绳子
    /// </summary>
    public System.Action<string> onCurrentRopeChanged;
    public string currentRope
    {
        get { return _currentRope; }

        set
        {
            if (value == _currentRope)//如果当前绳子与设置进去的相同 那么退出函数
            {
                return;
            }

            _currentRope = value;
            currentRopeNode.InnerText = value;
            SaveXML();

            if (onCurrentRopeChanged != null)
            {
                onCurrentRopeChanged(value);
            }
        }
    }
    private string _currentRope;
    /// <summary>
    /// 查询角色是否解锁
    /// </summary>
    /// <param name="roleName"></param>
    /// <returns></returns>
    public bool GetRole(string roleName)
    {
        // XmlNode's string indexer returns the first child element with that name, or null; the
        // role counts as unlocked only when that element's text is exactly "true".
        XmlNode xmlNode = roleNode[roleName];
        //如果结点找不到或不等于true 返回false
        if (xmlNode == null || xmlNode.InnerText != "true")
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Creates the child element on first use, so any role name can be recorded without a template
    /// entry. The file is written at once with xml.Save instead of through SaveXML, which also
    /// writes any change still waiting for a deferred save.
    /// </summary>
    public void SetRole(string roleName, bool isTrue)
    {
        XmlNode xmlNode = roleNode[roleName];

        if (xmlNode == null)
        {
            // CreateElement only builds the element; AppendChild places it under the role node.
            xmlNode = xml.CreateElement(roleName);
            roleNode.AppendChild(xmlNode);
        }

        xmlNode.InnerText = (isTrue ? "true" : "false");
        xml.Save(path);
    }
    /// <summary>
    /// 查询绳子是否解锁
    /// </summary>
    /// <param name="ropeName"></param>
    /// <returns></returns>
    public bool GetRope(string ropeName)
    {
        XmlNode xmlNode = ropeNode[ropeName];
        if (xmlNode == null || xmlNode.InnerText != "true")
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Mirrors SetRole for ropes, including creating the element on first use and writing the file
    /// at once.
    /// </summary>
    public void SetRope(string ropeName, bool isTrue)
    {
        XmlNode xmlNode = ropeNode[ropeName];

        if (xmlNode == null)
        {
            xmlNode = xml.CreateElement(ropeName);
            ropeNode.AppendChild(xmlNode);
        }

        xmlNode.InnerText = (isTrue ? "true" : "false");
        xml.Save(path);
    }
    /*******************************************************************/
    /// <summary>
    /// 今日的行程记录
    /// </summary>
    public float todayDistance
    {
        get
        {
            return _todayDistance;
        }

        set
        {
            _todayDistance = value;
            todayRoportNode.SelectSingleNode("distance").InnerText = value.ToString();
            SaveXML();
        }
    }
    private float _todayDistance;
    /// <summary>
    /// 今日的死亡次数
    /// </summary>
    public int todayDeath
    {
        get
        {
            return _todayDeath;
        }

        set
        {
            _todayDeath = value;
            todayRoportNode.SelectSingleNode("death").InnerText = value.ToString();
            SaveXML();
        }
    }
    private int _todayDeath;
    /// <summary>
    /// 今日阻碍物破坏个数
    /// </summary>
    public int todayDestroyObstacle
    {
        get
        {
            return _todayDestroyObstacle;
        }

        set
        {
            _todayDestroyObstacle = value;
            todayRoportNode.SelectSingleNode("destroy_obstacle").InnerText = value.ToString();
            SaveXML();
        }
    }
    private int _todayDestroyObstacle;
    /// <summary>
    /// 今日特殊物品敬到个数
    /// </summary>
    public int todaySpecialThing
    {
        get
        {
            return _todaySpecialThing;
        }

        set
        {
            _todaySpecialThing = value;
            todayRoportNode.SelectSingleNode("special_thing").InnerText = value.ToString();
            SaveXML();
        }
    }
    private int _todaySpecialThing;
    /// <summary>
    /// 今日最远行程
    /// </summary>
    public float todayBestDistance
    {
        get { return _todayBestDistance; }

        set
        {
            // Stored as given; nothing here compares it with the previous best, so callers decide
            // when a distance is a new record.
            _todayBestDistance = value;
            todayRoportNode.SelectSingleNode("best_distance").InnerText = value.ToString();
            SaveXML();
        }
    }
    private float _todayBestDistance;
    /*********************************************************************/
    /// <summary>
    /// 总的行程记录
    /// </summary>
    public float totalDistance
    {
        get
        {
            return _totalDistance;
        }

        set
        {
            _totalDistance = value;
            totalRoportNode.SelectSingleNode("distance").InnerText = value.ToString();
            SaveXML();
        }
    }
    private float _totalDistance;
    /// <summary>
    /// 总的死亡次数
    /// </summary>
    public int totalDeath
    {
        get
        {
            return _totalDeath;
        }

        set
        {
            _totalDeath = value;
            totalRoportNode.SelectSingleNode("death").InnerText = value.ToString();
            SaveXML();
        }
    }
    private int _totalDeath;
    /// <summary>
    /// 总阻碍物破坏个数
    /// </summary>
    public int totalDestroyObstacle
    {
        get
        {
            return _totalDestroyObstacle;
        }

        set
        {
            _totalDestroyObstacle = value;
            totalRoportNode.SelectSingleNode("destroy_obstacle").InnerText = value.ToString();
            SaveXML();
        }
    }
    private int _totalDestroyObstacle;
    /// <summary>
    /// 总捡到特殊物品个数
    /// </summary>
    public int totalSpecialThing
    {
        get
        {
            return _totalSpecialThing;
        }

        set
        {
            _totalSpecialThing = value;
            totalRoportNode.SelectSingleNode("special_thing").InnerText = value.ToString();
            SaveXML();
        }
    }
    private int _totalSpecialThing;
    /// <summary>
    /// 总最远行程
    /// </summary>
    public float totalBestDistance
    {
        get { return _totalBestDistance; }

        set
        {
            _totalBestDistance = value;
            totalRoportNode.SelectSingleNode("best_distance").InnerText = value.ToString();
            SaveXML();
        }
    }
    private float _totalBestDistance;
    /************************************************************************/
    /// <summary>
    /// 今日游戏时长
    /// </summary>
    public float playTime
    {
        get { return _playTime; }

        set
        {
            _playTime = value;
            // Written both by TimerCorou once a minute and by any other caller; both paths update
            // the node and schedule a save.
            everydayMissionNode.SelectSingleNode("play_time").InnerText = value.ToString();
            SaveXML();
        }
    }
    private float _playTime;
    /// <summary>
    /// 今日游戏次数
    /// </summary>
    public int playNumber
    {
        get { return _playNumber; }

        set
        {
            _playNumber = value;
            everydayMissionNode.SelectSingleNode("play_number").InnerText = value.ToString();
            SaveXML();
        }
    }
    private int _playNumber;
    /// <summary>
    /// 玩家游戏中BGM音量设定
    /// </summary>
    public float bgmVolume
    {
        get { return _bgmVolume; }
        set
        {
            // Clamped before storing, so the field, the node and later reads all hold the clamped
            // value: setting 1.3 stores 1, and setting -0.2 stores 0.
            _bgmVolume = Mathf.Clamp01(value);
            settingNode.SelectSingleNode("bgm_volume").InnerText = _bgmVolume.ToString();
            SaveXML();
        }
    }
    private float _bgmVolume;
    /// <summary>
    /// 玩家游戏中音效音量设定
    /// </summary>
    public float soundVolume
    {
        get { return _soundVolume; }
        set
        {
            _soundVolume = Mathf.Clamp01(value);
            settingNode.SelectSingleNode("sound_volume").InnerText = _soundVolume.ToString();
            SaveXML();
        }
    }
    private float _soundVolume;
    /********************************************************************/
    /// <summary>
    /// 查询每日任务的id
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetEverydayMissionId(int index)
    {
        // Entries are child elements named mission_ plus the index (index 2 looks up mission_2)
        // with id and alreadyReceive attributes. A missing element or attribute gives a
        // NullReferenceException, and a non-numeric id makes int.Parse throw.
        XmlNode node = everydayMissionNode.SelectSingleNode("mission_" + index);
        int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
        return id;
    }
    /// <summary>
    /// Received means the alreadyReceive attribute is exactly "true".
    /// </summary>
    public bool GetEverydayMissionReceive(int index)
    {
        XmlNode node = everydayMissionNode.SelectSingleNode("mission_" + index);
        return node.Attributes.GetNamedItem("alreadyReceive").Value == "true";
    }
    /// <summary>
    /// Rewrites both attributes of an existing entry and never creates one, so the file must
    /// already contain mission_N for this index.
    /// </summary>
    public void SetEverydayMission(int index, int id, bool isReceive)
    {
        XmlNode node = everydayMissionNode.SelectSingleNode("mission_" + index);
        node.Attributes.GetNamedItem("id").Value = id.ToString();
        node.Attributes.GetNamedItem("alreadyReceive").Value = isReceive ? "true" : "false";
        SaveXML();
    }
    /// <summary>
    /// Changes only the received flag and leaves the stored id as it is; the mission row UI calls
    /// this when its reward is claimed.
    /// </summary>
    public void SetEverydayMission(int index, bool isReceive)
    {
        XmlNode node = everydayMissionNode.SelectSingleNode("mission_" + index);
        node.Attributes.GetNamedItem("alreadyReceive").Value = isReceive ? "true" : "false";
        SaveXML();
    }
    /// <summary>
    /// Chest flags live in elements named progress_reward_ plus the index, under the same
    /// everyday_mission element.
    /// </summary>
    public bool GetProgressReward(int index)
    {
        XmlNode node = everydayMissionNode.SelectSingleNode("progress_reward_" + index);
        return node.Attributes.GetNamedItem("alreadyReceive").Value == "true";
    }
    public void SetProgressReward(int index, bool isReceive)
    {
        XmlNode node = everydayMissionNode.SelectSingleNode("progress_reward_" + index);
        node.Attributes.GetNamedItem("alreadyReceive").Value = isReceive ? "true" : "false";
        SaveXML();
    }
    #endregion
}
