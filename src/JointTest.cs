/*
 * Chains three rope points by parent links (p1 to p2 to p3) and then calls ResetPhysx on the two
 * children.
 */
using UnityEngine;

public class JointTest : MonoBehaviour
{
    public RopePoint p1;
    public RopePoint p2;
    public RopePoint p3;

    private void Start()
    {
        p2.parent = p1;
        p3.parent = p2;

        p2.ResetPhysx();
        p3.ResetPhysx();
    }
}
