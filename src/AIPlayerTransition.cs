/*
 * A transition names a target state and a weight, and it passes when all of its conditions pass.
 */
using UnityEngine;

/// <summary>
/// AI转换条件
/// </summary>
public abstract class AIPlayerTransition : ITransition
{
    public int weight { get; set; }
    public string name { get; protected set; }
    public IState toState { get; set; }
    public AIPlayerStateMachine stateMachine { get; protected set; }
    public TransitionCondition[] conditions { protected get; set; }
    public AIPlayerTransition(string name, IState toState, AIPlayerStateMachine stateMachine,
        TransitionCondition[] conditions, int weight = 0)
    {
        this.name = name; this.weight = weight; this.toState = toState;
        this.conditions = conditions;
        this.stateMachine = stateMachine;
    }
    public virtual bool OnCheck()
    {
        // A null condition array never passes, while an empty one passes at once.
        if (conditions == null)
        {
            return false;
        }
        foreach (var condition in conditions)
        {
            // Checking stops at the first failing condition, so later toggle conditions are not
            // read and keep their flags.
            if (!condition.Check())
            {
                return false;
            }
        }
        return true;
    }
}
