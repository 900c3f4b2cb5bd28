/*
 * Moves the player as a point mass in one of four motion states: a fall, a projectile arc computed
 * in closed form from its launch values, a rope swing stepped Verlet-style and held to the rope
 * length by Constraints, and a scripted sprint. Each Do method resets its state's values and sets
 * motion; DoProjectileMotion and DoRopeMotion also switch the PlayerJoint pose. Update then steps
 * the fall, arc and sprint through Move. Forces gather in acceleration through AddForce. During a
 * swing in play, entries into the pivot's right half raise or reset GameManager's combo, and a
 * coroutine pushes slow swings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 人物的物理模型
/// </summary>
public class PlayerPhysx : PhysxPoint
{
    #region 属性和字段

    /// <summary>
    /// 玩家拉扯的绳子
    /// </summary>
    public Rope rope { get; protected set; }

    /// <summary>
    /// 人物的运动状态
    /// </summary>
    public Motion motion { get; protected set; }

    /// <summary>
    /// 是否正在冲刺
    /// </summary>
    public bool isSprinting { get { return motion == Motion.SprintMotion; } }

    /// <summary>
    /// Holds the velocity from before the latest step; detalVelocity compares against it, and every
    /// movement step overwrites it.
    /// </summary>
    protected Vector2 prevVelocity;

    /// <summary>
    /// 速度差
    /// </summary>
    public float detalVelocity { get { return velocity.magnitude - prevVelocity.magnitude; } }

    /// <summary>
    /// Positive gravity magnitude, set in Start as minus Physx.Gravity.y.
    /// </summary>
    protected float g;

    #region 自由落体

    protected float t;

    /// <summary>
    /// 上一次的垂直位置
    /// </summary>
    protected float prevFallPos;

    /// <summary>
    /// 自由落体阶段提供一个自由的加速度
    /// </summary>
    protected Vector2 uniformFallAccle;

    #endregion

    #region 抛物线

    /// <summary>
    /// 抛物线方向，1是上，-1是下
    /// </summary>
    protected int projectileDir;

    /// <summary>
    /// 抛物线的速度
    /// </summary>
    protected float v;

    /// <summary>
    /// The launch angle comes from acos(vx / v), so it lies between 0 and pi and its sine is never
    /// negative; projectileDir carries the vertical sign.
    /// </summary>
    protected float theta;

    protected float sinTheta;

    protected float cosTheta;

    /// <summary>
    /// 抛物线运动的时候的原始位置
    /// </summary>
    protected Vector2 projectilePos;

    /// <summary>
    /// 是否是顺时针旋转
    /// </summary>
    public bool isClockwiseRotation { get; protected set; }

    /// <summary>
    /// 抛物线旋转的速度
    /// </summary>
    [SerializeField]
    [Header("斜抛运动中的旋转速度")]
    protected float rotationSpeed = 1;

    #endregion

    /// <summary>
    /// 当前绳索匹配时的方向
    /// </summary>
    protected Vector2 direction;

    /// <summary>
    /// 旋转的插值大小
    /// </summary>
    protected float rotationLerp;

    /// <summary>
    /// 人物刚体绳索的半径
    /// </summary>
    public float radius { get { return rope.length; } }

    /// <summary>
    /// 冲刺之后的角度
    /// </summary>
    [Header("冲刺之后的角度")]
    [SerializeField]
    protected float sprintAngle;

    /// <summary>
    /// 冲刺前等待时间
    /// </summary>
    [Header("冲刺前等待时间")]
    [SerializeField]
    protected float sprintWaitTime;

    /// <summary>
    /// Seconds left in the frozen pause before a sprint starts moving, counted down with
    /// Time.deltaTime.
    /// </summary>
    protected float waitTime;

    protected float currSprintDistance;

    protected float sprintHeight = 8.5f;

    /// <summary>
    /// Zero means the sprint's end x has not been found yet.
    /// </summary>
    protected float sprintEnd;

    /// <summary>
    /// 人物绳索的支点
    /// </summary>
    public Vector2 origin { get { return rope.origin; } }

    /// <summary>
    /// 和绳线直接连接的四肢的角度
    /// </summary>
    public float detalAngle { get { return Mathf.Max(Vector2.Angle(prevPosition - origin, position - origin), 0.0001f); } }

    /// <summary>
    /// 周期
    /// </summary>
    public float cycle { get { return 360 / detalAngle * Physx.Time; } }

    /// <summary>
    /// 角速度
    /// </summary>
    public float angularVelocity { get { return 2 * Mathf.PI / cycle; } }

    /// <summary>
    /// 线速度
    /// </summary>
    public float linearVelocity { get { return 2 * Mathf.PI * radius / cycle; } }

    /// <summary>
    /// 转速
    /// </summary>
    public float rotationalSpeed { get { return 1 / cycle; } }

    /// <summary>
    /// 表示方向已经偏离速度方向多少度
    /// </summary>
    public float directionErrorAngle { get; protected set; }

    /// <summary>
    /// 是否在顺时针转动 ,不一定会被锁死
    /// </summary>
    public bool isClockwise { get; protected set; }

    /// <summary>
    /// 是否处于右半圆
    /// </summary>
    public bool isRightHalfCircle { get; protected set; }

    /// <summary>
    /// 从右半圆到左半圆的运动周期数
    /// </summary>
    public int cycleNumber { get; protected set; }

    /// <summary>
    /// 头顶空物体
    /// </summary>
    [Header("头顶空物体")]
    public Transform headTrans;

    /// <summary>
    /// 头顶的世界位置
    /// </summary>
    public Vector2 headPos { get { return headTrans.position; } }

    /// <summary>
    /// 头顶和人物位置之间的距离
    /// </summary>
    public float headToBodyDistance { get { return Vector2.Distance(position, headPos); } }

    /// <summary>
    /// 是否是玩家
    /// </summary>
    public bool isPlayer { get; protected set; }

    protected PlayerJoint joint;

    #region 快捷方式

    /// <summary>
    /// These shortcuts read and write GameManager; they are virtual so a subclass can supply its
    /// own values.
    /// </summary>
    protected virtual int combo { get { return GameManager.instance.combo; } set { GameManager.instance.combo = value; } }

    protected float comboVelocity { get { return GetComboVelocity(); } }

    protected virtual float GetComboVelocity()
    {
        return GameManager.instance.comboVelocity;
    }

    protected LinkableElement lastLinking { get { return GetLastLinking(); } }

    /// <summary>
    /// 上一个钩索的目标
    /// </summary>
    protected virtual LinkableElement GetLastLinking()
    {
        return GameManager.instance.lastLinking;
    }

    protected float groundDistance { get { return GetGroundDistance(); } }

    protected virtual float GetGroundDistance()
    {
        return GameManager.instance.playerControl.groundDistance;
    }

    #endregion

    #endregion

    #region 函数

    protected virtual void Awake()
    {
        isPlayer = true;
        GameManager.instance.playerPhysx = this;
        joint = GetComponent<PlayerJoint>();
    }

    protected virtual void Start()
    {
        rope = GameManager.instance.rope;
        mass = 0.2f;//设置质量
        g = -Physx.Gravity.y;
        // Starting prevPosition at position gives the first Verlet step zero implied velocity.
        prevPosition = position;
    }

    void Update()
    {
        // Stepping stops while physics is paused, unless GameManager is in its waiting phase.
        if (Physx.Pause && !GameManager.instance.isWaiting) { return; }
        // The rope swing is not stepped here; it advances only when Move is called while in that
        // state.
        if (motion == Motion.RopeMotion) { return; }
        Move();
    }

    public override void Move()
    {
        // A kinematic body only keeps prevPosition equal to position, so its implied velocity
        // stays zero.
        if (isKinematic) { prevPosition = position; return; }

        if (motion == Motion.UniformFallMotion)
        {
            UniformFallMotion();
        }
        else if (motion == Motion.ProjectileMotion)
        {
            ProjectileMotion();
        }
        else if (motion == Motion.RopeMotion)
        {
            RopeMotion();
        }
        else if (motion == Motion.SprintMotion)
        {
            SprintMotion();
        }
    }

    public void DoUniformFallMotion()
    {
        t = 0;
        prevFallPos = 0;
        uniformFallAccle = Vector2.zero;
        motion = Motion.UniformFallMotion;
    }

    private void UniformFallMotion()
    {
        if (isKinematic) { prevPosition = position; return; }

        var time = Physx.Time;
        uniformFallAccle += time * time * acceleration;
        // Each step t grows by 0.5 * Physx.Time * MotionSpeed, and height is linear in t, so y
        // drops by a constant amount per step: with g 10, time 0.02 and speed 1, t grows 0.01 and
        // y falls 0.05.
        t += time * 0.5f * Physx.MotionSpeed;
        var height = 0.5f * g * t;
        var pos = position;
        pos.y -= height - prevFallPos;
        pos += uniformFallAccle;
        // Forces add time squared times acceleration to a carried offset; any upward part is bled
        // off by each step's drop and clamped at zero.
        if (uniformFallAccle.y > 0)
        {
            uniformFallAccle.y -= time * (height - prevFallPos);
            if (uniformFallAccle.y < 0) { uniformFallAccle.y = 0; }
        }
        prevFallPos = height;

        prevVelocity = velocity;
        prevPosition = position;
        position = pos;

        // Clearing acceleration makes each AddForce count only once.
        acceleration = Vector2.zero;
    }

    public void DoProjectileMotion()
    {
        var time = Physx.Time;
        var deltaVelocity = time * time * acceleration;
        t = 0; //time *0.5f加速度计算时并不是之前所想的带入初速度进行计算，所以不能*0.5
        // Velocity plus the pending force change, divided by Physx.Time, gives the launch speed
        // for the closed-form arc.
        var velocity = (this.velocity + deltaVelocity) / time;
        //正交分解速度
        v = velocity.magnitude;
        // For a launch velocity of (3, -4): v is 5, projectileDir is -1, theta is acos(0.6), sin
        // is 0.8 and cos is 0.6. The arc is then x = 3t and y = -4t - g t^2 / 2 from
        // projectilePos. A zero speed gives theta 0.
        projectileDir = velocity.y < 0 ? -1 : 1;
        theta = v == 0 ? 0 : Mathf.Acos(velocity.x / v);
        sinTheta = Mathf.Sin(theta);
        cosTheta = Mathf.Cos(theta);
        projectilePos = position;

        //正在顺时针旋转就把角速度反过来
        isClockwiseRotation = isClockwise;

        // Forces are folded into the launch values, so they are cleared here.
        acceleration = Vector2.zero;

        motion = Motion.ProjectileMotion;

        if (joint == null) { joint = GetComponent<PlayerJoint>(); }
        joint.DoProjectileMotion();
    }

    private void ProjectileMotion()
    {
        if (isKinematic)
        {
            prevPosition = position;
            return;
        }

        // Any new force restarts the arc from the current position and velocity, since the path is
        // computed from launch values.
        if (acceleration != Vector2.zero) { DoProjectileMotion(); }
        t += Physx.Time * Physx.MotionSpeed;

        var p = new Vector2();
        p.x = v * t * cosTheta;
        // Position comes from the launch point and the elapsed t, not from the previous step.
        p.y = v * t * sinTheta * projectileDir - g * t * t / 2;
        p += projectilePos;

        //角度（角速度）与速度大小成正比
        if (isClockwiseRotation)
        {
            // Spin per frame is 20 * rotationSpeed degrees per unit of speed, in the direction
            // captured at launch.
            trans.Rotate(0, 0, -velocity.magnitude * 20 * rotationSpeed);
        }
        else
        {
            trans.Rotate(0, 0, +velocity.magnitude * 20 * rotationSpeed);
        }

        prevVelocity = velocity;
        prevPosition = position;
        position = p;
    }

    public void DoRopeMotion()
    {
        if (motion == Motion.UniformFallMotion)
        {
            //计算绳线切线方向
            var direction = (position - origin);
            // Coming out of a fall, the speed is kept but turned along the rope's tangent, so the
            // body starts moving around the pivot.
            var tangent = Math.InverseTangent(direction);

            //根据方向将速度调整到绳线切线方向
            velocity = Math.Resize(tangent, velocity.magnitude);
            joint.FirstTimeLauchRope();
        }

        // Resetting rotationLerp restarts Rotate's easing, and resetting cycleNumber restarts the
        // combo count for this link.
        rotationLerp = 0;
        cycleNumber = 0;

        motion = Motion.RopeMotion;
        joint.DoRopeMotion();
    }

    private void RopeMotion()
    {
        if (isKinematic)
        {
            prevPosition = position;
            return;
        }

        var time = Physx.Time;
        var deltaVelocity = time * time * (acceleration + Physx.Gravity);
        // The implied velocity is position minus prevPosition plus gravity times time squared,
        // scaled by Damping; then time squared times forces plus gravity is added.
        var velocity = position - prevPosition;

        velocity += Physx.Gravity * time * time;
        // Horizontal speed is cut by a quarter while hooked to a flying animal.
        if (rope.isLinkingFlyingAnimal) { velocity.x *= 0.75f; }
        prevVelocity = velocity;
        prevPosition = position;
        position = position + Damping * velocity + deltaVelocity;

        acceleration = Vector2.zero;
        // Before play or while waiting, the swing only keeps itself going; during play it also
        // drives the combo.
        if (GameManager.instance.isWaiting || !GameManager.instance.isGaming)
        {
            RopeMotionInReady();
        }
        else
        {
            RopeMotionInPlay();
        }
    }

    /// <summary>
    /// 游戏未开始时的运动过程
    /// </summary>
    private void RopeMotionInReady()
    {
        var rotationDir = position - origin;

        //计算角度以判断是否处于圆的右半部分
        var angle = Mathf.Acos(rotationDir.x / rotationDir.magnitude);
        var isRightHalfCircle = angle < 0.5f * Mathf.PI;

        // Each crossing of the pivot's vertical line, and each change of turning direction, adds a
        // local-x push of -5 when clockwise and +5 otherwise.
        if (isRightHalfCircle != this.isRightHalfCircle)
        {
            if (isClockwise)
                AddForce(new Vector2(-5, 0), Space.Self);
            else
                AddForce(new Vector2(5, 0), Space.Self);
        }
        this.isRightHalfCircle = isRightHalfCircle;

        var prevIsClockwise = this.isClockwise;
        isClockwise = Math.IsClockwise(origin, this.prevPosition, this.position);
        if (prevIsClockwise != isClockwise)
        {
            if (isClockwise)
                AddForce(new Vector2(-5, 0), Space.Self);
            else
                AddForce(new Vector2(5, 0), Space.Self);
        }
    }

    /// <summary>
    /// 游戏进行中时的运动过程
    /// </summary>
    private void RopeMotionInPlay()
    {
        // Swings on a flying animal skip combo counting and the extra push.
        if (rope.isLinkingFlyingAnimal) { return; }

        //半径
        var r = position - origin;

        //计算角度以判断是否处于圆的右半部分
        var angle = Mathf.Acos(r.x / r.magnitude);
        var isRightHalfCircle = angle < 0.5f * Mathf.PI;

        //逆时针转动时从左半部分进入右半部分
        if (isRightHalfCircle && !this.isRightHalfCircle && !this.isClockwise)
        {
            if (Math.RelativeHorizontalAngle(velocity, Vector2.zero) > 2)
                StartCoroutine(AddForceCorou());
            ++cycleNumber;
            if (cycleNumber == 1)
            {
                if (velocity.magnitude > GameParameter.comboVelocityLowerLimit)
                {
                    if (lastLinking != rope.linkTarget)
                    {
                        combo++;
                    }
                }
                else
                {
                    combo = 0;
                }
            }
            else if (cycleNumber >= 3)
            {
                combo = 0;
            }
        }
        this.isRightHalfCircle = isRightHalfCircle;

        isClockwise = Math.IsClockwise(origin, this.prevPosition, this.position);
        // Any clockwise step resets the combo.
        if (isClockwise)
        {
            combo = 0;
        }

        var directon = (position - origin).normalized;
        var normal = isClockwise ? Math.Tangent(directon) : Math.InverseTangent(directon);
        // Angle between the velocity and the tangent for the current turning direction.
        directionErrorAngle = Vector2.Angle(normal, velocity);
    }

    /// <summary>
    /// 协程对物体施加力，使角度改变的时候速度会变大
    /// </summary>
    private IEnumerator AddForceCorou()
    {
        // While the body is below the pivot in a counterclockwise swing, it is pushed along local
        // x whenever speed is under maxVelocity / 0.75. ratio is capped at 5, which also bounds
        // the infinite ratio at zero speed. rat is 1 at radius 10, 2 at radius 20 and about 0.97
        // at radius 5. With comboVelocity 0, speed 0.2 and radius 10, the push is 2 * 1 * 3.5 = 7.
        var maxVelocity = 0.4f + comboVelocity;
        while ((!isClockwise && position.y < origin.y) && motion == Motion.RopeMotion)
        {
            // While paused outside the waiting phase, it waits a frame without pushing.
            if (GameManager.instance.isPause && !GameManager.instance.isWaiting) { yield return null; }
            else
            {
                var ratio = maxVelocity / velocity.magnitude;
                if (ratio > 0.75f)
                {
                    ratio = Mathf.Min(ratio, 5);
                    var rat = Mathf.Pow(radius * 0.1f - 1, 5) + 1;
                    AddForce(new Vector2(ratio * rat * 3.5f, 0), Space.Self);
                }

                yield return null;
            }
        }
    }

    public override float Constraints()
    {
        // Distance constraint between this point and its parent; if both inverse masses are zero,
        // neither can move and nothing is corrected.
        if (parent == null) { return 0; }
        if (parent.invMass + invMass <= 0) return 0f;

        var parentPos = parent.position;
        var thisPos = this.position;
        var delta = parentPos - thisPos;
        var deltaLength = delta.magnitude;
        if (deltaLength <= MinDistance)
        {
            // Coincident points get a random tiny direction so the correction still has a
            // direction.
            direction = MinDistance * Random.insideUnitCircle;
        }
        else
        {
            direction = delta / deltaLength;
        }
        var error = deltaLength - length;

        // The correction is split by inverse mass: with length 5, distance 6 and both inverse
        // masses 1, each point moves 0.5 toward the other and 1 is returned. A parent with inverse
        // mass 0 leaves the whole correction to this point.
        var force = (error / (parent.invMass + invMass)) * direction;
        position = thisPos + force * invMass;
        parent.position = parentPos - force * parent.invMass;

        return error * error;
    }

    public void Rotate()
    {
        if (parent == null) { return; }

        if (parent.invMass + invMass <= 0) { return; }

        var directon = (parent.position - position).normalized;
        // rotationLerp grows by Physx.Time on each call, so the turn toward the rope eases in
        // until it reaches 1, after which the rotation is set directly.
        if (rotationLerp < 1)
        {
            rotationLerp += Physx.Time;

            trans.rotation = Quaternion.Lerp(trans.rotation, Quaternion.FromToRotation(DefaultDirection, directon), rotationLerp);
        }
        else
        {
            trans.rotation = Quaternion.FromToRotation(DefaultDirection, directon);
        }

        //只保留z轴翻转
        var euler = trans.eulerAngles;
        if (trans.eulerAngles.x != 0 || trans.eulerAngles.y != 0)
        {
            euler.x = 0;
            euler.y = 0;
            trans.eulerAngles = euler;
        }
    }

    public void DoSprintMotion()
    {
        motion = Motion.SprintMotion;
        sprintEnd = 0;
        currSprintDistance = 0;
        // A sprint begins with a freeze of sprintWaitTime and detaches any rope.
        waitTime = sprintWaitTime;
        if (rope.isLaunching || rope.isConnecting)
        { rope.Break(); }
    }

    protected virtual void SprintMotion()
    {
        // Eases the tilt 10% toward upright each step and snaps it to 0 once it is under 1 degree.
        if (Math.LimitAngleIn180(trans.eulerAngles.z) != 0)
        {
            var lerp = Mathf.LerpAngle(trans.eulerAngles.z, 0, 0.1f);
            if (Mathf.Abs(-lerp) < 1) { lerp = 0; }
            trans.rotation = Quaternion.Euler(0, 0, lerp);
        }

        if (waitTime > 0)
        {
            // The freeze counts real frame time and holds velocity at zero; when it ends, the game
            // is unpaused and the effect camera is turned off.
            waitTime -= Time.deltaTime;
            velocity = Vector2.zero;
            if (waitTime <= 0)
            {
                GameManager.instance.SetPause(false);
                GameManager.instance.cameraControl.SetEffectCamera(false);
            }
            return;
        }

        var dis = GameParameter.sprintSpeed * Physx.Time;
        // Adds a small sine bob along the sprint distance, plus a climb of 0.85 * Physx.Time
        // whenever the ground is closer than sprintHeight. This includes groundDistance's -1 for
        // no ground.
        var height = Mathf.Sin(currSprintDistance * 0.5f) * 0.1f;
        if (groundDistance < sprintHeight)
        {
            height += sprintHeight * Physx.Time * 0.1f;
        }
        trans.Translate(dis, height, 0, Space.World);
        currSprintDistance += dis;

        if (sprintEnd == 0 && currSprintDistance >= GameParameter.sprintDistance)
        {
            // Once sprintDistance is covered, one ray is cast to the right, starting 3 units ahead
            // and 5 units above the ground, toward Linkable objects. The sprint then ends 3 units
            // before the hit point.
            var layerMask = 1 << LayerMask.NameToLayer("Linkable");
            var end = trans.position;
            end.x += 3;
            end.y -= groundDistance - 5;
            var hit = Physics2D.Raycast(end, new Vector2(1, 0), 100, layerMask);
            sprintEnd = hit.point.x - 3;
        }
        if (sprintEnd != 0 && trans.position.x >= sprintEnd)
        {
            // At the end, the body takes sprintAngle and keeps the last step's displacement as its
            // velocity while GameManager ends the sprint.
            angle = sprintAngle;
            this.velocity = new Vector2(dis, height);
            GameManager.instance.PlayerSprint(false);
        }
        else
        {
            velocity = new Vector2(dis, height);
        }
    }

    public override void ResetPhysx()
    {
        direction = DefaultDirection;
        acceleration = Vector2.zero;
        // Rope length becomes the current distance to the parent, which Constraints then holds.
        length = Vector2.Distance(parent.position, position);
    }

    public override void AddForce(Vector2 force, Space space)
    {
        if (space == Space.World)
        {
            acceleration += invMass * force;
        }
        else
        {
            // Local forces are rotated by the transform and resized to their original magnitude,
            // so the transform's scale does not change their strength.
            var worldForce = (Vector3)(trans.localToWorldMatrix * new Vector3(force.x, force.y));
            worldForce = Math.Resize(worldForce, force.magnitude);
            acceleration += invMass * (Vector2)worldForce;
        }
    }

    public override void Translate(Vector2 v)
    {
        // Moving both positions shifts the body without changing its Verlet velocity.
        prevPosition += v;
        position += v;
    }

    private void OnDrawGizmos()
    {
        if (motion == Motion.RopeMotion)
        {
            var directon = (position - origin).normalized;
            var normal = Math.InverseTangent(directon);
            var middle = (directon + normal).normalized;

            var middle1 = (normal + middle).normalized;
        }
    }

    #endregion
}
