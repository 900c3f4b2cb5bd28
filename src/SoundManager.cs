/*
 * Plays music and one-shot effects through two AudioSources, multiplying each clip's own volume by
 * a master volume for its channel. Start copies the saved volumes from GameSave, which relies on
 * GameSave's Awake having run, as Unity runs all Awake calls before Start. Changing the music
 * volume re-applies it to the playing track at once, while the effect volume only affects effects
 * started afterwards.
 */
using System;
using UnityEngine;

/// <summary>
/// 声音项
/// </summary>
[Serializable]
public class SoundItem
{
    public AudioClip clip;
    [Range(0, 1)]
    public float volume = 1;
}

/// <summary>
/// 声音管理器
/// </summary>
public class SoundManager : MonoBehaviour
{
    //静态访问
    public static SoundManager instance;

    [Header("UI音效")]
    [SerializeField]
    UISoundConfig uiSoundConfig;

    [Header("音源")]
    [SerializeField]
    AudioSource bgmSource;
    [SerializeField]
    AudioSource soundSource;

    #region 设置BGM音量
    private event Action<float> onBgmVolumeChanged;
    private float _bgmVolume;
    public float bgmVolume
    {
        get { return _bgmVolume; }
        set
        {
            _bgmVolume = value;

            // While a SoundItem is playing, the source volume is the item's volume times the
            // master: 0.5 × 0.8 gives 0.4. After PlayBGM(AudioClip), currentBGM is null and the
            // master volume is used alone.
            if (currentBGM != null)
            {
                bgmSource.volume = currentBGM.volume * value;
            }
            else
            {
                bgmSource.volume = value;
            }

            if (onBgmVolumeChanged != null)
            {
                onBgmVolumeChanged(value);
            }
        }
    }
    SoundItem currentBGM;
    #endregion

    #region 设置SOUND音量
    private event Action<float> onSoundVolumeChanged;
    private float _soundVolume;
    public float soundVolume
    {
        get { return _soundVolume; }
        set
        {
            _soundVolume = value;
            if (onSoundVolumeChanged != null)
            {
                onSoundVolumeChanged(value);
            }
        }
    }
    #endregion
    #region 初始化
    private void Awake()
    {
        //绑定静态访问
        instance = this;
    }
    void Start()
    {
        bgmVolume = GameSave.instance.bgmVolume;
        soundVolume = GameSave.instance.soundVolume;
    }
    #endregion
    #region 播放
    /// <summary>
    /// 播放特定声音
    /// </summary>
    /// <param name="soundItem"></param>
    public void PlaySound(SoundItem soundItem)
    {
        soundSource.PlayOneShot(soundItem.clip, soundItem.volume * soundVolume);
    }
    /// <summary>
    /// 随机播放传入数组中的一个音效
    /// </summary>
    /// <param name="soundItems"></param>
    public void PlaySound(SoundItem[] soundItems)
    {
        // Random.Range with int arguments excludes the upper bound, so the index stays inside the
        // array; the array must not be empty.
        int index = UnityEngine.Random.Range(0, soundItems.Length);
        PlaySound(soundItems[index]);
    }
    /// <summary>
    /// 播放特定声音文件
    /// </summary>
    /// <param name="clip"></param>
    public void PlaySound(AudioClip clip)
    {
        soundSource.PlayOneShot(clip, soundVolume);
    }
	#endregion

	#region 播放背景音乐
	/// <summary>
	/// 播放BGM
	/// </summary>
	/// <param name="soundItem"></param>
	public void PlayBGM(SoundItem soundItem)
    {
        currentBGM = soundItem;
        bgmSource.clip = soundItem.clip;
        bgmSource.volume = bgmVolume * soundItem.volume;
        bgmSource.Play();
    }
    /// <summary>
    /// 播放BGM
    /// </summary>
    /// <param name="clip"></param>
    public void PlayBGM(AudioClip clip)
    {
        // Cleared so that a later bgmVolume change does not scale by the previous item's volume.
        currentBGM = null;
        bgmSource.clip = clip;
        bgmSource.volume = bgmVolume;
        bgmSource.Play();
    }
    #endregion

    #region 通用声音的播放
    public void PlayButtonSound()
    {
        PlaySound(uiSoundConfig.button);
    }
    #endregion
}
