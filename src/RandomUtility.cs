/*
 * Places sorted random positions along a length, shrinking gaps that overflow it.
 */
using UnityEngine;

/// <summary>
/// 随机工具
/// </summary>
public static class RandomUtility
{
    /// <summary>
    /// 在[0, length]内随机取minCount~maxCount个从小到大的位置，相邻两个的间隔在minGap~maxGap之间
    /// （间隔总和超过length时按比例缩小），数量为0时返回空数组
    /// </summary>
    public static float[] GetSegmentValue(float length, int minCount, int maxCount, float minGap, float maxGap)
    {
        // The integer Random.Range excludes its upper bound, so maxCount + 1 makes maxCount
        // reachable.
        int count = Random.Range(minCount, maxCount + 1);
        if (count <= 0)
            return new float[0];

        var values = new float[count];
        float span = 0;
        for (int i = 1; i < count; i++)
        {
            span += Random.Range(minGap, maxGap);
            values[i] = span;
        }

        //间隔总和超过长度时按比例缩小
        float scale = span > length ? length / span : 1;
        // Gaps 4 and 5 in length 10 give span 9 and a start from 0 to 1; gaps totalling 12 give
        // scale 10/12, start 0 and values 0, 3.33, 10.
        float start = Random.Range(0, length - span * scale);
        for (int i = 0; i < count; i++)
        {
            values[i] = start + values[i] * scale;
        }
        return values;
    }
} // class RandomUtility
