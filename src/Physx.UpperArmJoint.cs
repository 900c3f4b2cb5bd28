/*
 * Upper-arm variant of ConnectorJoint. During rope motion, Update aims the arm straight at the
 * player's head transform. In projectile and sprint motion the arm swings through Constraint: it
 * latches a target from the segment rotation, moves toward it at a speed-scaled rate, and latches
 * a new target once it reaches the old one or a limit. Unlike the base class, it adds no
 * angleCorrect, does not clamp the target and does not snap on sprint end.
 */
using UnityEngine;

public class UpperArmJoint : ConnectorJoint
{
    private Transform target;
    private bool startSwaying;

    /// <summary>
    /// Repeats the base caching without calling base.Start, so minAngle and maxAngle are used as
    /// serialized rather than passed through Math.LimitAngleIn180.
    /// </summary>
    protected override void Start()
    {
        joint = GetComponentInChildren<Joint2D>(false);
        rigibody = GetComponentInChildren<Rigidbody2D>(false);
        collider2d = GetComponentInChildren<Collider2D>(false);

        prevPosition = position;

        currAngle = angleCorrect;

        if (physx is AIPhysx)
            ((AIPhysx)physx).controller.onSprintEnd += OnSprintEnd;
        else
            GameManager.instance.onSprintEnd += OnSprintEnd;
    }

    protected override void Update()
    {
        if (Physx.Pause && !GameManager.instance.isWaiting)
            return;

        if (motion == Motion.Not)
        {
            prevPosition = position;
            return;
        }

        if (motion == Motion.RopeMotion)
            OnRopeMotion();
        prevPosition = position;
    }

    public override void DoRopeMotion()
    {
        // The head transform is captured here, so OnRopeMotion relies on DoRopeMotion having run
        // first.
        target = physx.headTrans;
        motion = Motion.RopeMotion;
    }

    private void OnRopeMotion()
    {
        float angle = Math.DirectionAngle(position, target.position);
        if (position.y < target.position.y)
            angle += 90;

        // The angle from the arm to the head, raised by 90 when the arm is below the head, is
        // written with a −90 offset directly to the transform, bypassing the eased angle.
        trans.eulerAngles = new Vector3(0, 0, angle - 90);
    }

    public override void DoSprintMotion()
    {
        startSwaying = true;
        base.DoSprintMotion();
    }

    public override void DoProjectileMotion()
    {
        startSwaying = true;
        // Starts the swing from the pose that rope motion left, so the arm does not jump.
        currAngle = Math.LimitAngleIn180(angle);
        motion = Motion.ProjectileMotion;
    }

    public override void Constraint(Quaternion rotation)
    {
        if (startSwaying)
        {
            if (reverseMotion)
                targetAngle = Quaternion.Inverse(rotation).eulerAngles.z;
            else
                targetAngle = rotation.eulerAngles.z;
            targetAngle = Math.LimitAngleIn180(targetAngle);
            startSwaying = false;
        }

        if (currAngle < targetAngle)
        {
            // The step is not capped at the target: with a step of 10, going from 0 toward 25
            // gives 10, 20, 30. Reaching 30 sets startSwaying, so the next call latches a fresh
            // target; only maxAngle or minAngle clips the overshoot.
            currAngle += flexibility * physx.velocity.magnitude * 10;
            if (currAngle > maxAngle)
            {
                currAngle = maxAngle;
                startSwaying = true;
            }
            if (currAngle >= targetAngle)
                startSwaying = true;
        }
        else if (currAngle > targetAngle)
        {
            currAngle -= flexibility * physx.velocity.magnitude * 10;
            if (currAngle < minAngle)
            {
                currAngle = minAngle;
                startSwaying = true;
            }
            if (currAngle <= targetAngle)
                startSwaying = true;
        }
        angle = currAngle;
    }
} // class UpperArmJoint
