/*
 * Decides when the swinging AI lets go of the rope. Its release thresholds are drawn at random per
 * level when the state is entered and again after each release.
 */
using System;
using UnityEngine;

public class RopeState : AIPlayerState
{
    private int nextCycle;
    private float nextAngle;
    private float nextVelocity;

    public RopeState() : base()
    {
    }
    public override void OnEnter()
    {
        //更新数据
        GetNextValue();
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        //AI物理环境
        AIPhysx physx = stateMachine.control.physx;
        //相对于绳子原点的垂直角度
        float relativeAngle = Math.RelativeVerticalAngle(physx.position, stateMachine.control.rope.origin);

        //是否符合条件
        if (!physx.isClockwise &&Mathf.Abs(relativeAngle - nextAngle) < 0.05f)
        {
            if (physx.cycleNumber > nextCycle || physx.velocity.sqrMagnitude > nextVelocity)
            {
                stateMachine.control.fsm.SetToggleParameter("breakRope", true);
                GetNextValue();
            }
        }
    }
    /// <summary>
    /// 获取下一次的参数
    /// </summary>
    private void GetNextValue()
    {
        if (stateMachine.control.level == AILevel.Simple)
        {
            nextAngle = UnityEngine.Random.Range(0.75f, 1.4f);
            // Integer Random.Range excludes its maximum, so these levels draw 0 or 1 cycles and
            // Hard always draws 0.
            nextCycle = UnityEngine.Random.Range(0, 2);
            nextVelocity = UnityEngine.Random.Range(0.02f, 0.065f);
        }
        else if (stateMachine.control.level == AILevel.Middle)
        {
            nextAngle = UnityEngine.Random.Range(0.85f, 1.3f);
            nextCycle = UnityEngine.Random.Range(0, 2);
            nextVelocity = UnityEngine.Random.Range(0.035f, 0.06f);
        }
        else if (stateMachine.control.level == AILevel.Hard)
        {
            nextAngle = UnityEngine.Random.Range(1f, 1.25f);
            nextCycle = UnityEngine.Random.Range(0, 1);
            nextVelocity = UnityEngine.Random.Range(0.05f, 0.055f);
        }
    }
}
