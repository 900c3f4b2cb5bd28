/*
 * Drives the computer-controlled rival. On Awake it creates its own rope from a prefab and
 * subscribes to the game-start event, while the sibling AIPhysx, AIJoint and AIAnimation
 * components put themselves into its public fields from their own Awake. Launch fires the rope at
 * a linkable element found under a world point. Trigger contacts decide what happens: the ground
 * kills it, walls, bullets and chasers reverse and damp its velocity and drop the rope, and
 * peppers count toward a sprint. State changes reach fsm through toggle and bool parameters.
 */
using System;
using UnityEngine;

public class AIControl : PlayerControl
{
    [SerializeField, Header("绳子预制体")] private GameObject ropePrefab;

    [HideInInspector] public AIPhysx physx;

    [HideInInspector] public AIJoint joint;

    [HideInInspector] public AIAnimation aiAnimation;

    [HideInInspector] public AIPlayerStateMachine fsm;

    [HideInInspector] public AILevel level;

    [HideInInspector] public LinkableElement lastLinking;

    [HideInInspector] public int combo
    {
        get;
        set;
    }

    private int _specialThingNumber;

    private int _comboBuff;

    /// <summary>
    /// 死亡状态
    /// </summary>
    public bool isDead
    {
        get;
        private set;
    }

    /// <summary>
    /// 是否在等待
    /// </summary>
    public bool isWaiting
    {
        get;
        private set;
    }

    /// <summary>
    /// 是否碰到追击者
    /// </summary>
    public bool isTouchPursuer
    {
        get;
        private set;
    }

    public event Action onSprintEnd;

    /// <summary>
    /// 特殊物体数量
    /// </summary>
    public int specialThingNumber
    {
        get
        {
            return _specialThingNumber;
        }
        set
        {
            _specialThingNumber = value;
            // The count is compared with exactly 5, so only a value that lands on 5 starts a
            // sprint. The count then resets to 0 even if Sprint(true) returns early because a
            // sprint is already running.
            if (_specialThingNumber == 5)
            {
                Sprint(true);
                _specialThingNumber = 0;
            }
        }
    }

    /// <summary>
    /// 连击Buff层数
    /// </summary>
    public int comboBuff
    {
        get
        {
            return _comboBuff;
        }
        set
        {
            // Capped at GameParameter.comboBuffLayer; there is no lower bound, so negative values
            // are stored as they are.
            _comboBuff = Mathf.Min(GameParameter.comboBuffLayer, value);
        }
    }

    /// <summary>
    /// 连击带来的速度
    /// </summary>
    public float comboVelocity
    {
        get
        {
            // Grows linearly with the buff layers: with an increase of 0.5, three layers give 1.5.
            return comboBuff * GameParameter.comboVelocityIncrease;
        }
    }

    protected override void Awake()
    {
        trans = transform;
        // Single-bit masks built from the layer indices, used to filter the Physics2D raycasts
        // below.
        boundaryMask = 1 << LayerMask.NameToLayer("Boundary");
        linkableMask = 1 << LayerMask.NameToLayer("Linkable");
        // The rope is spawned under this object's parent rather than as its child. It gets its
        // controller right away, because AIRope.Start reads control.physx.
        rope = Instantiate(ropePrefab, trans.parent).GetComponent<AIRope>();
        (rope as AIRope).SetControl(this);
        // Removed again in OnDestroy so the manager never calls back into a destroyed rival.
        GameManager.instance.onStart += OnGameStart;
    }

    protected override void Start()
    {
        // physx is already set by this point, because AIPhysx.Awake assigns it before any Start
        // runs.
        rope.player = physx;
        rope.DisplayRope(new Vector2(0, 10));
    }

    private void OnDestroy()
    {
        GameManager.instance.onStart -= OnGameStart;
    }

    /// <summary>
    /// Replaces the base Update with an empty body, so PlayerControl's per-frame logic does not run
    /// for the rival.
    /// </summary>
    protected override void Update()
    {

    }

    private void OnGameStart()
    {
        fsm.SetToggleParameter("start", true);
    }

    public bool Launch(Vector3 pos)
    {
        // A zero-direction raycast only finds colliders that overlap pos, so pos must lie on a
        // linkable element.
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, 100, linkableMask);

