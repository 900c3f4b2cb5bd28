/*
 * Drives an AI player's behaviour each frame through a fixed graph of states built once in Awake.
 * Named parameters are written from outside, or by the states themselves, through the
 * Set*Parameter methods, and conditions read them. Each Update first evaluates the any-state
 * transitions, then runs the current state's OnUpdate and then its own transition check. State
 * changes go through SetCurrentState, so the outgoing state's OnExit runs before the new state's
 * OnEnter. Seven of the eight parameters are one-shot toggles, so a flag set during OnUpdate can
 * be read by the same frame's transition check.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIPlayerStateMachine : MonoBehaviour,IStateMachine
{
    public AIControl control { get; private set; }
    public IState currentState { get; private set; }
    public IState defaultState { get; private set; }
    public List<ITransition> anyStateTransiton { get; private set; }
    public Dictionary<string, IState> states { get; private set; }

    /// <summary>
    /// Maps each parameter name to its object; the setters and ResetStateMachine reach parameters
    /// only through this map.
    /// </summary>
    private Dictionary<string, TransitionParameter> parameters;

    private void Awake()
    {
        control = GetComponent<AIControl>();
        // Gives the control a back reference to this machine; RopeState reaches the machine again
        // through it.
        control.fsm = this;
        InitStateMachine();
    }
    private void Update()
    {
        // Any-state transitions are checked before the current state runs, so a state entered here
        // gets its first OnUpdate in the same frame.
        CheckAnyStateTransition();
        if (currentState != null)
        {
            currentState.OnUpdate();
            currentState.CheckTransition();
        }
    }
    /// <summary>
    /// 初始化状态机
    /// </summary>
    private void InitStateMachine()
    {
        RopeState ropeState = new RopeState();
        DeathState deathState = new DeathState();
        ReadyState readyState = new ReadyState();
        BeHitState beHitState = new BeHitState();
        SprintState sprintState = new SprintState();
        LaunchState launchState = new LaunchState();
        ProjectileState projectileState = new ProjectileState();

        //初始化参数
        BoolParameter sprint = new BoolParameter();
        ToggleParameter beHit = new ToggleParameter();
        ToggleParameter start = new ToggleParameter();
        ToggleParameter death = new ToggleParameter();
        ToggleParameter launch = new ToggleParameter();
        ToggleParameter beHitEnd = new ToggleParameter();
        ToggleParameter breakRope = new ToggleParameter();
        ToggleParameter connecting = new ToggleParameter();
        parameters = new Dictionary<string, TransitionParameter>();
        parameters.Add("beHit", beHit);
        parameters.Add("start", start);
        parameters.Add("death", death);
        parameters.Add("sprint", sprint);
        parameters.Add("launch", launch);
        parameters.Add("beHitEnd", beHitEnd);
        parameters.Add("breakRope", breakRope);
        parameters.Add("connecting", connecting);
        //初始化条件
        ToggleCondition isBeHit = new ToggleCondition(beHit);
        // Each transition gets a single condition. The last argument is its weight, and only
        // AnyToDeath has weight 1, so it outranks the other any-state transitions.
        ToBeHit anyToBeHit = new ToBeHit("AnyToBeHit", beHitState, this, new TransitionCondition[] { isBeHit }, 0);
        ToggleCondition isDeath = new ToggleCondition(death);
        ToDeath anyToDeath = new ToDeath("AnyToDeath", deathState, this, new TransitionCondition[] { isDeath }, 1);
        BoolCondition isSprint = new BoolCondition(sprint, true);
        ToSprint anyToSprint = new ToSprint("AnyToSprint", sprintState, this, new TransitionCondition[] { isSprint }, 0);
        ToggleCondition beBreakRope = new ToggleCondition(breakRope);
        ToProjectile ropeToPrijectile = new ToProjectile("RopeToProjectile", projectileState, this, new TransitionCondition[] { beBreakRope }, 0);
        // This uses the same sprint parameter as AnyToSprint with the opposite target, so
        // SprintState is left for ProjectileState as soon as sprint is false.
        BoolCondition noSpirnt = new BoolCondition(sprint, false);
        ToProjectile sprintToProjectile = new ToProjectile("SprintToProjectile", projectileState, this, new TransitionCondition[] { noSpirnt }, 0);
        ToggleCondition isLaunch = new ToggleCondition(launch);
        ToLaunch projectileToLaunch = new ToLaunch("ProjectileToLaunch", launchState, this, new TransitionCondition[] { isLaunch }, 0);
        ToggleCondition isStart = new ToggleCondition(start);
        ToRope readyToRope = new ToRope("ReadyToRope", ropeState, this, new TransitionCondition[] { isStart }, 0);
        ToggleCondition isLaunchRope = new ToggleCondition(connecting);
        ToRope launcgToRope = new ToRope("LaunchToRope", ropeState, this, new TransitionCondition[] { isLaunchRope }, 0);
        ToggleCondition noBeHit = new ToggleCondition(beHitEnd);
        ToProjectile beHitToProjectile = new ToProjectile("BeHitToProjectile", projectileState, this, new TransitionCondition[] { noBeHit }, 0);

        readyState.Init(this, "Default", "ReadyState", new ITransition[] { readyToRope });
        ropeState.Init(this, "Default", "RopeState", new ITransition[] { ropeToPrijectile });
        launchState.Init(this, "Default", "LaunchState", new ITransition[] { launcgToRope });
        projectileState.Init(this, "Default", "ProjectileState", new ITransition[] { projectileToLaunch });
        // DeathState gets no outgoing transitions, and CheckAnyStateTransition ignores any-state
        // transitions while it is current, so death holds until ResetStateMachine.
        deathState.Init(this, "Default", "DeathState", null);
        sprintState.Init(this, "Default", "SprintState", new ITransition[] { sprintToProjectile });
        beHitState.Init(this, "Default", "BeHitState", new ITransition[] { beHitToProjectile });

        // List order settles ties: CheckAnyStateTransition keeps the first passing transition
        // unless a later one has a strictly higher weight.
        anyStateTransiton = new List<ITransition>();
        anyStateTransiton.Add(anyToDeath);
        anyStateTransiton.Add(anyToBeHit);
        anyStateTransiton.Add(anyToSprint);

        defaultState = readyState;
        // currentState is still null at this point, so only readyState.OnEnter runs.
        SetCurrentState(defaultState);
    }
    public void SetCurrentState(IState state)
    {
        if (currentState != null)
        {
            currentState.OnExit();
        }
        currentState = state;
        currentState.OnEnter();
    }
    public void CheckAnyStateTransition()
    {
        if (anyStateTransiton != null)
        {
            ITransition bestTransition = null;
            // Every transition is checked, not just until the first one passes, so each toggle in
            // this list is consumed every frame even when its transition loses. For example, if
            // death and beHit are set together, the machine enters DeathState and the beHit flag
            // is spent.
            foreach (ITransition transition in anyStateTransiton)
            {
                if (transition.OnCheck())
                {
                    if(bestTransition==null|| bestTransition.weight < transition.weight)
                    {
                        bestTransition = transition;
                    }
                }
            }
            //已在目标状态时不重新进入，死亡后不再离开
            if (bestTransition != null && bestTransition.toState != currentState && !(currentState is DeathState))
            {
                SetCurrentState(bestTransition.toState);
            }
        }
    }
    public void ResetStateMachine()
    {
        // The state is set directly instead of through SetCurrentState, so the outgoing state's
        // OnExit is not called; every parameter is then restored to its default.
        currentState = defaultState;
        defaultState.OnEnter();
        foreach (var kv in parameters)
        {
            kv.Value.ResetValue();
        }
    }

    /// <summary>
    /// The Set*Parameter methods do nothing when the name is unknown or the stored parameter is of
    /// another type.
    /// </summary>
    public void SetFloatParameter(string name, float value)
    {
        TransitionParameter parameter;
        if (parameters.TryGetValue(name, out parameter))
        {
            if (parameter is FloatParameter)
            {
                ((FloatParameter)parameter).value = value;
            }
        }
    }
    public void SetIntParameter(string name, int value)
    {
        TransitionParameter parameter;
        if (parameters.TryGetValue(name, out parameter))
        {
            if (parameter is IntParameter)
            {
                ((IntParameter)parameter).value = value;
            }
        }
    }
    public void SetToggleParameter(string name, bool value)
    {
        TransitionParameter parameter;
        if (parameters.TryGetValue(name, out parameter))
        {
            if (parameter is ToggleParameter)
            {
                ((ToggleParameter)parameter).value = value;
            }
        }
    }
    public void SetBoolParameter(string name, bool value)
    {
        TransitionParameter parameter;
        if (parameters.TryGetValue(name, out parameter))
        {
            if (parameter is BoolParameter)
            {
                ((BoolParameter)parameter).value = value;
            }
        }
    }
}
