/*
 * A cloud that the rope can attach to. It drifts at its type's speed only while one of its
 * renderers is visible to a camera and it is not linked. Linking switches the rope to sky-element
 * mode. It has no off-screen removal of its own.
 */
using UnityEngine;

public class SkyElementLinkable : MovableLinkable {
    public enum SkyElement {
        BlackCloud,
        YellowCloud
    }

    [SerializeField] [Header("空中元素类型")]
    private SkyElement _skyElementType;

    public SkyElement skyElementType => _skyElementType;
    
    // 是否显现在屏幕中
    protected bool isVisible;
    
    /// <summary>
    /// Unity calls these callbacks as this object's renderer enters or leaves any camera's view.
    /// The resulting flag gates movement.
    /// </summary>
    private void OnBecameVisible() {
        isVisible = true;
    }

    private void OnBecameInvisible() {
        isVisible = false;
    }

    protected virtual void Update() {
        if (GameManager.instance.isPause || GameManager.instance.isWaiting || !GameManager.instance.isGaming) {
            return;
        }
        
        if (isVisible && !isLinking) {
            trans.Translate(speed * Physx.Time, 0, 0);
        }
    }

    public override void OnLink(Vector3 linkPoint) {
        base.OnLink(linkPoint);
        GameManager.instance.rope.ActivateSkyElementMode();
    }

    /// <summary>
    /// Sets only speed. Clouds use no link distance.
    /// </summary>
    protected override void GetValueByType() {
        switch (skyElementType) {
            case SkyElement.BlackCloud:
                speed = GameParameter.blackCloudSpeed;
                break;
            case SkyElement.YellowCloud:
                speed = GameParameter.yellowCloudSpeed;
                break;
        }
    }
}
