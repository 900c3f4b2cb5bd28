/*
 * Any-state transition into BeHitState; it adds nothing, so it passes when all its conditions
 * pass.
 */
using UnityEngine;

public class ToBeHit : AIPlayerTransition
{
    public ToBeHit(string name, IState toState, AIPlayerStateMachine stateMachine,
        TransitionCondition[] conditions, int weight = 0): base(name,toState, stateMachine,
        conditions, weight)
    {
    }
}
