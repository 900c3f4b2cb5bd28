/*
 * Turns pointer input and trigger contacts into player actions. Awake caches the layer masks and
 * registers this component with GameManager. Start then reads the rope, camera and PlayerPhysx
 * that other components registered there, so their Awake calls must have run first. While a round
 * is active, each Update records the furthest x reached. On a click it either releases the rope
 * into a projectile arc or probes around the click point for a linkable target and launches the
 * rope at it. Ground contact kills the player, walls bounce and detach them, and coins, bullets,
 * peppers and pursuers change shared game state.
 */
using UnityEngine;

/// <summary>
/// 玩家的控制
/// </summary>
public class PlayerControl : MonoBehaviour
{
    # region 属性和字段

    /// <summary>
    /// Probe offset as a percentage of screen width: 5 puts each fallback click probe 5% of the
    /// width away, e.g. 54 pixels on a 1080-pixel-wide screen.
    /// </summary>
    public static float offsetRange = 5;

    /// <summary>
    /// 玩家的Transform
    /// </summary>
    public Transform trans { get; protected set; }

    /// <summary>
    /// 粒子特效
    /// </summary>
    [Header("粒子特效")]
    [SerializeField]
    protected GameObject dust;

    /// <summary>
    /// 音效配置文件
    /// </summary>
    [SerializeField]
    [Header("音效配置文件")]
    protected RoleSoundConfig soundConfig;

    /// <summary>
    /// 主相机
    /// </summary>
    protected new Camera mainCamera;

    /// <summary>
    /// 玩家的物理模型
    /// </summary>
    protected PlayerPhysx player;

    /// <summary>
    /// 人物到地面的距离
    /// </summary>
    public float groundDistance
    {
        get
        {
            // Returns -1 as a no-ground marker, both before Awake sets trans and when the downward
            // ray finds nothing on the Boundary layer.
            if (trans == null) { return -1; }
            var hit = Physics2D.Raycast(trans.position, Vector2.down, float.MaxValue, boundaryMask);
            if (hit.transform != null) { return hit.distance; }
            return -1;
        }
    }

    /// <summary>
    /// 玩家拉扯的绳子
    /// </summary>
    public Rope rope { get; set; }

    protected int boundaryMask;

    protected int linkableMask;

    # endregion

    # region 函数

    protected virtual void Awake()
    {
        trans = transform;
        boundaryMask = 1 << LayerMask.NameToLayer("Boundary");
        linkableMask = 1 << LayerMask.NameToLayer("Linkable");

        GameManager.instance.player = gameObject;
        GameManager.instance.playerControl = this;
    }

    protected virtual void Start()
    {
        // These are read in Start rather than Awake because GameManager's fields are filled by
        // other components' Awake calls, such as PlayerPhysx.Awake.
        rope = GameManager.instance.rope;
        mainCamera = GameManager.instance.cameraControl.mainCamera;
        player = GameManager.instance.playerPhysx;
    }

