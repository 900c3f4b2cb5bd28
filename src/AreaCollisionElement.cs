/*
 * Keeps a flag for whether something is inside a trigger area. Enter sets the flag. Leaving the
 * trigger clears it and calls Exit, unless the game is dead or waiting.
 */
using UnityEngine;
using UnityEngine.Serialization;

public abstract class AreaCollisionElement : CollisionElement {
    public bool isInArea { get; private set; }

    protected virtual void Enter() {
        isInArea = true;
    }
    
    private void OnTriggerExit2D(Collider2D collider) {
        if (GameManager.instance.isDead || GameManager.instance.isWaiting) {
            return;
        }
        
        isInArea = false;
        Exit();
    }

    protected abstract void Exit();
}
