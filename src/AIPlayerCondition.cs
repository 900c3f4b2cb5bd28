/*
 * Conditions test one transition parameter each against a fixed target, and a transition passes
 * only when every condition in its array returns true from Check. Each condition holds a reference
 * to the parameter object, not a copy of its value, so Check sees the latest value written through
 * the state machine's setters.
 */
using UnityEngine;

/// <summary>
/// 转换条件基类
/// </summary>
public abstract class TransitionCondition
{
    public abstract bool Check();
}

/// <summary>
/// 布尔条件
/// </summary>
public class BoolCondition : TransitionCondition
{
    private bool targetValue;
    private BoolParameter parameter;
    public BoolCondition(BoolParameter parameter, bool targetValue)
    {
        this.parameter = parameter; this.targetValue = targetValue;
    }
    public override bool Check()
    {
        return parameter.value == targetValue ? true : false;
    }
}

/// <summary>
/// 浮点条件
/// </summary>
public class FloatCondition : TransitionCondition
{
    private float targetValue;
    private FloatParameter parameter;
    private FloatConditionType conditionType;
    public FloatCondition(FloatParameter parameter, FloatConditionType conditionType, float targetValue)
    {
        this.parameter = parameter;
        this.targetValue = targetValue;
        this.conditionType = conditionType;
    }
    public override bool Check()
    {
        if (conditionType == FloatConditionType.Greater)
        {
            return (parameter.value > targetValue ? true : false);
        }
        else
        {
            // Any type other than Greater is treated as Less, and equal values fail both: value 2
            // against target 2 returns false.
            return (parameter.value < targetValue ? true : false);
        }
    }
}

/// <summary>
/// 整数条件
/// </summary>
public class IntCondition : TransitionCondition
{
    private int targetValue;
    private IntParameter parameter;
    private IntConditionType conditionType;
    public IntCondition(IntParameter parameter, IntConditionType conditionType, int targetValue)
    {
        this.parameter = parameter;
        this.targetValue = targetValue;
        this.conditionType = conditionType;
    }
    public override bool Check()
    {
        if (conditionType == IntConditionType.Greater)
        {
            return (parameter.value > targetValue ? true : false);
        }
        else if (conditionType == IntConditionType.Less)
        {
            return (parameter.value < targetValue ? true : false);
        }
        else if (conditionType == IntConditionType.Equal)
        {
            return (targetValue == parameter.value ? true : false);
        }
        else
        {
            // Any type other than Greater, Less and Equal lands here and means not-equal, so value
            // 3 against target 5 returns true.
            return (targetValue == parameter.value ? false : true);
        }
    }
}

/// <summary>
/// 开关条件
/// </summary>
public class ToggleCondition : TransitionCondition
{
    private ToggleParameter parameter;
    public ToggleCondition(ToggleParameter parameter)
    {
        this.parameter = parameter;
    }
    public override bool Check()
    {
        // Reading the toggle's value clears it, so one set toggle satisfies only the first Check
        // that reads it.
        return parameter.value ? true : false;
    }
}
