/*
 * On Awake, registers itself as AIControl's joint and points every entry in joints at the sibling
 * PlayerPhysx, which is the AIPhysx here.
 */
using UnityEngine;

public class AIJoint : PlayerJoint
{
    private AIControl controller;

    protected override void Awake()
    {
        controller = GetComponent<AIControl>();
        controller.joint = this;
        PlayerPhysx physx = GetComponent<PlayerPhysx>();
        foreach (var v in joints)
        {
            v.SetPhysxTarget(physx);
        }
    }
}
