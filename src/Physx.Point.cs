/*
 * Abstract Verlet rope point. parent and length define the link it keeps, Move integrates one
 * step, and Constraints corrects the link and returns an error that Rope sums to decide when to
 * stop iterating.
 */
using UnityEngine;

public abstract class PhysxPoint : PhysxBase, IPoint
{
    protected const float MinDistance = 0.000001f;
    protected const float Damping = 1f;

    protected static Vector2 DefaultDirection = new Vector2(0, 1);

    [HideInInspector] public PhysxBase parent;
    [HideInInspector] public float length;

    public abstract void ResetPhysx();
    public abstract void AddForce(Vector2 force, Space space);
    public abstract void Translate(Vector2 v);
    public abstract void Move();
    public abstract float Constraints();
} // Physx.Point
