/*
 * Used from ReadyState and LaunchState into RopeState; it only forwards its constructor arguments.
 */
using UnityEngine;

public class ToRope : AIPlayerTransition
{
    public ToRope(string name, IState toState, AIPlayerStateMachine stateMachine,
        TransitionCondition[] conditions, int weight = 0): base(name,toState, stateMachine,
        conditions, weight)
    {
    }
}
