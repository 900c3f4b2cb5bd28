/*
 * Velocity is derived as position minus prevPosition rather than stored, so moving position alone
 * changes velocity and setting velocity only moves prevPosition; position reads and writes x and y
 * through a cached Transform.
 */
using UnityEngine;

/// <summary>
/// 物理对象的基类：位置、速度（Verlet：当前位置减上一帧位置）、加速度、质量和角度
/// </summary>
public abstract class PhysxBase : MonoBehaviour
{
    /// <summary>
    /// 是否为运动学物体（不受力，不被约束移动），预制体可以设定，例如绳子的固定端
    /// </summary>
    [Header("是否为运动学物体")]
    public bool isKinematic;

    private Transform _trans;

    /// <summary>
    /// 变换组件（第一次使用时缓存）
    /// </summary>
    public Transform trans
    {
        get
        {
            if (_trans == null)
                _trans = transform;
            return _trans;
        }
    }

    /// <summary>
    /// 世界位置的x、y，设置时保留z
    /// </summary>
    public Vector2 position
    {
        get { return trans.position; }
        set
        {
            var pos = trans.position;
            pos.x = value.x;
            pos.y = value.y;
            trans.position = pos;
        }
    }

    /// <summary>
    /// 上一步的位置
    /// </summary>
    public Vector2 prevPosition { get; protected set; }

    /// <summary>
    /// 每一步的位移，设置时移动上一步的位置
    /// </summary>
    public Vector2 velocity
    {
        get { return position - prevPosition; }
        // Position (5, 2) with velocity set to (0.1, 0) gives prevPosition (4.9, 2); the object
        // itself does not move.
        set { prevPosition = position - value; }
    }

    /// <summary>
    /// 累积的加速度，每一步移动后清零
    /// </summary>
    protected Vector2 acceleration { get; set; }

    /// <summary>
    /// 质量
    /// </summary>
    public float mass { get; set; }

    /// <summary>
    /// 质量的倒数，运动学物体为0（不被约束移动）；
    /// 质量为0的点（连接飞行动物时绳子和人物都设为0）互相等权，按1计，随被拖动的绳头一起移动
    /// </summary>
    public float invMass
    {
        // Mass 2 gives 0.5, mass 0 or below gives 1, and a kinematic object gives 0 whatever its
        // mass.
        get { return isKinematic ? 0 : mass > 0 ? 1 / mass : 1; }
    }

    /// <summary>
    /// 世界空间z轴的旋转角度
    /// </summary>
    public float angle
    {
        get { return trans.eulerAngles.z; }
        set
        {
            var euler = trans.eulerAngles;
            euler.z = value;
            trans.eulerAngles = euler;
        }
    }
} // class PhysxBase
