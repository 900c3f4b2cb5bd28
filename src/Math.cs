/*
 * Angle and vector helpers for the rope physics, built on the 2D cross and dot products:
 * IsClockwise reads the cross product's sign, and every angle function passes a difference vector
 * and an axis to UnsignedAngle, which feeds both into Atan2. Nothing here keeps state.
 */
using UnityEngine;

/// <summary>
/// 物理计算用到的角度和向量工具（全局命名空间，优先于System.Math）
/// 约定：角度以逆时针为正；Relative*Angle是从a指向b的向量与正方向轴（上、右）的夹角，单位弧度，不分正负
/// </summary>
public static class Math
{
    /// <summary>
    /// 把角度（度）限制在(-180, 180]内
    /// </summary>
    public static float LimitAngleIn180(float angle)
    {
        // C#'s % keeps the sign of the dividend, so -540 gives -180, which then becomes 180; 540
        // gives 180, which is kept because the upper end is inclusive.
        angle %= 360;
        if (angle > 180)
            angle -= 360;
        else if (angle <= -180)
            angle += 360;
        return angle;
    }

    /// <summary>
    /// b - a与竖直向上的夹角（弧度，0~π），即a在b正下方时为0，例如人物相对绳子支点偏离正下方的角度
    /// </summary>
    public static float RelativeVerticalAngle(Vector2 a, Vector2 b)
    {
        return UnsignedAngle(b - a, Vector2.up);
    }

    /// <summary>
    /// b - a与水平向右的夹角（弧度，0~π），即a在b正左方时为0。
    /// 用速度和零点调用时，向右的速度约为π，向左的速度约为0
    /// </summary>
    public static float RelativeHorizontalAngle(Vector2 a, Vector2 b)
    {
        return UnsignedAngle(b - a, Vector2.right);
    }

    /// <summary>
    /// 从from指向to的方向与水平向右的夹角（度，0~180）
    /// </summary>
    public static float DirectionAngle(Vector2 from, Vector2 to)
    {
        return UnsignedAngle(to - from, Vector2.right) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// 顺时针方向的切线（把方向向量顺时针旋转90度）
    /// </summary>
    public static Vector2 Tangent(Vector2 direction)
    {
        return new Vector2(direction.y, -direction.x);
    }

    /// <summary>
    /// 逆时针方向的切线（把方向向量逆时针旋转90度）
    /// </summary>
    public static Vector2 InverseTangent(Vector2 direction)
    {
        return new Vector2(-direction.y, direction.x);
    }

    /// <summary>
    /// 保持方向，把长度改为length
    /// </summary>
    public static Vector2 Resize(Vector2 v, float length)
    {
        return v.normalized * length;
    }

    /// <summary>
    /// 从prev到curr绕origin是否是顺时针转动
    /// </summary>
    public static bool IsClockwise(Vector2 origin, Vector2 prev, Vector2 curr)
    {
        // Origin (0, 0), prev (1, 0) and curr (0, -1) give a cross product of -1, so the turn is
        // clockwise.
        return Cross(prev - origin, curr - origin) < 0;
    }

    /// <summary>
    /// 把点绕center旋转radian弧度（逆时针为正）
    /// </summary>
    public static Vector2 RotateAround(Vector2 point, Vector2 center, float radian)
    {
        var d = point - center;
        var sin = Mathf.Sin(radian);
        var cos = Mathf.Cos(radian);
        // (1, 0) turned by π/2 about the origin gives (0, 1).
        return center + new Vector2(d.x * cos - d.y * sin, d.x * sin + d.y * cos);
    }

    /// <summary>
    /// 两个旋转的差：a * 差 = b
    /// </summary>
    public static Quaternion QuaternionDifference(Quaternion a, Quaternion b)
    {
        return Quaternion.Inverse(a) * b;
    }

    private static float Cross(Vector2 u, Vector2 v)
    {
        return u.x * v.y - u.y * v.x;
    }

    /// <summary>
    /// 两向量的夹角（弧度，0~π），有零向量时为0
    /// </summary>
    private static float UnsignedAngle(Vector2 u, Vector2 v)
    {
        // Atan2 of the absolute cross product and the dot product gives 0 to π; u (0, 1) and v (1,
        // 0) give Atan2(1, 0) = π/2, and a zero vector gives Atan2(0, 0) = 0.
        return Mathf.Atan2(Mathf.Abs(Cross(u, v)), Vector2.Dot(u, v));
    }
} // class Math
