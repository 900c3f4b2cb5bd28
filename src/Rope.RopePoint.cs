/*
 * Verlet rope point tied to its parent by a rest length. Rope calls ResetPhysx when the chain is
 * laid out, Move once per frame and Constraints several times per frame. Forces collected by
 * AddForce apply for one Move and are then cleared.
 */
using UnityEngine;

public class RopePoint : PhysxPoint
{
    private Rope rope;

    private Vector2 direction;

    void Start()
    {
        mass = 0.01f;

        rope = GetComponentInParent<Rope>();
    }

    public override void ResetPhysx()
    {
        // Previous equals current, so the point starts at rest; the rest length is the current
        // distance to the parent.
        prevPosition = transform.position;
        direction = DefaultDirection;
        acceleration = Vector2.zero;
        if (parent != null)
            length = Vector2.Distance(parent.position, position);
        else
            length = 0;
    }

    public override void AddForce(Vector2 force, Space space)
    {
        if (space == Space.World)
        {
            acceleration += invMass * force;
        }
        else
        {
            // A Vector3 converts to a Vector4 with w set to 0, so the matrix rotates and scales
            // the force without translating it.
            var value = (Vector3)(trans.localToWorldMatrix * new Vector3(force.x, force.y));
            acceleration += invMass * (Vector2)value;
        }
    }

    public override void Translate(Vector2 v)
    {
        prevPosition += v;
        position += v;
    }

    public override void Move()
    {
        if (isKinematic)
        {
            // Kinematic points keep their position and carry no velocity into later steps.
            prevPosition = position;
            return;
        }

        var t = Physx.Time;
        var deltaPos = t * t * (this.acceleration + Physx.Gravity);

        var velocity = position - prevPosition;

        if (rope.isLinkingFlyingAnimal)
        {
            // While linked to a flying animal, horizontal velocity loses a quarter each step.
            velocity.x *= 0.75f;
        }

        prevPosition = position;
        position = position + Damping * velocity + deltaPos;
        acceleration = Vector2.zero;
    }

    public override float Constraints()
    {
        if (parent == null)
        {
            return 0;
        }
        // Skips the link when neither end can move.
        if (parent.invMass + invMass <= 0)
        {
            return 0;
        }

        Vector2 p1 = parent.position;
        Vector2 p2 = position;
        Vector2 dir = p1 - p2;
        float magnitude = dir.magnitude;

        if (magnitude <= MinDistance)
        {
            direction = MinDistance * Random.insideUnitCircle;
        }
        else
        {
            direction = dir / magnitude;
        }

        float delta = (magnitude - length);
        // The correction is shared by inverse mass. With equal inverse masses, each end moves half
        // of delta, and the two ends move toward each other when the link is too long.
        Vector2 velocity = delta / (parent.invMass + invMass) * direction;
        position = p2 + velocity * invMass;
        parent.position = p1 - velocity * parent.invMass;

        // The squared stretch is the error Rope sums: a link 0.1 too long reports 0.01.
        return delta * delta;
    }
} // class RopePoint
