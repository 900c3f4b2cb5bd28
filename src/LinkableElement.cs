/*
 * Base for everything the rope can attach to. It caches the transform, exposes the element type
 * set in the inspector, and requires launch, link and break callbacks from each kind.
 */
using UnityEngine;

// 可连接的掉落元素：建筑、地面元素、空中元素、飞行动物
public abstract class LinkableElement : MonoBehaviour {
    // 元素类型
    [SerializeField] [Header("元素类型")] 
    private LinkableElementType _elementType;
    public LinkableElementType elementType => _elementType;
    
    public Transform trans { get; private set; }

    protected virtual void Awake() {
        trans = transform;
    }

    // 发射
    public abstract void OnLaunch(Vector3 point);
    
    // 绑定
    public abstract void OnLink(Vector3 point);

    // 掉落
    public abstract void OnBreak();
}
