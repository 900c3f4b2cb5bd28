/*
 * Settings panel that previews volume changes live and lets the player keep or revert them. Start
 * copies SoundManager's volumes into the sliders and snapshots them. Slider moves write straight
 * to SoundManager. OK copies SoundManager's values into GameSave, while close restores the
 * snapshot.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class SettingUI : UIBase
{
    #region 字段
    [SerializeField] private Slider musicSlider;
    [SerializeField] private Slider soundSlider;

    [SerializeField] private Button okButton;
    [SerializeField] private Button userAgreementButton;
    [SerializeField] private Button closeButton;

    [Header("用户协议相关")]
    [SerializeField] private GameObject userAgreement;
    [SerializeField] private Button closeAgreementButton;

    /// <summary>
    /// Volumes as they were at Start; CloseButtonOnClick writes them back to discard slider
    /// changes.
    /// </summary>
    private float bgmVolume;
    private float soundVolume;
    #endregion

    #region 方法
    // Start is called before the first frame update
    void Start()
    {
        okButton.onClick.AddListener(OkButtonOnClick);
        closeButton.onClick.AddListener(CloseButtonOnClick);
        userAgreementButton.onClick.AddListener(UserAgreementButtonOnClick);
        closeAgreementButton.onClick.AddListener(CloseAgreementButtonOnClick);

        // Slider values are set before the listeners are added, so this initial assignment does
        // not call back into SoundManager.
        musicSlider.value = SoundManager.instance.bgmVolume;
        soundSlider.value = SoundManager.instance.soundVolume;

        musicSlider.onValueChanged.AddListener(MusicSliderOnValueChanged);
        soundSlider.onValueChanged.AddListener(SoundSliderOnValueChanged);

        bgmVolume = musicSlider.value;
        soundVolume = soundSlider.value;
    }

    private void OkButtonOnClick()
    {
        SoundManager.instance.PlayButtonSound();
        UIManager.instance.CloseUI();

        GameSave.instance.bgmVolume = SoundManager.instance.bgmVolume;
        GameSave.instance.soundVolume = SoundManager.instance.soundVolume;
    }

    private void UserAgreementButtonOnClick()
    {
        userAgreement.SetActive(true);
        SoundManager.instance.PlayButtonSound();
    }

    private void CloseAgreementButtonOnClick()
    {
        userAgreement.SetActive(false);
        SoundManager.instance.PlayButtonSound();
    }

    /// <summary>
    /// Restores the snapshot: moving music from 0.8 to 0.3 and then closing leaves SoundManager at
    /// 0.8, and GameSave is not touched.
    /// </summary>
    private void CloseButtonOnClick()
    {
        SoundManager.instance.bgmVolume = bgmVolume;
        SoundManager.instance.soundVolume = soundVolume;
        SoundManager.instance.PlayButtonSound();
        UIManager.instance.CloseUI();
    }

    private void MusicSliderOnValueChanged(float value)
    {
        SoundManager.instance.bgmVolume = value;
    }

    private void SoundSliderOnValueChanged(float value)
    {
        SoundManager.instance.soundVolume = value;
    }
    #endregion
}
