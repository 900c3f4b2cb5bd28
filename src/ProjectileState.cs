/*
 * While airborne, looks for a linkable surface and fires the rope at it, which moves the machine
 * to LaunchState. Entering the state either breaks a connected rope or starts plain projectile
 * motion.
 */
using System;
using UnityEngine;

public class ProjectileState : AIPlayerState
{
    private int linkableMask;
    public ProjectileState() : base()
    {
        // The bit for the layer index that NameToLayer returns, used as the raycast mask.
        linkableMask = 1 << LayerMask.NameToLayer("Linkable");
    }
    public override void OnEnter()
    {
        //如果连接着绳子，解除连接
        if (stateMachine.control.rope.isConnecting)
        {
            stateMachine.control.rope.BreakAndProjectile();
        }
        else
        {
            stateMachine.control.physx.DoProjectileMotion();
        }
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        if (stateMachine.control.isTouchPursuer)
        {
            return;
        }
        //AI物理环境
        AIPhysx physx = stateMachine.control.physx;
        // The search runs only while falling or level; frames where the AI is rising return early.
        if (physx.velocity.y > 0)
        {
            return;
        }
        float distance = 0;
        if (stateMachine.control.level == AILevel.Simple)
        {
            distance = 5;
        }
        else if (stateMachine.control.level == AILevel.Middle)
        {
            distance = 6.5f;
        }
        else
        {
            // Hard and any other level get the longest reach.
            distance = 8.5f;
        }
        Vector3 origin = physx.position;
        origin.y += 1;
        RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.right, distance, linkableMask);
        float groundDistance = stateMachine.control.groundDistance;
        //向右检测
        if (hit.transform != null && hit.distance < groundDistance && hit.distance > 0.25f && hit.distance > 0.25f)
        {
            Vector2 point = hit.point;
            point.x += UnityEngine.Random.Range(0.15f, 0.35f);
            point.y += UnityEngine.Random.Range(-0.1f, 0.1f);
            if (stateMachine.control.Launch(point))
            {
                stateMachine.SetToggleParameter("launch", true);
                return;
            }
        }
        // The left side is tried only if no launch happened on the right, and only within 8 units
        // of the ground; with groundDistance 4, left hits must be nearer than 3.
        if (groundDistance < 8)
        {
            RaycastHit2D hit2 = Physics2D.Raycast(origin, Vector2.left, distance, linkableMask);
            if (hit2.transform != null && hit2.distance < groundDistance * 0.75f)
            {
                Vector2 point = hit2.point;
                point.x -= UnityEngine.Random.Range(0.15f, 0.35f);
                point.y += UnityEngine.Random.Range(-0.1f, 0.1f);
                if (stateMachine.control.Launch(point))
                {
                    stateMachine.SetToggleParameter("launch", true);
                    return;
                }
            }
        }
    }
}
