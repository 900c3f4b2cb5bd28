/*
 * Opens windows from Resources prefabs as children of this object and keeps them on a stack, so
 * only the top window receives clicks. Awake derives a CanvasScaler width-or-height match value
 * from the screen aspect. Each window opened by ShowUI or ShowTipUI gets that value unless its
 * UIMatchElement supplies one. Closing pops and destroys the top window and re-enables raycasting
 * on the window below. Tips are never pushed, so the stack operations leave them alone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// UI管理器
/// </summary>
public class UIManager : MonoBehaviour
{
    #region 属性
    public static UIManager instance
    { get; private set; }
    //此脚本所在物体用作父物体
    void Awake()
    {
        instance = this;

        // The aspect is compared for exact float equality with the listed ratios, and unlisted
        // ones fall to the last two branches. A match value of 0 scales by width and 1 by height.
        // For example, 1920×1080 matches the first case and gives 1, 1024×768 gives 0.2, and
        // 2560×1080 (about 2.37) is unlisted and not below 16:9, so it gets 1.
        aspect = (float)Screen.width / Screen.height;
        if (aspect == 1920f / 1080f)
        {
            matchRate = 1f;
        }
        else if (aspect == 2.1653333333333333333333333333333f)
        {
            matchRate = 1f;
        }
        else if (aspect == 4f / 3f)
        {
            matchRate = 0.2f;
        }
        else if (aspect == 3f / 2f)
        {
            matchRate = 0f;
        }
        else if (aspect == 16f / 10f)
        {
            matchRate = 0f;
        }
        else if (aspect == 5f / 3f)
        {
            matchRate = 0f;
        }
        else if (aspect == 2f / 1f)
        {
            matchRate = 1f;
        }
        else if (aspect < 16f / 9)
        {
            // Unlisted screens narrower than 16:9 match width; wider unlisted ones match height.
            matchRate = 0f;
        }
        else
        {
            matchRate = 1f;
        }
    }
    #endregion
    #region 外观比 匹配值
    float aspect;
    float matchRate;
    #endregion
    #region 加载前的摄像机
    [SerializeField]
    Camera uiCamera;
    #endregion
    #region UI的路径
    public const string WindowsPath = "UI/Windows/";
    public const string PrefabsPath = "UI/Prefabs/";
    #endregion
    #region 辅助属性
    //存储UI物体的栈
    Stack<GameObject> stack = new Stack<GameObject>();
    #endregion
    #region 打开与关闭UI
    /// <summary>
    /// 打开一个窗口
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject ShowUI(string name)
    {
        if (stack.Count > 0)
        {
            GameObject topGo = stack.Peek();
            // Disabling the GraphicRaycaster stops the covered window from receiving clicks while
            // the new one is on top.
            topGo.GetComponent<GraphicRaycaster>().enabled = false;
        }

        GameObject prefabToTBeInstantiate = Resources.Load<GameObject>(WindowsPath + name);

        //按照外观比设置匹配率
        UIMatchElement matchElement = prefabToTBeInstantiate.GetComponent<UIMatchElement>();

        if (matchElement == null)
        {
            // The value is written on the loaded prefab before Instantiate, so the clone starts
            // with it; the prefab must carry a CanvasScaler and a Canvas.
            prefabToTBeInstantiate.GetComponent<CanvasScaler>().matchWidthOrHeight = matchRate;
        }
        else
        {
            float specifiedRate = matchElement.GetScale(aspect);
            // A result of -1 from GetScale falls back to the global matchRate.
            if (specifiedRate == -1)
            {
                specifiedRate = matchRate;
            }

            prefabToTBeInstantiate.GetComponent<CanvasScaler>().matchWidthOrHeight = specifiedRate;
        }

        GameObject goToBeUse = Instantiate(prefabToTBeInstantiate);
        goToBeUse.GetComponent<Canvas>().worldCamera = uiCamera;//设置摄像机

        // Passing false for worldPositionStays keeps the prefab's local layout under this object
        // instead of preserving its world position.
        goToBeUse.transform.SetParent(transform, false);
        stack.Push(goToBeUse);
        return goToBeUse;
    }
    /// <summary>
    /// 关闭栈顶部的窗口
    /// </summary>
    public void CloseUI()
    {
        // Stack.Pop throws on an empty stack, so CloseUI needs at least one open window.
        Destroy(stack.Pop());
        if (stack.Count > 0)
        {
            GameObject topGo = stack.Peek();
            topGo.GetComponent<GraphicRaycaster>().enabled = true;
        }
    }


    /// <summary>
    /// 关闭栈顶部，并打开一个UI
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject CloseAndShow(string name)
    {
        CloseUI();
        return ShowUI(name);
    }

    /// <summary>
    /// 关闭栈中所有界面
    /// </summary>
    public void CloseAll()
    {
        // Destroy is deferred to the end of the frame, so the stack stays unchanged while it is
        // enumerated; Clear then empties it.
        foreach (GameObject go in stack)
        {
            Destroy(go);
        }
        stack.Clear();
    }

    /// <summary>
    /// 关闭栈中所有界面，并打开一个 窗口
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject CloseAllAndShow(string name)
    {
        CloseAll();
        return ShowUI(name);
    }

    /// <summary>
    /// 世界坐标转换为屏幕坐标
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    public Vector2 WorldToScrenePoint(Vector3 worldPos)
    {
        Vector2 screenPoint = uiCamera.WorldToScreenPoint(worldPos);
        return screenPoint;
    }
    #endregion

    #region 显示小tip
    /// <summary>
    /// 打开一个tip
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject ShowTipUI(string name)
    {
        // Loads and scales like ShowUI, but the tip is not pushed and the current top window keeps
        // its raycaster, so both stay clickable and CloseUI never removes the tip.
        GameObject prefabToTBeInstantiate = Resources.Load<GameObject>(WindowsPath + name);

        //按照外观比设置匹配率
        UIMatchElement matchElement = prefabToTBeInstantiate.GetComponent<UIMatchElement>();

        if (matchElement == null)
        {
            prefabToTBeInstantiate.GetComponent<CanvasScaler>().matchWidthOrHeight = matchRate;
        }
        else
        {
            float specifiedRate = matchElement.GetScale(aspect);
            if (specifiedRate == -1)
            {
                specifiedRate = matchRate;
            }

            prefabToTBeInstantiate.GetComponent<CanvasScaler>().matchWidthOrHeight = specifiedRate;
        }

        GameObject goToBeUse = Instantiate(prefabToTBeInstantiate);
        goToBeUse.GetComponent<Canvas>().worldCamera = uiCamera;//设置摄像机

		goToBeUse.transform.SetParent(transform, false);

        return goToBeUse;
    }
    #endregion
}
