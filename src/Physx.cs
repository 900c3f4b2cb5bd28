using UnityEngine;

/// <summary>
/// 物理模拟的全局设定：暂停、每一步的时间、重力和运动速度倍率
/// </summary>
public static class Physx
{
    /// <summary>
    /// 是否暂停物理模拟
    /// </summary>
    public static bool Pause { get; set; }

    /// <summary>
    /// 每一步的时间（每帧一步，即帧时间1/60秒）
    /// </summary>
    public static float Time { get { return UnityEngine.Time.deltaTime; } }

    /// <summary>
    /// 重力加速度。取10：长3米的绳子上加力后可以绕支点整圈旋转（cycleNumber按圈计数），
    /// 摆到离正下方1~1.25弧度时每步速度约0.22~0.27，正好落在引导和AI脱绳的阈值内
    /// </summary>
    public static Vector2 Gravity { get { return new Vector2(0, -10f); } }

    /// <summary>
    /// 自由落体和抛物线运动的时间倍率（1为真实时间）
    /// </summary>
    public static float MotionSpeed { get { return 1f; } }
} // class Physx
