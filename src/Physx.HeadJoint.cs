/*
 * Drives a head joint's angle each frame from the body's motion state. In projectile or sprint
 * motion the angle decays back to zero. In rope motion it follows a target built up from the
 * frame-to-frame change in vertical angle between the current and previous position, limited to
 * [minAngle, maxAngle]. In both cases the angle moves by at most flexibility per Update call.
 */
using UnityEngine;

public class HeadJoint : PhysxJoint
{
    [Header("关节灵活性")]
    public float flexibility = 1f;
    [Header("旋转角度限制")]
    [SerializeField] protected float maxAngle;
    [SerializeField] protected float minAngle;
    private float targetAngle;
    private float currAngle;

    protected override void Start()
    {
        base.Start();
        prevPosition = position;

        minAngle = Math.LimitAngleIn180(minAngle);
        maxAngle = Math.LimitAngleIn180(maxAngle);
    }

    protected override void Update()
    {
        // While paused, the joint keeps updating only if the game is waiting.
        if (Physx.Pause && !GameManager.instance.isWaiting)
        {
            return;
        }

        if (motion == Motion.Not)
        {
            prevPosition = position;
            return;
        }

        if (motion == Motion.ProjectileMotion || motion == Motion.SprintMotion)
        {
            ProjectileMotion();
        }
        else if (motion == Motion.RopeMotion)
        {
            RopeMotion();
        }

        // Recorded after the motion step so the next RopeMotion measures the change across exactly
        // one frame.
        prevPosition = position;
    }

    private void ProjectileMotion()
    {
        if (currAngle > 0)
        {
            currAngle -= flexibility;
            currAngle = Mathf.Max(0, currAngle);
        }
        else if (currAngle < 0)
        {
            currAngle += flexibility;
            currAngle = Mathf.Min(0, currAngle);
        }
        angle = currAngle;
    }


    private void RopeMotion()
    {
        var direction = physx.isClockwise ? -1 : 1;
        // Converts the angle change from radians to degrees using 3.14 for pi, and flips its sign
        // when the swing is clockwise.
        var angle = Math.RelativeVerticalAngle(position, prevPosition) / 3.14f * 180 * direction;
        targetAngle += angle;
        targetAngle = Mathf.Max(Mathf.Min(maxAngle, targetAngle), minAngle);

        if (currAngle < targetAngle)
        {
            currAngle += flexibility;
            currAngle = Mathf.Min(currAngle, targetAngle);
        }
        else if (currAngle > targetAngle)
        {
            currAngle -= flexibility;
            currAngle = Mathf.Max(currAngle, targetAngle);
        }
        this.angle = currAngle;
    }
} // class HeadJoint