    protected virtual void Update()
    {
        // Distance tracking and input both stop while not playing, dead, paused, waiting, or after
        // a pursuer has been touched.
        if (!GameManager.instance.isGaming || GameManager.instance.isDead || GameManager.instance.isPause
            || GameManager.instance.isWaiting || GameManager.instance.isTouchPursuer)
        { return; }

        //记录人物最远的位置离起点的x偏移，用来计算最远距离
        if (trans.position.x > GameManager.instance.distance)
        {
            // The recorded distance is the largest x reached, so moving back left never lowers it.
            GameManager.instance.distance = trans.position.x;
        }

        //没有完成引导时不开放功能
        if (!GameSave.instance.finishGuide) { return; }
        //冲刺时不能进行任何操作
        if (player.motion == Motion.SprintMotion)
        { return; }
        //按住鼠标左键
        if (InputUnified.GetMouseDown && !rope.isLaunching)
        {
            //点击UI的时候不进行操作
            if (InputUnified.IsClickUI) { return; }

            // A click while attached releases the rope and throws the player into a projectile arc
            // instead of linking again.
            if (rope.isConnecting)
            {
                rope.BreakAndProjectile();
            }
            else
            {
                //射线检测获取点击的对象
                var uiPos = InputUnified.MousePosition;
                var offset = (int)(Screen.width * 0.01f * offsetRange);

                var hit = Physics2D.Raycast(mainCamera.ScreenToWorldPoint(uiPos), Vector2.zero, 100, linkableMask);
                // Probes stop at the first hit. With click point (x, y) and offset o they are
                // tried at (x, y), (x+o, y), (x, y-o) and (x-o, y). A zero direction makes each
                // raycast a point test at that world position.
                if (hit.transform == null)
                {
                    uiPos.x += offset;
                    hit = Physics2D.Raycast(mainCamera.ScreenToWorldPoint(uiPos), Vector2.zero, 100, linkableMask);
                }
                if (hit.transform == null)
                {
                    uiPos.x -= offset;
                    uiPos.y -= offset;
                    hit = Physics2D.Raycast(mainCamera.ScreenToWorldPoint(uiPos), Vector2.zero, 100, linkableMask);
                }
                if (hit.transform == null)
                {
                    uiPos.x -= offset;
                    uiPos.y += offset;
                    hit = Physics2D.Raycast(mainCamera.ScreenToWorldPoint(uiPos), Vector2.zero, 100, linkableMask);
                }

                //如果射线检测到了钩索的目标
                if (hit.transform != null)
                {
                    var target = GetLinkableElement(hit.transform);
                    // A flying animal that was already linked cannot be hooked again.
                    if (target is FlyingAnimalLinkable && (target as FlyingAnimalLinkable).isAfterLinked) { return; }
                    // An empty child at the hit point, parented to the hit object, lets the rope's
                    // anchor follow that object as it moves.
                    var empty = new GameObject("TrackPoint").transform;
                    empty.position = hit.point;
                    empty.SetParent(hit.transform);
                    target.OnLaunch(hit.point);
                    rope.Launch(target, empty, hit.point);

                    SoundManager.instance.PlaySound(soundConfig.ropeLaunch);
                }
            }
        }
    }

    /// <summary>
    /// Runs the same launch sequence as the click path, for a caller that already has the world
    /// point and target transform.
    /// </summary>
    public void Launch(Vector3 worldPos, Transform target)
    {
        var linkElement = GetLinkableElement(target);
        if (linkElement is FlyingAnimalLinkable && (linkElement as FlyingAnimalLinkable).isAfterLinked) { return; }
        var empty = new GameObject("TrackPoint").transform;
        empty.position = worldPos;
        empty.SetParent(target);
        linkElement.OnLaunch(worldPos);
        rope.Launch(linkElement, empty, worldPos);

        SoundManager.instance.PlaySound(soundConfig.ropeLaunch);
    }

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        if (GameManager.instance.isDead || GameManager.instance.isWaiting) { return; }

