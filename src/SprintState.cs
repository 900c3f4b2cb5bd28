/*
 * Does nothing itself; clearing the sprint bool sends it to ProjectileState.
 */
using UnityEngine;

public class SprintState : AIPlayerState
{
    public SprintState() : base()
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
