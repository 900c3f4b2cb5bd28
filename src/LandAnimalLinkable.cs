/*
 * A ground creature that the rope can attach to. It walks at its type's speed only while unlinked.
 * When unlinked it is destroyed more than 10 units beyond either edge of the view. Linking
 * switches the rope to land-animal mode and plays the hit animation; breaking resumes the walk
 * animation.
 */
using UnityEngine;

public class LandAnimalLinkable : MovableLinkable {
    public enum LandAnimal {
        Mammoth,
        Tyrannosaurus,
        Brachiosaurus
    }

    [SerializeField] [Header("地面动物类型")]
    private LandAnimal _animalType;
    
    [SerializeField] [Header("动画状态机")] 
    private Animator animator;

    public LandAnimal animalType => _animalType;
    
    protected virtual void Update() {
        if (GameManager.instance.isPause || GameManager.instance.isWaiting || !GameManager.instance.isGaming) {
            return;
        }
        
        if (!isLinking) {
            trans.Translate(speed * Physx.Time, 0, 0);
        }

        // 未绑定时，超出画面外销毁
        if (!isLinking) {
            if (cameraControl.viewLeft - trans.position.x > 10 || 
                trans.position.x - cameraControl.viewRight > 10) {
                Destroy(gameObject);
            }
        }
    }

    public override void OnLink(Vector3 linkPoint) {
        base.OnLink(linkPoint);
        GameManager.instance.rope.ActivateLandAnimalMode();
        
        if (animator != null) {
            animator.SetTrigger("Hited");
        }
    }

    public override void OnBreak() {
        // The base call clears the linking flag and records this animal as the last linked element
        // before the animation changes.
        base.OnBreak();

        if (animator != null) {
            animator.SetTrigger("Walk");
        }
    }

    protected override void GetValueByType() {
        switch (animalType) {
            case LandAnimal.Mammoth:
                speed = GameParameter.mammothSpeed;
                break;
            case LandAnimal.Tyrannosaurus:
                speed = GameParameter.tyrannosaurusSpeed;
                break;
            case LandAnimal.Brachiosaurus:
                speed = GameParameter.brachiosaurusSpeed;
                break;
        }
    }
}
