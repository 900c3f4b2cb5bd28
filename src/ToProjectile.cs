/*
 * Used by three transitions into ProjectileState, from the rope, sprint and hit states; its
 * behaviour is inherited.
 */
using UnityEngine;

public class ToProjectile : AIPlayerTransition
{
    public ToProjectile(string name, IState toState, AIPlayerStateMachine stateMachine,
        TransitionCondition[] conditions, int weight = 0): base(name,toState, stateMachine,
        conditions, weight)
    {
    }
}
