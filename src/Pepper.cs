/*
 * A pickup that, on trigger contact, spawns its effect at its own position and then destroys
 * itself, with the usual guards for death, pursuer contact and AI mode.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class Pepper : CollisionElement {
    protected override void OnTriggerEnter2D(Collider2D collider) {
        // Outside AI mode, nothing happens after death or after the pursuer has been touched.
        if (!GameManager.instance.isAIMode) {
            if (GameManager.instance.isDead || GameManager.instance.isTouchPursuer) {
                return;
            }
        }

        // The player alone is still skipped once the pursuer has been touched.
        if (collider.gameObject == GameManager.instance.player && GameManager.instance.isTouchPursuer) {
            return;
        }
        
        Instantiate(effect, trans.position, trans.rotation);
        Destroy(gameObject);
    }

    private IEnumerator Disappear() {
        float size = 1;
        while (size < 0.7f) {
            size = Mathf.Lerp(size, 0.65f, 0.1f);
            trans.localScale = new Vector3(size, size, size);
            yield return null;
        }

        while (size > 0.1f) {
            size = Mathf.Lerp(size, 0.05f, 0.1f);
            trans.localScale = new Vector3(size, size, size);
            yield return null;
        }
        
        Destroy(this.gameObject);
    }
}
