/*
 * Swaps the background under this object by map type. Set destroys every existing child,
 * instantiates the forest, cavern or desert prefab under this transform, places it at local (10,
 * 0, 0) with no rotation, and records the type.
 */
using UnityEngine;

/// <summary>
/// 背景变换器
/// </summary>
public class BackgroundChanger : MonoBehaviour
{
    /// <summary>
    /// 当前的地图类型
    /// </summary>
    public MapType currentType { get; private set; }

    /// <summary>
    /// Transform
    /// </summary>
    public Transform trans { get; private set; }

    [SerializeField]
    private GameObject forest;

    [SerializeField]
    private GameObject cavern;

    [SerializeField]
    private GameObject desert;

    private void Awake()
    {
        trans = transform;
    }

    /// <summary>
    /// 设置背景类型
    /// </summary>
    /// <param name="mapType"></param>
    public void Set(MapType mapType)
    {
        // Returning early for the same type avoids destroying and re-instantiating an identical
        // background.
        if (mapType == currentType) { return; }

        //清空已有的背景
        foreach (Transform item in trans)
        {
            // Unity defers Destroy to the end of the frame, so the children are still enumerable
            // while this loop runs.
            Destroy(item.gameObject);
        }

        //设置新的背景
        Transform newBGTrans = null;
        switch (mapType)
        {
            case MapType.Forest:
                newBGTrans = Instantiate(forest, trans).transform;
                break;
            case MapType.Cavern:
                newBGTrans = Instantiate(cavern, trans).transform;
                break;
            case MapType.Desert:
                newBGTrans = Instantiate(desert, trans).transform;
                break;
            default:
                break;
        }

        newBGTrans.localPosition = new Vector3(10, 0, 0);
        newBGTrans.localRotation = Quaternion.identity;
        currentType = mapType;
    }
}
