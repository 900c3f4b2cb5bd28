/*
 * Used for the weight 1 any-state transition into DeathState; all of its behaviour is inherited.
 */
using UnityEngine;

public class ToDeath : AIPlayerTransition
{
    public ToDeath(string name, IState toState, AIPlayerStateMachine stateMachine,
        TransitionCondition[] conditions, int weight = 0): base(name,toState, stateMachine,
        conditions, weight)
    {
    }
}
