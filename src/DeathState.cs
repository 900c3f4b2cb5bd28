/*
 * Does nothing itself; the machine takes no transition out of it.
 */
using UnityEngine;

public class DeathState : AIPlayerState
{
    public DeathState() : base()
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
    }

}
