/*
 * Takes ProjectileState into LaunchState when the launch toggle fires; its behaviour is inherited
 * unchanged.
 */
using UnityEngine;

public class ToLaunch : AIPlayerTransition
{
    public ToLaunch(string name, IState toState, AIPlayerStateMachine stateMachine,
        TransitionCondition[] conditions, int weight = 0): base(name,toState, stateMachine,
        conditions, weight)
    {
    }
}