        if (hit.transform != null)
        {
            LinkableElement element = GetLinkableElement(hit.transform);

            //处理延迟连接元素
            if (element is FlyingAnimalLinkable && (element as FlyingAnimalLinkable).isAfterLinked)
            {
                return false;
            }

            // The anchor is parented to the object that was hit, so the rope end follows that
            // object while it moves.
            Transform point = new GameObject("TrackPoint").transform;
            point.position = hit.point;
            point.SetParent(hit.transform);

            //元素的射线击中效果
            element.OnLaunch(hit.point);

            //产生绳子 
            rope.Launch(element, point, hit.point);

            //绳子发射音效
            SoundManager.instance.PlaySound(soundConfig.ropeLaunch);

            return true;
        }
        return false;
    }

    protected override void OnTriggerEnter2D(Collider2D collider)
    {
        //如果已经死亡的话就之后终点以外的碰撞检测
        if (isDead || isWaiting)
        {
            return;
        }

        if (collider.gameObject.layer == LayerMask.NameToLayer("Boundary"))
        {
            //冲刺状态中碰到终点外的碰撞体直接结束冲刺
            if (physx.motion == Motion.SprintMotion)
            {
                Sprint(false);
            }

            if (collider.CompareTag("Ground"))//如果碰到地面则进入死亡状态
            {
                if (isDead)
                {
                    return;
                }

                // Takes the bottom corner of the rival's box before death handling. The dust then
                // spawns at that x with y fixed at 0.2, rotated 90 degrees about X.
                Vector3 pos = GetComponent<BoxCollider2D>().bounds.min;
                rope.Break();
                isDead = true;
                physx.isKinematic = true;
                joint.Death(pos);
                SoundManager.instance.PlaySound(soundConfig.fall);
                pos.y = 0.2f;
                Instantiate(dust, pos, Quaternion.Euler(90, 0, 0));
                fsm.SetToggleParameter("death", true);
            }
            else if (collider.CompareTag("Wall"))//如果碰到墙壁则以反弹力折射
            {
                // The exact contact point is recovered by casting from last frame's position along
                // this frame's movement.
                Vector2 point = physx.prevPosition;//前一帧坐标
                Vector2 direction = physx.position - physx.prevPosition;//指向当前帧坐标的方向向量

                //使用指向当前坐标的方向折射从前一帧坐标到碰撞边界的射线得到碰撞坐标
                RaycastHit2D hit = Physics2D.Raycast(point, direction, 100, boundaryMask);
                Vector2 hitPoint = hit.point;

                float speedRate = 0.15f;//速度衰减系数

                Vector3 min = collider.bounds.min;

                //判断碰撞坐标是否于碰撞对象的Y轴最低坐标重合确定碰撞面朝向
                bool isEqualsY = Mathf.Abs(hitPoint.y - min.y) < 0.0001f;

                if (isEqualsY)
                {
                    Vector2 v = physx.velocity;
                    v.y = -v.y * speedRate;//因为Y轴上是最低坐标所以只反转Y轴上的速度
                    physx.velocity = v;
                }
                else
                {
                    Vector2 v = physx.velocity;
                    v *= -speedRate;//因为X轴上是最低坐标所以从两边反转速度
                    physx.velocity = v;
                }
                // An active or flying rope is broken into projectile motion. Without a rope,
                // projectile motion starts directly unless the rival is sprinting.
                if (rope.isConnecting || rope.isLaunching)
                {
                    rope.BreakAndProjectile();
                    fsm.SetToggleParameter("breakRope", true);
                }
                else if (physx.motion != Motion.SprintMotion)
                {
                    physx.DoProjectileMotion();
                }
                //生成碰撞面的烟雾特效
                Instantiate(dust, hitPoint, Quaternion.identity);
            }
        }
        else
        {
            //冲刺状态中碰到可碰撞对象不会有影响
            if (physx.motion == Motion.SprintMotion)
            {
                return;
            }

            // Only Bullet, Pepper and Pursuer are handled. Any other element, or a collider
            // without a CollisionElement, falls through every check and is ignored.
            CollisionElement element = collider.GetComponent<CollisionElement>();

            if (element is Bullet)
            {
                ContactBullet(element);
            }
            else if (element is Pepper)
            {
                ContactPepper(element);
            }
            else if (element is Pursuer)
            {
                ContactPursuer(element);
            }
        }
    }

    /// <summary>
    /// 接触到子弹
    /// </summary>
    /// <param name="element"></param>
    private void ContactBullet(CollisionElement element)
    {
        fsm.SetToggleParameter("beHit", true);
        float speedRate = 0.25f;//速度衰减系数
        // Velocity is reversed and cut to a quarter: (8, -2) becomes (-2, 0.5).
        physx.velocity = physx.velocity * -speedRate;
        if (rope.isConnecting || rope.isLaunching)
        {
            rope.BreakAndProjectile();
        }
        else
        {
            physx.DoProjectileMotion();
        }
    }

    /// <summary>
    /// 接触到胡椒
    /// </summary>
    /// <param name="element"></param>
    private void ContactPepper(CollisionElement element)
    {
        // Peppers touched during a sprint are not counted.
        if (physx.motion != Motion.SprintMotion)
        {
            specialThingNumber++;
        }
    }

    /// <summary>
    /// 接触到追击者
    /// </summary>
    /// <param name="element"></param>
    private void ContactPursuer(CollisionElement element)
    {
        // Nothing in this class ever sets this flag back to false.
        isTouchPursuer = true;//标记为碰到追击者，改状态失效之前绝对无法回去
        float speedRate = 0.25f;
        physx.velocity = physx.velocity * -speedRate;
        if (rope.isConnecting || rope.isLaunching)
        {
            rope.BreakAndProjectile();
        }
        else
        {
            physx.DoProjectileMotion();
        }
    }

    /// <summary>
    /// Sprint(true) does nothing while a sprint is already running. Ending a sprint stops the
    /// animation, returns physx and joint to projectile motion, raises onSprintEnd and then clears
    /// the fsm flag, in that order.
    /// </summary>
    public void Sprint(bool isStart)
    {
        if (isStart)
        {
            if (physx.isSprinting)
            {
                return;
            }
            physx.DoSprintMotion();
            joint.DoSprintMotion();
            aiAnimation.PlaySprint();
            fsm.SetBoolParameter("sprint", true);
        }
        else
        {
            aiAnimation.StopAniamtion();
            physx.DoProjectileMotion();
            joint.DoProjectileMotion();
            onSprintEnd();
            fsm.SetBoolParameter("sprint", false);
        }
    }
}
