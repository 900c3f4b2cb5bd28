/*
 * A flying creature that the rope can attach to. A static reference keeps at most one flying
 * animal per scene: a newcomer that is behind the current one, or appears while the current one is
 * linked, destroys itself; otherwise it replaces the current one. Unlike land animals, it keeps
 * flying while linked and drags the rope until it has travelled its type's distance. At that point
 * it forces the rope to break and project.
 */
using UnityEngine;

public class FlyingAnimalLinkable : MovableLinkable {
    public enum FlyingAnimal {
        Owl,
        GreenDragon,
        Ghost
    }

    [SerializeField] [Header("飞行动物类型")]
    private FlyingAnimal _animalType;

    // 当前飞行动物
    private static FlyingAnimalLinkable currentFlying;
    
    // 追逐飞行动物最大距离
    protected float distance;

    public FlyingAnimal animalType => _animalType;

    // 绑定是否已绑定结束
    public bool isAfterLinked { get; protected set; }

    protected override void Start() {
        base.Start();
        
        if (currentFlying == null) {
            currentFlying = this;
        } else if(currentFlying.trans.position.x > trans.position.x || currentFlying.isLinking){
            Destroy(gameObject);
        }
        else if(currentFlying.trans.position.x <= trans.position.x) {
            Destroy(currentFlying.gameObject);
            currentFlying = this;
        }
    }
    protected virtual void Update() {
        if (GameManager.instance.isPause || GameManager.instance.isWaiting || !GameManager.instance.isGaming) {
            return;
        }

        if (isLinking) {
            // 向前移动一定距离 强制剪断连线
            if (trans.position.x - startingX > distance) {
                isLinking = false;
                GameManager.instance.rope.BreakAndProjectile();
            }
        }

        trans.Translate(speed * Physx.Time, 0, 0);
        
        // 未绑定时，超出画面外销毁
        if (!isLinking) {
            // The window is asymmetric: the animal is removed 5 units past the right of the view
            // or 10 units behind the left.
            if (trans.position.x - cameraControl.viewRight > 5 || 
                cameraControl.viewLeft - trans.position.x > 10) {
                Destroy(gameObject);
            }
        }
    }

    public override void OnLink(Vector3 linkPoint) {
        base.OnLink(linkPoint);
        isAfterLinked = true;
        GameManager.instance.rope.ActivateFlyingAnimalMode();
    }

    /// <summary>
    /// Called from MovableLinkable.Start, before the first Update reads speed and distance.
    /// </summary>
    protected override void GetValueByType() {
        switch (animalType) {
            case FlyingAnimal.Owl:
                speed = GameParameter.owlSpeed;
                distance = GameParameter.owlDistance;
                break;
            case FlyingAnimal.GreenDragon:
                speed = GameParameter.greenDragonSpeed;
                distance = GameParameter.greenDragonDistance;
                break;
            case FlyingAnimal.Ghost:
                speed = GameParameter.ghostSpeed;
                distance = GameParameter.ghostDistance;
                break;
        }
    }
}
