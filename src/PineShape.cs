/*
 * Adds up to four branch prefabs down a pine trunk, inside the TreeShape.CreateShape override. It
 * runs after base.CreateShape, so it works from the already randomized trunk scale.
 */
using UnityEngine;

/// <summary>
/// 树形状脚本
/// </summary>
public class PineShape : TreeShape
{
    [HeaderAttribute("树枝形状")]
    [SerializeField]
    private GameObject branch;
    private int count = 4;
    private float distance = 2.5f;
    private float trunkWidth = 2.56f;
    protected override void CreateShape()
    {
        base.CreateShape();
        Transform trans = transform;
        Vector3 scale = trunk.transform.localScale;
        float yPos = scale.y - distance;
        float xScale = scale.x - trunkWidth;
        // The first branch sits 2.5 below the trunk's y scale, and each next one 2.5 lower, while
        // still above 4.5. A y scale of 10 gives a single branch at 7.5.
        while (yPos > 4.5f && count > 0)
        {
            Transform branchTrans = Instantiate(branch, trans).transform;
            branchTrans.localPosition = new Vector3(0, yPos, 0.1f);
            // When the trunk's x scale is under 2.56, both leaves move inward by the shortfall; an
            // x scale of 2.2 shifts each leaf 0.36 toward the middle.
            if (xScale < 0)
            {
                Transform left = branchTrans.Find("LeftLeaf");
                Transform right = branchTrans.Find("RightLeaf");
                left.localPosition = new Vector3(left.localPosition.x - xScale, left.localPosition.y, left.localPosition.z);
                right.localPosition = new Vector3(right.localPosition.x + xScale, right.localPosition.y, right.localPosition.z);
            }
            yPos -= distance;
            count--;
        }
    }
}
