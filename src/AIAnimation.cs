/*
 * On Awake, hands itself to the sibling AIControl in place of the base Awake.
 */
using UnityEngine;

public class AIAnimation : PlayerAnimation
{
    private AIControl controller;

    protected override void Awake()
    {
        controller = GetComponent<AIControl>();
        controller.aiAnimation = this;
    }
}
