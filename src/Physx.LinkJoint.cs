using UnityEngine;

public class LinkJoint : PhysxJoint
{
} // class LinkJoint
