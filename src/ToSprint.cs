/*
 * Any-state transition into SprintState that passes while the sprint bool is true; its behaviour
 * is inherited.
 */
using UnityEngine;

public class ToSprint : AIPlayerTransition
{
    public ToSprint(string name, IState toState, AIPlayerStateMachine stateMachine,
        TransitionCondition[] conditions, int weight = 0): base(name,toState, stateMachine,
        conditions, weight)
    {
    }
}
