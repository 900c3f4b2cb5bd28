using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 统一鼠标和触摸的输入
/// </summary>
public static class InputUnified
{
    /// <summary>
    /// 这一帧是否按下（鼠标左键；手指开始触摸时Unity同样模拟为鼠标左键按下）
    /// </summary>
    public static bool GetMouseDown
    {
        get { return Input.GetMouseButtonDown(0); }
    }

    /// <summary>
    /// 是否点在UI上
    /// </summary>
    public static bool IsClickUI
    {
        get { return EventSystem.current.IsPointerOverGameObject(); }
    }

    /// <summary>
    /// 鼠标（触摸）的屏幕位置
    /// </summary>
    public static Vector3 MousePosition
    {
        get { return Input.mousePosition; }
    }
} // class InputUnified
