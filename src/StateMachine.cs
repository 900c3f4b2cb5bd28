/*
 * Contracts for a state machine. States are keyed by name and tracked as current and default.
 * Transitions are checked from each state and from any state, and each transition carries a
 * weight, a target state and write-only conditions.
 */
using System.Collections.Generic;

public interface IStateMachine
{
    IState currentState { get; }
    IState defaultState { get; }
    List<ITransition> anyStateTransiton { get; }
    Dictionary<string, IState> states { get; }     
    void SetCurrentState(IState state);
}
public interface IState
{
    string tag { get; set; }
    string name { get; }
    ITransition[] transitions { get; }
    void OnEnter();
    void OnExit();
    void OnUpdate();
    void CheckTransition();
}
public interface ITransition
{
    int weight { get; }
    string name { get; }
    IState toState { get; }
    TransitionCondition[] conditions { set; }
    bool OnCheck();
}