        //检测是否碰到的边界
        if (collider.gameObject.layer == LayerMask.NameToLayer("Boundary"))
        {
            // Touching any boundary ends a sprint before the ground or wall handling runs.
            if (player.motion == Motion.SprintMotion) { GameManager.instance.PlayerSprint(false); }
            //如果碰到的地面
            if (collider.CompareTag("Ground"))
            {
                if (GameManager.instance.isDead) { return; }
                // The collider's bottom corner is captured before the body turns kinematic; it
                // becomes the joints' death point and, with y set to 0.2, the dust spawn point.
                var min = GetComponent<BoxCollider2D>().bounds.min;
                //断开钩索
                rope.Break();
                //禁用人物发的重力
                player.isKinematic = true;

                GameManager.instance.PlayerDeath();
                //调用关节的死亡效果
                GameManager.instance.playerJoint.Death(min);

                SoundManager.instance.PlaySound(soundConfig.fall);

                min.y = 0.2f;
                Instantiate(dust, min, Quaternion.Euler(90, 0, 0));
            }
            //如果碰到的是墙
            else if (collider.CompareTag("Wall"))
            {
                var player = GameManager.instance.playerPhysx;
                var prev = player.prevPosition;
                // Raycasting from the previous position along the last step's movement finds where
                // the body entered the wall.
                var direction = player.position - player.prevPosition;
                var hit = Physics2D.Raycast(prev, direction, 100, boundaryMask);
                var point = hit.point;

                var resistance = 0.15f;
                var bounds = collider.bounds;
                var min = bounds.min;
                // A contact at the wall's bottom edge counts as hitting its underside, so only
                // vertical speed is reversed: velocity (2, 3) becomes (2, -0.45). Any other
                // contact reverses the whole vector, giving (-0.3, -0.45).
                var isCollisionHorizontal = Mathf.Abs(point.y - min.y) < 0.0001f;
                if (isCollisionHorizontal)
                {
                    var detalVelocity = player.velocity;
                    detalVelocity.y = -detalVelocity.y * resistance;
                    player.velocity = detalVelocity;
                }
                else
                {
                    var detalVelocity = player.velocity;
                    detalVelocity *= -resistance;
                    player.velocity = detalVelocity;
                }
                // After the bounce a hooked rope is released into a projectile arc; without a
                // rope, a projectile arc starts unless sprinting.
                if (rope.isConnecting || rope.isLaunching)
                {
                    rope.BreakAndProjectile();
                }
                else if (player.motion != Motion.SprintMotion)
                {
                    player.DoProjectileMotion();
                }

                Instantiate(dust, point, Quaternion.identity);
            }
        }
        else
        {
            // Non-boundary contacts dispatch on the CollisionElement subtype; other subtypes and
            // colliders without the component do nothing.
            var element = collider.GetComponent<CollisionElement>();
            if (element is Coin) { ContactCoin(element); }
            else if (element is Bullet) { ContactBullet(element); }
            else if (element is Pepper) { ContactPepper(element); }
            else if (element is Pursuer) { ContactPursuer(element); }
        }
    }

    private void ContactCoin(CollisionElement element)
    {
        GameSave.instance.coin++;
    }

    private void ContactBullet(CollisionElement element)
    {
        var force = 0.25f;
        // Velocity is reversed and scaled by 0.25, e.g. (4, -2) becomes (-1, 0.5), then the player
        // detaches into an arc, the camera shakes and the combo resets.
        player.velocity = player.velocity * -force;
        if (rope.isConnecting || rope.isLaunching)
        {
            rope.BreakAndProjectile();
        }
        else
        {
            player.DoProjectileMotion();
        }

        GameManager.instance.cameraControl.Shake(0.15f);
        GameManager.instance.combo = 0;
    }

    private void ContactPepper(CollisionElement element)
    {
        // Peppers touched during a sprint are not counted.
        if (player.motion != Motion.SprintMotion)
            GameManager.instance.specialThing++;
    }

    private void ContactPursuer(CollisionElement element)
    {
        ContactBullet(element);
        // Applies the bullet knockback, then sets the flag that makes Update ignore all further
        // input.
        GameManager.instance.isTouchPursuer = true;
    }

    private void OnDrawGizmosSelected()
    {
        var dis = groundDistance;
        if (dis != -1)
        {
            var target = trans.position;
            target.y -= dis;
            Gizmos.color = Color.red;
            Gizmos.DrawLine(trans.position, target);
        }
    }

    #endregion

    #region 辅助函数

    /// <summary>
    /// Walks up from the given transform until it or an ancestor carries a LinkableElement; returns
    /// null when none does.
    /// </summary>
    protected LinkableElement GetLinkableElement(Transform trans)
    {
        var temp = trans;

        LinkableElement target = null;
        while (temp != null && target == null)
        {
            target = temp.GetComponentInParent<LinkableElement>();
            temp = temp.parent;
        }

        return target;
    }

    #endregion
}
