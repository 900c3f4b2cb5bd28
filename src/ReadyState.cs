/*
 * Idle default state; the start toggle moves it to RopeState.
 */
using UnityEngine;

public class ReadyState : AIPlayerState
{
    public ReadyState() : base()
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
