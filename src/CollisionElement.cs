/*
 * Base for trigger-driven scene items. It caches the transform and holds an effect prefab, and
 * every subclass must handle trigger entry.
 */
using UnityEngine;
using UnityEngine.Serialization;

public abstract class CollisionElement : MonoBehaviour {
    [Header("粒子特效")]
    [SerializeField] protected GameObject effect;
    
    public Transform trans { get; private set; }

    protected virtual void Awake() {
        trans = transform;
    }

    protected abstract void OnTriggerEnter2D(Collider2D collider);
}
