/*
 * The rope used by the rival. Awake gathers the child points and hides the LineRenderer, and Start
 * takes the controller's physx as player and applies a random rope config. SetControl must run
 * before Start, and AIControl.Awake does this right after instantiating the rope. It runs ahead of
 * the other scripts, so its rope item is set before AIControl.Start displays the rope.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[DefaultExecutionOrder(-1)]
public class AIRope : Rope
{
    private AIControl control;

    protected override void Awake()
    {
        GetComponentsInChildren(true, points);
        segments = points.Count;
        lr = GetComponent<LineRenderer>();
        lr.enabled = false;
        material = lr.material;
    }

    protected override void Start()
    {
        player = control.physx;
        // The integer overload of Random.Range excludes its upper bound, so any element can be
        // picked; an empty data list still yields index 0.
        SetRope(GameManager.instance.ropeConfig.data[Random.Range(0, GameManager.instance.ropeConfig.data.Count)]);
    }

    public void SetControl(AIControl control)
    {
        this.control = control;
    }
}
