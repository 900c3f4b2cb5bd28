/*
 * Generates the scrolling level in chunks of GameParameter.cycle along x. Each CreateOneCycle
 * places buildings, peppers and sky elements at once, and queues absolute x positions for bullets
 * and for land and flying animals. LateUpdate extends the map when the furthest runner comes
 * within one cycle of the generated end. It also spawns a queued bullet or animal once the player
 * passes its position. Spawned objects sit under per-kind nodes below one ParentNode, so Recreate
 * can clear a run by destroying that node and emptying the queues before InitializationCreate
 * builds again. InitializationCreate must run before LateUpdate's spawn checks, because it creates
 * the nodes and fills the queues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图生成器
/// </summary>
public class MapCreater : MonoBehaviour
{
    /// <summary>
    /// 初始位置
    /// </summary>
    private const float StartingPosition = 0;

    /// <summary>
    /// 森林建筑物
    /// </summary>
    [HeaderAttribute("建筑物预制体")]
    [SerializeField]
    private GameObject[] forestBuildings;

    /// <summary>
    /// 洞窟建筑物
    /// </summary>
    [SerializeField]
    private GameObject[] cavernBuildings;

    /// <summary>
    /// 沙漠建筑物
    /// </summary>
    [SerializeField]
    private GameObject[] desertBuildings;

    /// <summary>
    /// 空中元素预制体
    /// </summary>
    [HeaderAttribute("空中元素预制体")]
    [SerializeField]
    private GameObject[] skyElements;

    /// <summary>
    /// 飞行动物
    /// </summary>
    [HeaderAttribute("飞行动物预制体")]
    [SerializeField]
    private GameObject[] flyingAnimals;

    /// <summary>
    /// 地上动物
    /// </summary>
    [HeaderAttribute("地面动物预制体")]
    [SerializeField]
    private GameObject[] landAnimals;

    /// <summary>
    /// 辣椒预制体
    /// </summary>
    [HeaderAttribute("场景元素预制体")]
    [SerializeField]
    [Tooltip("辣椒")]
    private GameObject pepper;

    /// <summary>
    /// 子弹预制体
    /// </summary>
    [SerializeField]
    [Tooltip("子弹")]
    private GameObject bullet;

    /// <summary>
    /// 距离旗帜
    /// </summary>
    [SerializeField]
    [Tooltip("距离旗帜")]
    private GameObject distanceFlag;

    /// <summary>
    /// 出口
    /// </summary>
    [HeaderAttribute("洞窟元素预制体")]
    [SerializeField]
    [Tooltip("出口")]
    private GameObject exit;

    /// <summary>
    /// 入口
    /// </summary>
    [SerializeField]
    [Tooltip("入口")]
    private GameObject entry;

    /// <summary>
    /// 路牌
    /// </summary>
    [SerializeField]
    [Tooltip("路牌")]
    private GameObject guidepost;

    /// <summary>
    /// 洞窟元素父容器
    /// </summary>
    [SerializeField]
    [Tooltip("洞窟元素容器")]
    private Transform cavernElementContainer;

    /// <summary>
    /// 墓碑预制体
    /// </summary>
    [HeaderAttribute("墓碑")]
    [SerializeField]
    private GameObject tombstone;

    /// <summary>
    /// 墓碑容器
    /// </summary>
    [SerializeField]
    private Transform tombstoneContainer;

    /// <summary>
    /// 变换组件
    /// </summary>
    private new Transform transform;

    /// <summary>
    /// 父节点变换组件
    /// </summary> 
    private Transform parentNode;

    /// <summary>
    /// 子弹的节点变换组件
    /// </summary>
    private Transform bulletNode;

    /// <summary>
    /// 动物的节点变换组件
    /// </summary>
    private Transform animalNode;

    /// <summary>
    /// 辣椒的节点变换组件
    /// </summary>
    private Transform pepperNode;

    /// <summary>
    /// 建筑物节点
    /// </summary>
    private Transform buildingNode;

    /// <summary>
    /// 场景元素节点
    /// </summary>
    private Transform skyElementNode;

    /// <summary>
    /// 距离旗帜
    /// </summary>
    public DistanceFlag flag { get; private set; }

    /// <summary>
    /// 玩家位置
    /// </summary>
    [HideInInspector]
    public Transform player;

    /// <summary>
    /// 摄影机控制脚本
    /// </summary>
    private CameraControl cameraControl;

    /// <summary>
    /// 当前距离
    /// </summary>
    private float currentDistance;

    /// <summary>
    /// 上一个建筑物的生成位置
    /// </summary>
    private float lastBuildingPos = StartingPosition;

    /// <summary>
    /// 子弹生成位置
    /// </summary>
    private Queue<float> bulletPos = new Queue<float>();

    /// <summary>
    /// 动物生成位置
    /// </summary>
    private Queue<float> landAnimalPos = new Queue<float>();

    /// <summary>
    /// 飞行动物生成队列
    /// </summary>
    private Queue<float> flyingAnimalPos = new Queue<float>();

    /// <summary>
    /// 墓碑池最大值
    /// </summary>
    private const int TombstoneMax = 3;

    /// <summary>
    /// 墓碑池
    /// </summary>
    private List<GameObject> tombstonePool = new List<GameObject>(TombstoneMax);

    /// <summary>
    /// 墓碑队列下标
    /// </summary>
    private int tombstoneIndex = 0;

    private void Awake()
    {
        // The field hides Component.transform with the new modifier; caching it here means every
        // later use in this class reads this Transform.
        transform = base.transform;
        GameManager.instance.mapCreater = this;
    }

    private void Start()
    {
        // cameraControl supplies viewLeft and viewRight, which place spawned animals and bullets
        // just outside the camera view.
        cameraControl = GameManager.instance.cameraControl;
        // Cave props go under cavernElementContainer rather than ParentNode, so they are made once
        // and survive Recreate.
        CreateCavernElement();
        // The flag is parented to this object, not ParentNode, so Recreate keeps it and only calls
        // SetPosition(1) on it again.
        flag = Instantiate(distanceFlag, transform).GetComponent<DistanceFlag>();
        flag.SetPosition(1);
    }

    /// <summary>
    /// 初始化生成
    /// </summary>
    public void InitializationCreate()
    {
        // Every call builds a fresh node tree. Recreate destroys the previous ParentNode before
        // calling this; without that, the old tree and its objects would stay alongside the new
        // one.
        parentNode = new GameObject("ParentNode").transform   ;
        bulletNode = new GameObject("BulletNode").transform;
        animalNode = new GameObject("AnimalNode").transform;
        pepperNode = new GameObject("PepperNode").transform;
        buildingNode = new GameObject("BuildingNode").transform;
        skyElementNode = new GameObject("SkyElementNode").transform;
        parentNode.SetParent(transform);
        bulletNode.SetParent(parentNode);
        animalNode.SetParent(parentNode);
        pepperNode.SetParent(parentNode);
        buildingNode.SetParent(parentNode);
        skyElementNode.SetParent(parentNode);
        parentNode.SetPositionAndRotation(Vector3.zero, Quaternion.identity);

        // Resetting both counters restarts generation from x 0. The first cycle is built straight
        // away, which fills the position queues that LateUpdate peeks; Queue.Peek throws on an
        // empty queue.
        currentDistance = 0;
        lastBuildingPos = StartingPosition;
        CreateOneCycle();
    }

    /// <summary>
    /// 重新生成
    /// </summary>
    public void Recreate()
    {
        // Queues are cleared so positions from the previous run are not consumed. Destroying
        // ParentNode removes the buildings, peppers, sky elements, animals and bullets under it
        // together. Tombstones and cave props live in other containers and remain.
        bulletPos.Clear();
        landAnimalPos.Clear();
        flyingAnimalPos.Clear();
        Destroy(parentNode.gameObject);

        flag.SetPosition(1);
        InitializationCreate();
    }

    /// <summary>
    /// 创建墓碑
    /// </summary>
    /// <param name="xPos"></param>
    public void CreateTombstone(float xPos)
    {
        //对最大值取余
        int newIndex = (tombstoneIndex % TombstoneMax);
        // Tombstones form a ring of at most three. The first three calls each instantiate one, and
        // newIndex then equals the new element's index. Later calls move an existing one; the
        // fourth call uses 3 % 3 = 0, the oldest.
        if(tombstonePool.Count < TombstoneMax)
        {
            tombstonePool.Add(Instantiate(tombstone, tombstoneContainer));
        }
        Transform tombTrans = tombstonePool[newIndex].transform;
        tombTrans.position = new Vector3(xPos, 0, 0);
        tombstoneIndex++;
    }

    /// <summary>
    /// 销毁子弹
    /// </summary>
    public void DestroyBullet()
    {
        // A new empty BulletNode replaces the destroyed one so CreateBullet still has a parent
        // under ParentNode.
        Destroy(bulletNode.gameObject);
        bulletNode = new GameObject("BulletNode").transform;
        bulletNode.SetParent(parentNode);
    }

    private void LateUpdate()
    {
        // Nothing is generated or spawned while no game is running or while paused.
        if (!GameManager.instance.isGaming || GameManager.instance.isPause)
        {
            return;
        }
        // Generation follows the furthest runner, so in AI mode an AI ahead of the player keeps
        // the map extending. The spawn checks below use the player's x alone.
        float maxPosX = player.position.x;
        if (GameManager.instance.isAIMode)
        {
            foreach (AIControl ai in GameManager.instance.ai)
            {
                if(ai.trans.position.x > maxPosX)
                {
                    maxPosX = ai.trans.position.x;
                }
            }
        }
        // currentDistance is the end of generated ground, and a new cycle is added once that end
        // is less than one cycle ahead. With cycle 100, an end of 200 and a runner at 101, the map
        // is extended from 200 to 300.
        if(currentDistance - maxPosX < GameParameter.cycle)
        {
            CreateOneCycle();
        }
        // Each spawn check is an if, not a loop, so at most one position of each kind is consumed
        // per frame even when the player passed several.
        if (player.position.x > bulletPos.Peek())
        {
            // The position is dequeued even while sprinting, so a bullet position passed during a
            // sprint is dropped, not deferred.
            if (GameManager.instance.playerPhysx.motion != Motion.SprintMotion)
            {
                float height = 0;
                MapType mapType = GameManager.instance.GetMapTypeByPos(player.position.x);
                if (mapType == MapType.Cavern)
                {
                    // Inside the cave the upper bound is 10 instead of bulletUpperHeight.
                    height = Random.Range(GameParameter.bulletLowerHeight, 10);
                }
                else
                {
                    height = Random.Range(GameParameter.bulletLowerHeight, GameParameter.bulletUpperHeight);
                }
                // The bullet is not spawned here: the chosen height, bulletWarnningTime and
                // CreateBullet are handed to the game UI's warning.
                GameManager.instance.gameUI.ShowWarnning(height, GameParameter.bulletWarnningTime, CreateBullet);
            }
            bulletPos.Dequeue();
        }
        if (player.position.x > flyingAnimalPos.Peek())
        {
            int randomAnimalIndex = Random.Range(0, flyingAnimals.Length);
            // Flying animals appear 2 units left of the camera's left edge, with the same upper
            // bound of 10 on height inside the cave.
            float flyAnimalXPos = cameraControl.viewLeft - 2;
            float flyAnimalYPos = 0;
            MapType mapType = GameManager.instance.GetMapTypeByPos(player.position.x);
            if (mapType == MapType.Cavern)
            {
                flyAnimalYPos = Random.Range(GameParameter.flyingAnimalLowerHeight, 10);
            }
            else
            {
                flyAnimalYPos = Random.Range(GameParameter.flyingAnimalLowerHeight, GameParameter.flyingAnimalUpperHeight);
            }
            Instantiate(flyingAnimals[randomAnimalIndex], new Vector3(flyAnimalXPos, flyAnimalYPos, 0), Quaternion.identity, animalNode);
            flyingAnimalPos.Dequeue();
        }
        if (player.position.x > landAnimalPos.Peek())
        {
            Debug.Log("出现动物");
            int randomIndex = Random.Range(0, landAnimals.Length);
            // Land animals appear at y 0, 6 units left of the camera's left edge.
            float animalXPos = cameraControl.viewLeft - 6;
            Instantiate(landAnimals[randomIndex], new Vector3(animalXPos, 0,0), Quaternion.identity, animalNode);
            landAnimalPos.Dequeue();
        }
    }

    /// <summary>
    /// 生成1个循环内容
    /// </summary>
    public void CreateOneCycle()
    {
        // All generators read currentDistance as the start of the cycle being built, so it must
        // advance only after them. With cycle 100, the first call fills 0 to 100 and leaves
        // currentDistance at 100.
        CreateBuilding();
        CreatePepper();
        CreateBulletPos();
        CreateLandAnimalPos();
        CreateFlyingAnimalPos();
        CreateSkyElement();
        currentDistance += GameParameter.cycle;
    }
 
    /// <summary>
    /// 生成建筑物
    /// </summary>
    private void CreateBuilding()
    {
        //以Cycle作为区间（0，Cycle）为1个Cycle 会根据当前Cycle数量 获取对应的区间数据
        int index = Mathf.FloorToInt(currentDistance / GameParameter.cycle);

        // 根据Cycle区间 获取下一个Cycle的距离间隔且不能超过最大值
        float minDistance = Mathf.Min(GameParameter.minDistanceUpperLimit, GameParameter.buildingMinDistance + index * GameParameter.minDistanceIncrease);
        // Both gap bounds change linearly with the cycle index, by minDistanceIncrease and
        // maxDistanceIncrease, and are capped by their upper limits.
        float maxDistance = Mathf.Min(GameParameter.maxDistanceUpperLimit, GameParameter.buildingMaxDistance + index * GameParameter.maxDistanceIncrease);

        // stopDistance leaves one minimum gap before the cycle end. lastBuildingPos carries over
        // between cycles, so building spacing continues across cycle boundaries.
        float stopDistance = (currentDistance + GameParameter.cycle) - minDistance;
        while (true)
        {
            // isBreak is decided before placing, so one more building is placed after
            // lastBuildingPos passes stopDistance, and the position then advances past it. For a
            // cycle from 0 to 100 with minDistance 10, stopDistance is 90 and a building at 95 is
            // still placed. The next cycle then starts from 95 plus one gap.
            bool isBreak = false;
            if (lastBuildingPos > stopDistance)
            {
                isBreak = true;
            }
            // The building set follows the map type at the building's own x. A type outside the
            // three cases places nothing but still advances the position.
            MapType mapType = GameManager.instance.GetMapTypeByPos(lastBuildingPos);
            switch (mapType)
            {
                case MapType.Forest:
                    int forestRandom = Random.Range(0, forestBuildings.Length);
                    Instantiate(forestBuildings[forestRandom], new Vector3(lastBuildingPos, 0, 0), Quaternion.identity, buildingNode);
                    break;
                case MapType.Cavern:
                    int cavernRandom = Random.Range(0, cavernBuildings.Length);
                    Instantiate(cavernBuildings[cavernRandom], new Vector3(lastBuildingPos, 0, 0), Quaternion.identity, buildingNode);
                    break;
                case MapType.Desert:
                    int desertRandom = Random.Range(0, desertBuildings.Length);
                    Instantiate(desertBuildings[desertRandom], new Vector3(lastBuildingPos, 0, 0), Quaternion.identity, buildingNode);
                    break;
            }
            float distance = 0;
            // Before the guide is finished, the gap is exactly minDistance. Afterwards caves draw
            // from minDistance up to the middle of the range, and other types draw from the full
            // range. With bounds 10 and 20, caves get gaps of 10 to 15.
            if (!GameSave.instance.finishGuide)
            {
                distance = Random.Range(minDistance, minDistance);
            }
            else
            {
                if(mapType == MapType.Cavern || !GameSave.instance.finishGuide)
                {
                    distance = Random.Range(minDistance, maxDistance - (maxDistance - minDistance) * 0.5f);
                }
                else
                {
                    distance = Random.Range(minDistance, maxDistance);
                }
            }
            lastBuildingPos += distance;
            if (isBreak)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 生成场景元素
    /// </summary>
    private void CreateSkyElement()
    {
        //以Cycle作为区间（0，Cycle）为1个Cycle 会根据当前Cycle数量 获取对应的区间数据
        int index = Mathf.FloorToInt(currentDistance / GameParameter.cycle);
        //根据Cycle数量决定空中元素的数量且不能少于空中元素下限值
        int count = Mathf.Max(GameParameter.skyElementUpperLimit + index * GameParameter.skyElementCycleChange, GameParameter.skyElementLowerLimit);
        // The sky count uses Max, so it changes with the cycle index by skyElementCycleChange but
        // never drops below skyElementLowerLimit. The segment bounds are half and one and a half
        // times the average spacing; cycle 100 and count 5 give 10 and 30.
        float startX = currentDistance;
        float average = GameParameter.cycle / count;
        float[] totalDistance = RandomUtility.GetSegmentValue(GameParameter.cycle, count, count, average - average * 0.5f, average + average * 0.5f);
        for (int i = 0; i < totalDistance.Length; i++)
        {
            float height = 0;
            // Positions inside the cave are skipped, so caves get no sky elements and such a cycle
            // spawns fewer.
            MapType mapType = GameManager.instance.GetMapTypeByPos(startX + totalDistance[i]);
            if(mapType == MapType.Cavern)
            {
                continue;
            }
            height = Random.Range(GameParameter.skyElementLowerHeight, GameParameter.skyElementUpperHeight);
            int elementIndex = Random.Range(0, skyElements.Length);
            Instantiate(skyElements[elementIndex], new Vector3(startX + totalDistance[i], height, 0), Quaternion.identity, skyElementNode);

        }
    }

    /// <summary>
    /// 生成辣椒
    /// </summary>
    private void CreatePepper()
    {
        //以Cycle作为区间（0，Cycle）为1个Cycle 会根据当前Cycle数量 获取对应的区间数据
        int index = Mathf.FloorToInt(currentDistance / GameParameter.cycle);
        //根据Cycle数量决定辣椒的数量且不能少于辣椒下限值
        int count = Mathf.Max(GameParameter.pepperUpperLimit + index * GameParameter.pepperCycleChange, GameParameter.pepperLowerLimit);
        float startX = currentDistance;
        // Pepper count and spacing follow the same scheme as the sky elements. Cave positions are
        // kept, but their height is capped at 10.
        float average = GameParameter.cycle / count;
        float[] totalDistance = RandomUtility.GetSegmentValue(GameParameter.cycle, count, count, average - average * 0.5f, average + average * 0.5f);
        for (int i = 0; i < totalDistance.Length; i++)
        {
            float height = 0;
            MapType mapType = GameManager.instance.GetMapTypeByPos(startX + totalDistance[i]);
            if (mapType == MapType.Cavern)
            {
                height = Random.Range(GameParameter.pepperLowerHeight, 10);
            }
            else
            {
                height = Random.Range(GameParameter.pepperLowerHeight, GameParameter.pepperUpperHeight);
            }
            Instantiate(pepper, new Vector3(startX + totalDistance[i], height, 0), Quaternion.identity, pepperNode);

        }
    }

    /// <summary>
    /// 生成子弹位置
    /// </summary>
    private void CreateBulletPos()
    {
        //以Cycle作为区间（0，Cycle）为1个Cycle 会根据当前Cycle数量 获取对应的区间数据
        int index = Mathf.FloorToInt(currentDistance / GameParameter.cycle);
        //根据Cycle数量决定子弹会增加的数量不能当数量大于子弹上限值
        int count = Mathf.Min(GameParameter.bulletLowerLimit + index * GameParameter.bulletCycleChange, GameParameter.bulletUpperLimit);
        // Unlike the other counts, the bullet count uses Min: it starts at bulletLowerLimit,
        // changes by bulletCycleChange per cycle, and stops at bulletUpperLimit.
        float average = GameParameter.cycle / count;
        float[] totalDistance = RandomUtility.GetSegmentValue(GameParameter.cycle, count, count, average - average * 0.5f, average + average * 0.5f);
        foreach (float r in totalDistance)
        {
            // Adding the cycle start turns each offset into an absolute x, the form LateUpdate
            // compares with the player's x.
            bulletPos.Enqueue(r + currentDistance);
        }
    }

    /// <summary>
    /// 生成子弹
    /// </summary>
    /// <param name="height">子弹创建的Y坐标</param>
    private void CreateBullet(float height)
    {
        // Bullets spawn 1 unit right of the camera's right edge, at the height chosen when the
        // warning was raised.
        float xPos = cameraControl.viewRight + 1;
        Instantiate(bullet, new Vector3(xPos, height, 0), Quaternion.identity, bulletNode);
    }

    /// <summary>
    /// 创建动物位置
    /// </summary>
    private void CreateLandAnimalPos()
    {
        //以Cycle作为区间（0，Cycle）为1个Cycle 会根据当前Cycle数量 获取对应的区间数据
        int index = Mathf.FloorToInt(currentDistance / GameParameter.cycle);
        //根据Cycle数量决定动物的数量且不能少于动物下限值
        int count = Mathf.Max(GameParameter.landAnimalUpperLimit + index * GameParameter.landAnimalCycleChange, GameParameter.landAnimalLowerLimit);
        // Land animals use the same Max rule, with landAnimalLowerLimit as the floor.
        float average = GameParameter.cycle / count;
        float[] totalDistance = RandomUtility.GetSegmentValue(GameParameter.cycle, count, count, average - average * 0.5f, average + average * 0.5f);
        foreach (float r in totalDistance)
        {
            landAnimalPos.Enqueue(r + currentDistance);
        }
    }

    /// <summary>
    /// 生成飞行动物位置
    /// </summary>
    private void CreateFlyingAnimalPos()
    {
        //以Cycle作为区间（0，Cycle）为1个Cycle 会根据当前Cycle数量 获取对应的区间数据
        int index = Mathf.FloorToInt(currentDistance / GameParameter.cycle);

        //根据Cycle数量决定飞行动物的数量且不能少于飞行动物下限值
        int count = Mathf.Max(GameParameter.flyingAnimalUpperLimit + index * GameParameter.flyingAnimalCycleChange, GameParameter.flyingAnimalLowerLimit);
        // Flying animals use the same Max rule, with flyingAnimalLowerLimit as the floor, queued
        // like the land animals.
        float average = GameParameter.cycle / count;
        float[] totalDistance = RandomUtility.GetSegmentValue(GameParameter.cycle, count, count, average - average * 0.5f, average + average * 0.5f);
        foreach (float r in totalDistance)
        {
            flyingAnimalPos.Enqueue(r + currentDistance);
        }
    }

    /// <summary>
    /// 创建洞窟元素
    /// </summary>
    private void CreateCavernElement()
    {
        // The guidepost stands 50 units before enterCavernDistance, rotated 90 degrees about z.
        // The entry and exit sit beside enterCavernDistance and enterDesertDistance, and all three
        // stay fixed for the scene's lifetime.
        float xPos = GameParameter.enterCavernDistance - 50;
        Instantiate(guidepost, new Vector3(xPos, 0, 0), Quaternion.Euler(0,0,90), cavernElementContainer);
        xPos = GameParameter.enterCavernDistance + 0.45f;
        Instantiate(entry, new Vector3(xPos, 0, 0), Quaternion.identity, cavernElementContainer);
        xPos = GameParameter.enterDesertDistance - 0.4f;
        Instantiate(exit, new Vector3(xPos, 0, 0), Quaternion.identity, cavernElementContainer);
        
    }
}
