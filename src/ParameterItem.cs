using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 参数调整项
/// </summary>
public class ParameterItem : MonoBehaviour {
    /// <summary>
    /// 输入框
    /// </summary>
    [SerializeField]
    private InputField input;

    /// <summary>
    /// 步进器
    /// </summary>
    [SerializeField]
    private Stepper stepper;

    /// <summary>
    /// 唤醒函数
    /// </summary>
    private void Awake()
    {
        input.onValueChanged.AddListener(OnInputValueChanged);
        stepper.onValueChanged.AddListener(OnSteeperValueChanged);
    }

    /// <summary>
    /// 当输入框中的值发生改变时，回调该函数，将信息传递给步进器
    /// </summary>
    /// <param name="value">输入框中的新值</param>
    private void OnInputValueChanged(string value) {
        float inputValue;
        if(!float.TryParse(value, out inputValue)) { // 输入到一半（空、只有负号或小数点）时还不是数值
            return;
        }
        if(stepper.value != inputValue) { // 防止循环触发
            stepper.SetValue(inputValue);
            // 超出范围时步进器把限制后的值写回输入框，那一次回调已通知外界，这里不再通知超出范围的值
            if(stepper.value != inputValue) {
                return;
            }
        }

        // 通知外界参数发生了改变
        if(onValueChanged != null) {
            onValueChanged(value);
        }
    }

    /// <summary>
    /// 当步进器的值发生改变时，回调该函数，将信息传递给输入框
    /// </summary>
    /// <param name="value">步进器的新值</param>
    private void OnSteeperValueChanged(float value) {
        string inputValue = value.ToString();
        if(input.text != inputValue) { // 防止循环触发
            input.text = inputValue;
        }
    }
    
    public delegate void OnValueChanged(string value);

    /// <summary>
    /// 值改变事件
    /// </summary>
    public event OnValueChanged onValueChanged;

    /// <summary>
    /// 手动设置数值，用于读表
    /// </summary>
    public void SetValue(float value) {
        stepper.SetValue(value);
    }
}
