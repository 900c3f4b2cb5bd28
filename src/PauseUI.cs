/*
 * Pause screen that lets the player change music and sound volume live, then resume or go back to
 * the main menu. Slider moves go straight to SoundManager. The chosen volumes are copied into
 * GameSave only when one of the two buttons is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 介入界面
/// </summary>
public class PauseUI : UIBase {
    /// <summary>
    /// 音乐音量滑动条
    /// </summary>
    [SerializeField]
    private Slider musicSlider;
    
    /// <summary>
    /// 音效音量滑动条
    /// </summary>
    [SerializeField]
    private Slider soundSlider;

    /// <summary>
    /// 继续按钮
    /// </summary>
    [SerializeField]
    private Button continueButton;
    
    /// <summary>
    /// 返回主菜单按钮
    /// </summary>
    [SerializeField]
    private Button returnMainMenuButton;

    /// <summary>
    /// 开始函数
    /// </summary>
    private void Start() {
        // 载入配置
        musicSlider.value = SoundManager.instance.bgmVolume;
        // Both values are loaded before any listener is attached, so these first assignments do
        // not echo back into SoundManager.
        soundSlider.value = SoundManager.instance.soundVolume;

        // 绑定事件
        musicSlider.onValueChanged.AddListener(MusicSliderOnValueChanged);
        soundSlider.onValueChanged.AddListener(SoundSliderOnValueChanged);
        continueButton.onClick.AddListener(ContinueButtonOnClick);
        returnMainMenuButton.onClick.AddListener(ReturnMainMenuButtonOnClick);
    }

    /// <summary>
    /// 当继续按钮点击时，回调该函数
    /// </summary>
    private void ContinueButtonOnClick() {
        GameManager.instance.SetPause(false);
        UIManager.instance.CloseUI();
        // Both exit buttons copy the same pair from SoundManager into GameSave, which slider moves
        // alone never write.
        GameSave.instance.bgmVolume = SoundManager.instance.bgmVolume;
        GameSave.instance.soundVolume = SoundManager.instance.soundVolume;
    }

    /// <summary>
    /// 当返回主菜单按钮点击时，回调该函数
    /// </summary>
    private void ReturnMainMenuButtonOnClick() {
        GameManager.instance.ReturnToMainMenu();
        GameSave.instance.bgmVolume = SoundManager.instance.bgmVolume;
        GameSave.instance.soundVolume = SoundManager.instance.soundVolume;
    }

    /// <summary>
    /// 当音乐音量滑动条改变时，回调该函数
    /// </summary>
    /// <param name="value">音乐音量的新值</param>
    private void MusicSliderOnValueChanged(float value) {
        // The change takes effect at once, while the player is still paused.
        SoundManager.instance.bgmVolume = value;
    }
    
    /// <summary>
    /// 当音效音量滑动条改变时，回调该函数
    /// </summary>
    /// <param name="value">音效音量的新值</param>
    private void SoundSliderOnValueChanged(float value) {
        SoundManager.instance.soundVolume = value;
    }
}
