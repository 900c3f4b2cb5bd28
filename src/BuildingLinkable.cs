/*
 * A static attachable element. Launching does nothing. Linking spawns the optional particle effect
 * at the link point, and breaking records this element as the game manager's last linked one.
 */
using UnityEngine;

public class BuildingLinkable : LinkableElement {
    [Header("粒子特效")]
    [SerializeField] private GameObject effect;
    public override void OnLaunch(Vector3 point) { }

    public override void OnLink(Vector3 point) {
        if (effect != null) {
            Instantiate(effect, point, Quaternion.identity);
        }
    }

    public override void OnBreak() {
        GameManager.instance.lastLinking = this;
    }
}
