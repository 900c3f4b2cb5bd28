/*
 * Base for body joints that follow the player's physics. The Do* methods only record which Motion
 * the joint is in, and subclasses read that value in Update. Start caches the first active
 * Joint2D, Rigidbody2D and Collider2D among the children, and Death later switches these on so the
 * part falls under Unity physics.
 */
using UnityEngine;

public abstract class PhysxJoint : PhysxBase, IJoint
{
    protected Motion motion;
    protected Joint2D joint;
    protected Rigidbody2D rigibody;
    protected Collider2D collider2d;
    protected PlayerPhysx physx;

    public void SetPhysxTarget(PlayerPhysx physx)
    {
        this.physx = physx;
    }

    protected virtual void Start()
    {
        joint = GetComponentInChildren<Joint2D>(false);
        rigibody = GetComponentInChildren<Rigidbody2D>(false);
        collider2d = GetComponentInChildren<Collider2D>(false);
    }

    protected virtual void Update()
    {
        if (Physx.Pause)
            return;

        prevPosition = position;

        if (motion == Motion.Not)
            return;
    }

    public virtual void DoNot()
    {
        motion = Motion.Not;
    }

    /// <summary>
    /// Treated the same as DoNot.
    /// </summary>
    public virtual void DoUniformFallMotion()
    {
        motion = Motion.Not;
    }

    public virtual void DoProjectileMotion()
    {
        motion = Motion.ProjectileMotion;
    }

    public virtual void DoRopeMotion()
    {
        motion = Motion.RopeMotion;
    }

    public virtual void DoSprintMotion()
    {
        motion = Motion.SprintMotion;
    }

    public virtual void Death(Vector2 collisionPoint)
    {
        if (collider2d == null)
            return;
        Vector2 speed = physx.velocity;
        float mag = speed.magnitude;
        speed.Normalize();
        Vector2 up = new Vector2(0, 1);
        // Pushes along the average of the travel direction and straight up: velocity (3, 0) gives
        // a direction of about (0.71, 0.71) and a force of 2250 along it.
        Vector2 direction = (speed + up).normalized;
        collider2d.enabled = true;
        rigibody.WakeUp();
        rigibody.AddForce(mag * 750 * direction);
        if (joint != null)
            joint.enabled = true;
        DoNot();
    }
} // class PhysxJoint
