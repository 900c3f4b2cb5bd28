/*
 * Forwards every constructor argument to AIPlayerTransition and adds no behaviour of its own.
 */
using UnityEngine;

public class AnyTransition : AIPlayerTransition
{
    public AnyTransition(string name, IState toState, AIPlayerStateMachine stateMachine,
        TransitionCondition[] conditions, int weight = 0): base(name,toState, stateMachine,
        conditions, weight)
    {
    }
}
