/*
 * A projectile that starts moving once it is within 10 units ahead of the player and is removed
 * once it is more than 10 units behind. On a hit it plays its sound, spawns the effect and
 * destroys itself.
 */
using UnityEngine;

public class Bullet : CollisionElement {
    [Header("音效")]
    [SerializeField] private SoundItem sound;

    void Update() {
        if (GameManager.instance.isPause || GameManager.instance.isWaiting || 
            !GameManager.instance.isGaming) {
            return;
        }
        
        Transform player = GameManager.instance.player.transform;
        // 与玩家的距离
        float playerDistance = player.position.x - trans.position.x;
        // Player x minus bullet x greater than -10 means the bullet is less than 10 units ahead of
        // the player. Until then it waits in place.
        if (playerDistance > -10) {
            trans.Translate(-GameParameter.bulletSpeed * Physx.Time, 0, 0);
        }

        if (playerDistance > 10) {
            Destroy(gameObject);
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collider) {
        // Outside AI mode, hits are ignored after death or after the pursuer has been touched.
        if (!GameManager.instance.isAIMode) {
            if (GameManager.instance.isDead || GameManager.instance.isTouchPursuer) {
                return;
            }
        }

        // In AI mode the player can still be skipped here once the pursuer has been touched, while
        // other colliders still trigger the hit.
        if (collider.gameObject == GameManager.instance.player && GameManager.instance.isTouchPursuer) {
            return;
        }
        
        SoundManager.instance.PlaySound(sound);
        
        Instantiate(effect, trans.position, trans.rotation);
        Destroy(gameObject);
    }
}
