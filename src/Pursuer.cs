/*
 * The chasing wave. Each frame it advances right and matches the player's height, and the loop of
 * its wave sound gets louder as it closes in on the player. Audio starts silent on the game's
 * start event, follows pause and unpause, and the event handlers are detached on destroy.
 */
using UnityEngine;

public class Pursuer : CollisionElement {
    [Header("海浪声音")]
    [SerializeField] private SoundItem sound;

    private AudioSource audioSource;
    
    protected override void Awake() {
        base.Awake();
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = sound.clip;
        GameManager.instance.onStart += OnStart;
        GameManager.instance.onPause += OnPause;
    }

    private void Update() {
        if (!GameManager.instance.isGaming || GameManager.instance.isPause || GameManager.instance.isWaiting) {
            return;
        }
        
        if (!GameManager.instance.isAIMode) {
            if (GameManager.instance.isTouchPursuer || GameManager.instance.isDead) {
                return;
            }
        }
        
        // The speed is the game manager's current multiplier times the base parameter. It is
        // applied per second with Time.deltaTime.
        float deltaSpeed = GameManager.instance.pursuerSpeed * GameParameter.pursuerSpeed;
        Vector3 pos = trans.position;
        pos.x += deltaSpeed * Time.deltaTime;
        pos.y = GameManager.instance.playerTrans.position.y;
        trans.position = pos;
 
        // 淡出距离
        float distance = GameManager.instance.playerTrans.position.x - trans.position.x;
        // For example, an initial distance of 10 gives a fade range of 12. At 6 units behind the
        // player t is 0.5, so the volume is half of the sound volume times the global volume. At
        // 12 or more units behind the player it is silent.
        float fadeOutDistance =  GameParameter.pursuerInitialDistance * 1.5f - 3;
        float t = Mathf.Clamp01(distance / fadeOutDistance);
        audioSource.volume = (1 - t) * sound.volume * SoundManager.instance.soundVolume;
    }

    private void OnStart() {
        if (!audioSource.isActiveAndEnabled) {
            return;
        }
        audioSource.volume = 0;
        audioSource.Play();
    }

    private void OnPause(bool isPause) {
        if (isPause) {
            audioSource.Pause();
        }
        else {
            audioSource.UnPause();
        }
    }

    private void OnDestroy() {
        GameManager.instance.onStart -= OnStart;
        GameManager.instance.onPause -= OnPause;
    }

    protected override void OnTriggerEnter2D(Collider2D collider) { }
}
