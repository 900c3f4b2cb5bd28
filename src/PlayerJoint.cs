/*
 * Groups the player's body joints with their arm, leg and extra connectors, and switches them for
 * each motion state. Awake registers this component with GameManager and gives every joint the
 * PlayerPhysx on the same object. Each public Do method, and Death, then enables or disables
 * connector groups and, all except FirstTimeLauchRope, forwards the state to every joint.
 * PlayerPhysx and PlayerControl set the body's pose through these calls.
 */
using UnityEngine;

/// <summary>
/// 玩家物理模型的所有关节
/// </summary>
public class PlayerJoint : MonoBehaviour
{
    #region 属性和字段

    /// <summary>
    /// 身体各部位关节
    /// </summary>
    [SerializeField]
    [Header("身体各部位关节")]
    protected PhysxJoint[] joints;

    /// <summary>
    /// 手臂关节连接器
    /// </summary>
    [SerializeField]
    [Header("手臂关节连接器")]
    protected JointConnector[] armConnector;

    /// <summary>
    /// 腿部关节连接器
    /// </summary>
    [SerializeField]
    [Header("腿部关节连接器")]
    protected JointConnector[] legConnector;

    /// <summary>
    /// 额外关节连接器
    /// </summary>
    [SerializeField]
    [Header("额外关节连接器")]
    protected JointConnector[] otherConnector;

    #endregion

    #region 函数

    protected virtual void Awake()
    {
        GameManager.instance.playerJoint = this;

        var physx = GetComponent<PlayerPhysx>();
        // Joints need the physics body before any Do call forwards a motion to them.
        foreach (var item in joints)
        {
            item.SetPhysxTarget(physx);
        }
    }

    protected virtual void SetAllArmConnector(bool active)
    {
        foreach (var item in armConnector)
        {
            item.active = active;
        }
    }

    protected virtual void SetAllLegConnector(bool active)
    {
        foreach (var item in legConnector)
        {
            item.active = active;
        }
    }

    protected virtual void SetAllOtherConnector(bool active)
    {
        foreach (var item in otherConnector)
        {
            item.active = active;
        }
    }

    #endregion

    #region 功能函数

    /// <summary>
    /// 进行自由落体动作
    /// </summary>
    public void DoUniformFallMotion()
    {
        // Falling leaves every connector as it was and only switches the joints.
        foreach (var item in joints)
        {
            item.DoUniformFallMotion();
        }
    }

    /// <summary>
    /// 第一次发射钩索启动绳线时期
    /// </summary>
    public void FirstTimeLauchRope()
    {
        // On the first hook from a fall, legs and extra connectors are enabled and arms disabled.
        // Unlike DoRopeMotion, this turns the extra group on and leaves the joints alone.
        SetAllLegConnector(true);
        SetAllArmConnector(false);
        SetAllOtherConnector(true);
    }

    /// <summary>
    /// 进行绳线动作幅度
    /// </summary>
    public void DoRopeMotion()
    {
        // Extra connectors keep their state here, so they stay on after FirstTimeLauchRope or
        // DoProjectileMotion.
        SetAllLegConnector(true);
        SetAllArmConnector(false);
        foreach (var item in joints)
        {
            item.DoRopeMotion();
        }
    }

    /// <summary>
    /// 进行抛物线动作幅度
    /// </summary>
    public void DoProjectileMotion()
    {
        SetAllLegConnector(true);
        SetAllArmConnector(true);
        SetAllOtherConnector(true);
        foreach (var item in joints)
        {
            item.DoProjectileMotion();
        }
    }

    /// <summary>
    /// 播放冲刺动作
    /// </summary>
    public void DoSprintMotion()
    {
        // Sprint is the only state that turns all three connector groups off.
        SetAllLegConnector(false);
        SetAllArmConnector(false);
        SetAllOtherConnector(false);

        foreach (var item in joints)
        {
            item.DoSprintMotion();
        }
    }

    /// <summary>
    /// 死亡
    /// </summary>
    /// <param name="collisionPoint">死亡的碰撞位置</param>
    public void Death(Vector2 collisionPoint)
    {
        // Death frees arms and legs but leaves the extra connectors unchanged; each joint receives
        // the contact point.
        SetAllLegConnector(false);
        SetAllArmConnector(false);
        foreach (var item in joints)
        {
            item.Death(collisionPoint);
        }
    }

    #endregion
}
