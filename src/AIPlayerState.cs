/*
 * Base class for the rival's state-machine states. Init stores the owning machine, tag, name and
 * outgoing transitions; CheckTransition picks which transition to follow, and subclasses provide
 * enter, exit and update.
 */
using UnityEngine;

public abstract class AIPlayerState : IState
{
    public string tag
    {
        get;
        set;
    }

    public string name
    {
        get;
        private set;
    }

    public ITransition[] transitions
    {
        get;
        private set;
    }

    public AIPlayerStateMachine stateMachine
    {
        get;
        private set;
    }

    public void Init(AIPlayerStateMachine stateMachine, string tag, string name, ITransition[] transitions)
    {
        this.tag = tag;
        this.name = name;
        this.transitions = transitions;
        this.stateMachine = stateMachine;
    }

    public void CheckTransition()
    {
        if (transitions == null)
        {
            return;
        }

        // Every transition's OnCheck is evaluated, and the passing one with the highest weight
        // wins; on equal weights the earliest is kept. For passing weights 1, 3, 3, the first 3 is
        // chosen. If none pass, the state stays as it is.
        ITransition trans = null;
        foreach (var v in transitions)
        {
            if (v.OnCheck())
            {
                if (trans == null)
                {
                    trans = v;
                }
                else if (trans.weight < v.weight)
                {
                    trans = v;
                }
            }
        }

        if (trans != null)
        {
            stateMachine.SetCurrentState(trans.toState);
            return;
        }
    }

    public abstract void OnEnter();

    public abstract void OnExit();

    public abstract void OnUpdate();
}
