/*
 * Declares one Do method per Motion value, plus Death at a 2D collision point.
 */
using UnityEngine;

//关节运动接口
public interface IJoint
{
    void DoNot();
    void DoUniformFallMotion();
    void DoRopeMotion();
    void DoProjectileMotion();
    void DoSprintMotion();
    void Death(Vector2 collisionPoint);
}
