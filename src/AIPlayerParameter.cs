/*
 * Parameters are mutable values that conditions read. ResetValue restores the value given to the
 * constructor, or the type's default when no value was given. The toggle variant is a one-shot
 * flag: setting it arms it, and the first read disarms it.
 */
using UnityEngine;

/// <summary>
/// 转换参数基类
/// </summary>
public abstract class TransitionParameter
{
    public abstract void ResetValue();
}

/// <summary>
/// 布尔参数
/// </summary>
public class BoolParameter : TransitionParameter
{
    private bool defaultValue;
    public bool value { get; set; }

    public BoolParameter()
    {
    }
    public BoolParameter(bool value)
    {
        defaultValue = value;
        this.value = value;
    }
    public override void ResetValue()
    {
        value = defaultValue;
    }
}

/// <summary>
/// 浮点参数
/// </summary>
public class FloatParameter : TransitionParameter
{
    private float defaultValue;
    public float value { get; set; }
    public FloatParameter()
    {
    }
    public FloatParameter(float value)
    {
        defaultValue = value;
        this.value = value;
    }
    public override void ResetValue()
    {
        value = defaultValue;
    }
}

/// <summary>
/// 整数参数
/// </summary>
public class IntParameter : TransitionParameter
{
    private int defaultValue;
    public int value { get; set; }
    public IntParameter()
    {
    }
    public IntParameter(int value)
    {
        defaultValue = value;
        this.value = value;
    }
    public override void ResetValue()
    {
        value = defaultValue;
    }
}

/// <summary>
/// 开关参数
/// </summary>
public class ToggleParameter : TransitionParameter
{
    private bool defaultValue;
    private bool _value;//用于解决当条件没满足时出现切换的问题
    public bool value
    {
        get
        {
            // A true flag is cleared by the read that reports it, so a toggle fires once per set:
            // after one set, two reads return true and then false.
            if (_value)
            {
                _value = false;
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            this._value = value;
        }
    }
    public ToggleParameter()
    {
    }
    public ToggleParameter(bool value)
    {
        defaultValue = value;
        this.value = value;
    }
    public override void ResetValue()
    {
        // This goes through the setter, so a default of true re-arms the one-shot flag.
        value = defaultValue;
    }
}
