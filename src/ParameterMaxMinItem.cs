/*
 * Keeps a min/max slider and two text inputs in step, and reports range changes to listeners. A
 * finished edit in either input is parsed and pushed into the slider. When the slider reports a
 * new range, both inputs are rewritten in the slider's number format and onValueChanged is raised
 * with the pair. SetValue hands both values straight to the slider.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 最大值和最小值类型的参数调整项
/// </summary>
public class ParameterMaxMinItem : MonoBehaviour {
    /// <summary>
    /// 滑动条
    /// </summary>
    [SerializeField]
    private MinMaxSlider slider;

    /// <summary>
    /// 最小值输入框
    /// </summary>
    [SerializeField]
    private InputField minInput;
    
    /// <summary>
    /// 最大值输入框
    /// </summary>
    [SerializeField]
    private InputField maxInput;

    /// <summary>
    /// 唤醒函数
    /// </summary>
    private void Awake()
    {
        // onEndEdit fires when editing finishes, not on each keystroke, so a half-typed value such
        // as "-" never reaches the slider. Text assigned from the slider callback does not come
        // back through these handlers either.
        minInput.onEndEdit.AddListener(OnMinInputEndEdit);
        maxInput.onEndEdit.AddListener(OnMaxInputEndEdit);
        slider.onValueChanged.AddListener(OnSliderValueChanged);
    }

    /// <summary>
    /// 当最小输入框输入结束后，回调该函数，将信息传递给滑动条
    /// </summary>
    /// <param name="value">输入框中最新的值</param>
    private void OnMinInputEndEdit(string value) {
        float min;
        if(!float.TryParse(value, out min)) { // 空的或不是数字时不改变滑动条
            return;
        }
        // Assigning only when the value differs skips a redundant slider update when the user
        // confirms an unchanged number.
        if(slider.min != min) {
            slider.min = min;
        }
    }

    /// <summary>
    /// 当最大输入框输入结束后，回调该函数，将信息传递给滑动条
    /// </summary>
    /// <param name="value">输入框中最新的值</param>
    private void OnMaxInputEndEdit(string value) {
        float max;
        if(!float.TryParse(value, out max)) {
            return;
        }
        if(slider.max != max) {
            slider.max = max;
        }
    }

    /// <summary>
    /// 当滑动条的最大最小值发生改变时，回调该函数，将信息传递给最大最小输入框
    /// </summary>
    /// <param name="min">滑动条新的最小值</param>
    /// <param name="max">滑动条新的最大值</param>
    private void OnSliderValueChanged(float min, float max) {
        string minStr;
        string maxStr;
        // Whole-number sliders show no decimals and others show two, so a min of 3.7 appears as
        // "4" or "3.70".
        if(slider.wholeNumber) { // 判断是否是整数值
            minStr = min.ToString("f0");
            maxStr = max.ToString("f0");
        } else {
            minStr = min.ToString("f2");
            maxStr = max.ToString("f2");
        }

        // 防止循环刷新
        if(minInput.text != minStr) {
            minInput.text = minStr;
        }
        if(maxInput.text != maxStr) {
            maxInput.text = maxStr;
        }

        // 通知外界
        if(onValueChanged != null) {
            // Listeners are told only after both inputs already show the new range.
            onValueChanged(min, max);
        }
    }

    /// <summary>
    /// 当滑动条最大值和最小值发生改变时，回调该函数
    /// </summary>
    public event Action<float, float> onValueChanged;
    
    /// <summary>
    /// 手动设置数值，用于回填
    /// </summary>
    public void SetValue(float min, float max) {
        slider.SetValue(min, max);
    }
}
