/*
 * Adds to the base tree one random branch prefab near the trunk top, plus a column of bars
 * alternating on each side of the trunk. It runs after base.CreateShape, so it reads the already
 * randomized trunk scale. It compares that scale with originalScale, captured in TreeShape.Awake
 * before any reshaping.
 */
using UnityEngine;

/// <summary>
/// 杨树形状
/// </summary>
public class PoplarShape : TreeShape
{
    /// <summary>
    /// 树枝
    /// </summary>
    [HeaderAttribute("树枝形状")]
    [SerializeField]
    protected GameObject[] branchs;

    /// <summary>
    /// 树两边的竖条
    /// </summary>
    [HeaderAttribute("树两边的竖条")]
    [SerializeField]
    private GameObject treeBar;

    /// <summary>
    /// 竖条的父物体
    /// </summary>
    [HeaderAttribute("竖条的父物体")]
    [SerializeField]
    private Transform barParent;

    protected override void CreateShape()
    {
        base.CreateShape();
        //树干的大小
        Vector3 trunkScale = trunk.transform.localScale;
        //基础树干宽度和树干实际宽度的差值
        float widthDifference = originalScale.x - trunkScale.x;

        int index = Random.Range(0, branchs.Length);
        Vector3 origin = new Vector3(0, trunkScale.y - 2, 0.1f);
        Transform branchTrans = Instantiate(branchs[index], transform).transform;

        branchTrans.localPosition = origin;
        Transform left = branchTrans.Find("Left");
        Transform right = branchTrans.Find("Right");

        // Left and Right get opposite local x positions of half the width change. A trunk 0.4
        // narrower than its original puts Left at 0.2 and Right at -0.2.
        left.localPosition = new Vector3(widthDifference * 0.5f, 0, 0);
        right.localPosition = new Vector3(-widthDifference * 0.5f, 0, 0);

        // Half the time the whole branch is mirrored by a negative x scale.
        if (Random.value < 0.5f)
        {
            //转向
            branchTrans.localScale = new Vector3(-1, 1, 1);
        }

        //放置非树叶树干
        float leafArea = trunkScale.y - 10;
        // There is one bar slot per 1.5 units of trunk height above the first 10. A trunk height
        // of 16 gives leafArea 6 and count 4, and under 2 slots no bars are placed.
        int count = Mathf.FloorToInt(leafArea / (5 / 10f * 3));

        //不包含顶部和底部 顶部不放随机显示的可以看到一个完整的建筑
        if (count < 2)
        {
            return;
        }
        float[] positions = RandomUtility.GetSegmentValue(leafArea, count - 2, count, 12 / 10f, 15 / 10f);

        bool isLeft = false;
        // Bars sit half the trunk width plus 0.1 out from the centre and are raised by 3. Because
        // isLeft flips before use, the first bar goes on the left.
        float barDis = trunkScale.x / 2 + 0.1f;
        for (int i = 0; i < positions.Length; i++)
        {
            isLeft = !isLeft;
            Transform barTrans = Instantiate(treeBar, barParent).transform;
            //偶数放在左边 奇数放右边
            if (isLeft)
            {
                barTrans.localPosition = new Vector3(-barDis, positions[i] + 3, 0);
            }
            else
            {
                barTrans.localPosition = new Vector3(barDis, positions[i] + 3, 0);
            }
        }
    }
}
