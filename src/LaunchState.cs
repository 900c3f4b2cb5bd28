/*
 * Waits for the fired rope to attach, then sets the connecting toggle each frame so that
 * LaunchToRope moves the machine to RopeState.
 */
using UnityEngine;

public class LaunchState : AIPlayerState
{
    public LaunchState() : base()
    {
    }

    public override void OnEnter()
    {
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        if (stateMachine.control.rope.isConnecting)
        {
            stateMachine.SetToggleParameter("connecting", true);
        }
    }
}
