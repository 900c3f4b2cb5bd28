/// <summary>
/// 游戏参数（默认值），参数编辑界面可以修改并保存到PlayerPrefs
/// 距离和高度的单位是世界单位（米）；相机正交大小约2.85，视野约10米宽、5.7米高，
/// 相机在人物右边1.6米，所以人物前方约6.7米内的建筑可以点到
/// </summary>
public static class GameParameter
{
    #region 建筑间距相关
    // 相邻建筑的间距4~7米，每个周期增加，上限6~9米：脱绳后飞行约10~20米，
    // 视野内（人物前方6.7米内）总有一两棵树可以点；引导时间距固定为最小值4米，下落时能在前方1~2米找到树
    public static float buildingMinDistance = 4f;
    public static float buildingMaxDistance = 7f;
    /// <summary>
    /// From 4 m, 0.2 per cycle reaches the 6 m cap after 10 cycles.
    /// </summary>
    public static float minDistanceIncrease = 0.2f;
    /// <summary>
    /// From 7 m, 0.3 per cycle gives 8.8 m after six cycles, and the seventh increase is capped at
    /// 9 m.
    /// </summary>
    public static float maxDistanceIncrease = 0.3f;
    public static float minDistanceUpperLimit = 6f;
    public static float maxDistanceUpperLimit = 9f;
    #endregion

    #region 建筑大小相关
    // 树的宽高是相对预制体的比例（代码减去1后作为增量）
    public static float treeMinWidth = 0.9f;
    /// <summary>
    /// After the 1 is subtracted, widths and heights add -0.1 to +0.2 of the prefab size.
    /// </summary>
    public static float treeMaxWidth = 1.2f;
    public static float treeMinHeight = 0.9f;
    public static float treeMaxHeight = 1.2f;
    // 信鸽巢层数（Random.Range(int,int)不含上限，即2~4层，每层1.5米）和缩放
    public static int gueriteMinStorey = 2;
    /// <summary>
    /// The excluded upper bound makes 5 mean at most 4 storeys, so the nest is 3 to 6 m tall before
    /// the scale below.
    /// </summary>
    public static int gueriteMaxStorey = 5;
    public static float gueriteMinScale = 0.9f;
    public static float gueriteMaxScale = 1.1f;
    // 仙人掌高度（标准6.17米）加高到8~11米，和树一样高过摆荡的高度（约5~12米）
    public static float cactusMinHeight = 8f;
    /// <summary>
    /// Against the 6.17 m standard cactus, 8 to 11 m is about 1.30 to 1.78 times its height.
    /// </summary>
    public static float cactusMaxHeight = 11f;
    public static float cactusMinScale = 0.9f;
    public static float cactusMaxScale = 1.1f;
    #endregion

    #region 金币相关
    // 只在参数编辑界面使用
    public static int coinLowerLimit = 1;
    public static int coinUpperLimit = 3;
    public static float coinLowerHeight = 4f;
    public static float coinUpperHeight = 9f;
    #endregion

    #region 子弹相关
    // 每周期1颗起，每周期加1，最多3颗（数量至少为1，否则生成队列为空）；
    // 高度4~9米在摆荡的范围内（洞窟里上限为10米的洞顶）；预警1.5秒后子弹以每秒8米向左飞
    public static int bulletLowerLimit = 1;
    /// <summary>
    /// With bulletCycleChange 1 the count runs 1, 2, 3 and then stays at 3.
    /// </summary>
    public static int bulletUpperLimit = 3;
    public static int bulletCycleChange = 1;
    public static float bulletLowerHeight = 4f;
    public static float bulletUpperHeight = 9f;
    public static float bulletSpeed = 8f;
    /// <summary>
    /// After the 1.5 s warning a bullet at 8 m per second crosses the roughly 10 m wide view in
    /// about 1.25 s.
    /// </summary>
    public static float bulletWarnningTime = 1.5f;
    #endregion

    #region 辣椒相关
    // 数量从上限4开始每周期减1，最少2个：集满5个才能冲刺，前两个周期就能集满
    public static int pepperLowerLimit = 2;
    /// <summary>
    /// Counts run 4, 3, 2, 2 and so on, so the first two cycles give 7, more than the 5 needed to
    /// sprint.
    /// </summary>
    public static int pepperUpperLimit = 4;
    public static int pepperCycleChange = -1;
    public static float pepperLowerHeight = 5f;
    public static float pepperUpperHeight = 9f;
    #endregion

