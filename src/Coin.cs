/*
 * A pickup that destroys itself on trigger contact. The same guards as other collectibles apply
 * for death, pursuer contact and AI mode.
 */
using UnityEngine;

public class Coin : CollisionElement {

    protected override void OnTriggerEnter2D(Collider2D collider) {
        if (!GameManager.instance.isAIMode) {
            if (GameManager.instance.isDead || GameManager.instance.isTouchPursuer) {
                return;
            }
        }

        if (collider.gameObject == GameManager.instance.player && GameManager.instance.isTouchPursuer) {
            return;
        }
        
        Destroy(gameObject);
    }
}
