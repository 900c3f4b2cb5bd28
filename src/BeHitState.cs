/*
 * Waits a random time that depends on the AI level, then asks to return to ProjectileState.
 */
using System;
using UnityEngine;

public class BeHitState : AIPlayerState
{
    private float timer;
    public BeHitState() : base()
    {
    }
    public override void OnEnter()
    {
        // Harder levels draw shorter waits; a level outside these three leaves the previous timer
        // value in place.
        if (stateMachine.control.level == AILevel.Simple)
        {
            timer = UnityEngine.Random.Range(1f, 1.5f);
        }
        else if (stateMachine.control.level == AILevel.Middle)
        {
            timer = UnityEngine.Random.Range(0.5f, 1f);
        }
        else if (stateMachine.control.level == AILevel.Hard)
        {
            timer = UnityEngine.Random.Range(0.25f, 0.75f);
        }
    }
    public override void OnExit()
    {

    }
    public override void OnUpdate()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            // This is set every frame once the timer runs out, until BeHitToProjectile consumes
            // it.
            stateMachine.SetToggleParameter("beHitEnd", true);
        }
    }
}