    #region 飞行生物相关
    // 每周期2只，之后1只；在视野左边出现，高度6~9米
    public static int flyingAnimalLowerLimit = 1;
    /// <summary>
    /// With change -1 and a lower limit of 1, the count is 2 in the first cycle and 1 from then on.
    /// </summary>
    public static int flyingAnimalUpperLimit = 2;
    public static int flyingAnimalCycleChange = -1;
    public static float flyingAnimalLowerHeight = 6f;
    public static float flyingAnimalUpperHeight = 9f;
    // 速度（米/秒）比人物平均前进的速度快，才能从后面追上来；距离是带着人物飞多远后强制断开
    public static float owlSpeed = 14f;
    public static float owlDistance = 20f;
    public static float greenDragonSpeed = 18f;
    public static float greenDragonDistance = 30f;
    public static float ghostSpeed = 12f;
    public static float ghostDistance = 15f;
    #endregion

    #region 地面动物相关
    // 每周期1只，在视野左边6米外出现，速度（米/秒）要能追上人物
    public static int landAnimalLowerLimit = 1;
    /// <summary>
    /// Equal limits and zero change keep the count at exactly 1 in every cycle.
    /// </summary>
    public static int landAnimalUpperLimit = 1;
    public static int landAnimalCycleChange = 0;
    public static float mammothSpeed = 13f;
    public static float tyrannosaurusSpeed = 16f;
    public static float brachiosaurusSpeed = 12f;
    #endregion

    #region 空中元素相关
    // 从每周期3个减到1个；云在树顶附近9~12米，出现在画面里才慢慢飘动
    public static int skyElementLowerLimit = 1;
    /// <summary>
    /// Counts run 3, 2, 1 and then stay at 1.
    /// </summary>
    public static int skyElementUpperLimit = 3;
    public static int skyElementCycleChange = -1;
    public static float skyElementLowerHeight = 9f;
    public static float skyElementUpperHeight = 12f;
    public static float blackCloudSpeed = 1f;
    public static float yellowCloudSpeed = 2f;
    #endregion

    #region 冲刺与Combo
    // 冲刺每秒20米，冲40米后在下一棵树前停下，短于一个周期（60米），前方还有已生成的树
    public static float sprintDistance = 40f;
    /// <summary>
    /// Covering the 40 m sprint at 20 m per second takes 2 seconds.
    /// </summary>
    public static float sprintSpeed = 20f;
    // 速度是每一步（1/60秒）的位移：进入右半圆时超过0.15（每秒9米）才算连击；
    // 每层缓冲让摆荡最大速度和绳子发射速度增加0.05（最大速度基础值0.4），最多5层
    public static float comboVelocityLowerLimit = 0.15f;
    /// <summary>
    /// At 1/60 s per step, 0.15 per step is 9 m per second and each 0.05 adds 3 m per second.
    /// </summary>
    public static float comboVelocityIncrease = 0.05f;
    /// <summary>
    /// Five layers add 0.25, lifting the 0.4 base maximum to 0.65 per step, about 39 m per second.
    /// </summary>
    public static int comboBuffLayer = 5;
    #endregion

    #region 其他参数
    // 一个周期60米（6个屏幕宽），地图在人物前方至少保留一个周期
    public static float cycle = 60f;
    // 200米进入洞窟（路牌在150米），400米进入沙漠，一次正常的游戏就能到达
    public static float enterCavernDistance = 200f;
    /// <summary>
    /// The desert starts 200 m after the cavern, and both 200 and 400 are flag positions in
    /// distanceSegment.
    /// </summary>
    public static float enterDesertDistance = 400f;
    // 追击者速度倍率和初始距离（在人物后方20米，视野外）
    public static float pursuerSpeed = 1f;
    /// <summary>
    /// At the first segment speed of 4 m per second with multiplier 1, a pursuer closes 20 m on a
    /// standing character in 5 s.
    /// </summary>
    public static float pursuerInitialDistance = 20f;
    // AI数量，结算时名次最多到第4名
    public static int aiCount = 3;
    #endregion

    #region 距离区间
    // 距离旗帜的位置（米），[0]是起点；区间要足够多，进度条的区间下标会一直增加
    public static float[] distanceSegment = { 0, 50, 100, 200, 300, 400, 500, 700, 1000, 1500, 2000, 3000, 5000, 10000, 100000 };
    // 每个区间追击者的速度（米/秒），比正常前进的人物慢，停下太久才会被追上
    public static float[] distanceSegmentSpeed = { 4, 4, 4.5f, 5, 5.5f, 6, 6.5f, 7, 7.5f, 8, 8.5f, 9, 9.5f, 10, 10 };
    #endregion
} // class GameParameter
