/*
 * The AI flavour of PlayerPhysx. On Awake it links itself to AIControl, and it forwards combo,
 * combo velocity, last linking and ground distance to that controller. SprintMotion moves the
 * rival during a sprint: it levels the rotation, waits out waitTime, then advances at sprintSpeed
 * with a small sine wave. Once far enough, it finds an end point by raycasting for the next
 * linkable element, and calls controller.Sprint(false) after passing that point.
 */
using UnityEngine;

public class AIPhysx : PlayerPhysx
{
    public AIControl controller
    {
        get;
        private set;
    }

    protected override void Awake()
    {
        isPlayer = false;
        controller = GetComponent<AIControl>();
        controller.physx = this;
        joint = GetComponent<PlayerJoint>();
    }

    protected override void Start()
    {
        rope = controller.rope as AIRope;
        mass = 0.2f;
        // Gravity's Y is negated, so g holds a positive magnitude.
        g = -Physx.Gravity.y;
        // Seeding prevPosition gives the first wall contact a valid movement direction to cast
        // along.
        prevPosition = position;
    }

    protected override int combo
    {
        get
        {
            return controller.combo;
        }
        set
        {
            controller.combo = value;
        }
    }

    protected override float GetComboVelocity()
    {
        return controller.comboVelocity;
    }

    protected override LinkableElement GetLastLinking()
    {
        return controller.lastLinking;
    }

    protected override float GetGroundDistance()
    {
        return controller.groundDistance;
    }

    protected override void SprintMotion()
    {
        //绕Z轴旋转的插值
        if (Math.LimitAngleIn180(trans.eulerAngles.z) != 0f)
        {
            // Eases the Z rotation 10% of the way toward 0 on each call, and snaps it to 0 once
            // the result is below 1.
            float lerp = Mathf.LerpAngle(trans.eulerAngles.z, 0f, 0.1f);
            //如果差异过小则直接赋值
            if (Mathf.Abs(-lerp) < 1f)
            {
                lerp = 0f;
            }
            trans.rotation = Quaternion.Euler(0f, 0f, lerp);
        }

        //冲刺开始有一段缓冲时间
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            velocity = Vector2.zero;
            return;
        }

        // Forward step for this tick; the same x feeds the distance counter and the exit velocity.
        float x = GameParameter.sprintSpeed * Physx.Time;

        //冲刺时的波浪效果
        float y = Mathf.Sin(currSprintDistance * 0.5f) * 0.1f;
        // While lower than sprintHeight above the ground, the rival is also pushed upward each
        // tick.
        if (groundDistance < sprintHeight)
        {
            y += sprintHeight * Physx.Time * 0.1f;
        }
        trans.Translate(x, y, 0, Space.World);
        currSprintDistance += x;

        //如果找不到结束点则向前一关卡的最大距离 + 块大小的射线进行检测
        if (sprintEnd == 0 && currSprintDistance >= GameParameter.sprintDistance)
        {
            LayerMask linkableMask = 1 << LayerMask.NameToLayer("Linkable");
            Vector3 pos = trans.position;
            pos.x += 3;
            pos.y = pos.y - groundDistance + 5;
            RaycastHit2D hit = Physics2D.Raycast(pos, new Vector2(1, 0), 100, linkableMask);
            sprintEnd = hit.point.x - 3;
        }

        if (sprintEnd != 0 && trans.position.x >= sprintEnd)//当x坐标大于终点的时候则终止冲刺
        {
            // The last sprint step's velocity and sprintAngle are set before Sprint(false), so the
            // rival leaves the sprint still moving.
            angle = sprintAngle;
            velocity = new Vector2(x, y);
            controller.Sprint(false);

        }
        else
        {
            velocity = new Vector2(x, y);//赋值速度
        }
    }
}
