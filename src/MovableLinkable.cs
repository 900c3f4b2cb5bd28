/*
 * Shared state for attachables that move: speed, whether they are linked, and the x where the
 * current link began.
 */
using UnityEngine;

public abstract class MovableLinkable : LinkableElement {
    protected float speed;
    
    // 绑定状态
    protected bool isLinking;
    
    // 绑定开始时的初始x坐标
    protected float startingX;

    protected CameraControl cameraControl;
    
    protected virtual void Start() {
        // Runs before the camera lookup and before any Update, so the subclass's speed, and
        // distance where it has one, are set from its type.
        GetValueByType();
        cameraControl = GameManager.instance.cameraControl;
    }
    
    public override void OnLaunch(Vector3 point) { }

    public override void OnLink(Vector3 linkPoint) {
        isLinking = true;
        startingX = trans.position.x;
    }

    public override void OnBreak() {
        isLinking = false;
        GameManager.instance.lastLinking = this;
    }

    protected abstract void GetValueByType();
}
