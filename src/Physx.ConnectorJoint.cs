/*
 * Eases a joint's rotation angle toward a target taken from the segment rotation that
 * JointConnector passes to Constraint. The target is the rotation's z angle, inverted when
 * reverseMotion is set, clamped to [minAngle, maxAngle] and then offset by angleCorrect. Each call
 * moves currAngle toward that target by a step that grows with the player's speed. A sprint-end
 * event comes from the AI controller for AIPhysx and from GameManager otherwise, and it makes the
 * next call jump straight to the target. physx must be set through SetPhysxTarget before Start
 * subscribes.
 */
using UnityEngine;

public class ConnectorJoint : PhysxJoint
{
    [Header("关节灵活性")]
    public float flexibility = 1f;
    [Header("角度约束")]
    [SerializeField] protected float minAngle;
    [SerializeField] protected float maxAngle;
    [Header("角度修正")]
    [SerializeField] protected float angleCorrect;
    [Header("反向运动")]
    public bool reverseMotion;
    protected bool sprintEnd = false;

    protected float currAngle;
    protected float targetAngle;

    protected override void Start()
    {
        base.Start();
        prevPosition = position;

        // Starts at the offset alone, which is the value a zero target produces when zero lies
        // within the limits.
        currAngle = angleCorrect;
        minAngle = Math.LimitAngleIn180(minAngle);
        maxAngle = Math.LimitAngleIn180(maxAngle);

        if (physx is AIPhysx)
            ((AIPhysx)physx).controller.onSprintEnd += OnSprintEnd;
        else
            GameManager.instance.onSprintEnd += OnSprintEnd;
    }

    protected virtual void OnDestroy()
    {
        if (physx is AIPhysx)
            ((AIPhysx)physx).controller.onSprintEnd -= OnSprintEnd;
        else
            GameManager.instance.onSprintEnd -= OnSprintEnd;
    }

    protected virtual void OnSprintEnd()
    {
        sprintEnd = true;
    }

    public override void DoSprintMotion()
    {
        motion = Motion.SprintMotion;
    }

    public virtual void Constraint(Quaternion rotation)
    {
        // 确定目标角度
        if (reverseMotion)
            targetAngle = Quaternion.Inverse(rotation).eulerAngles.z;
        else
            targetAngle = rotation.eulerAngles.z;
        targetAngle = Math.LimitAngleIn180(targetAngle);
        // Clamping happens before the offset is added, so the final target can leave the limits by
        // angleCorrect: with limits -30..30 and angleCorrect 10, it ranges over -20..40.
        targetAngle = Mathf.Min(targetAngle, maxAngle);
        targetAngle = Mathf.Max(targetAngle, minAngle);
        targetAngle += angleCorrect;

        if (sprintEnd)
        {
            sprintEnd = false;
            currAngle = targetAngle;
        }

        if (currAngle < targetAngle)
        {
            // The step is flexibility × speed × 10 per call and is capped at the target:
            // flexibility 1 and speed 0.5 give a step of 5, so 0 reaches a target of 12 as 5, 10,
            // 12.
            currAngle += flexibility * physx.velocity.magnitude * 10;
            currAngle = Mathf.Min(currAngle, targetAngle);
        }
        else if (currAngle > targetAngle)
        {
            currAngle -= flexibility * physx.velocity.magnitude * 10;
            currAngle = Mathf.Max(currAngle, targetAngle);
        }
        angle = currAngle;
    }
} // class ConnectorJoint
