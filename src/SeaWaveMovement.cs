/*
 * Recycles three stacked wave panels vertically so that they keep covering the view. When the
 * middle panel's y passes the view's top or bottom, the panel at the opposite end jumps one
 * spacing beyond the other end and the references rotate. Only one jump happens per LateUpdate, so
 * a large vertical move is caught up over several frames. After each jump, the sorting orders are
 * reassigned 1, 2 and 3 from top to bottom, so lower panels draw over higher ones.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SeaWaveMovement : MonoBehaviour {
    [Header("上中下三个游戏体")]
    [SerializeField] private Transform topBackground;
    [SerializeField] private Transform middleBackground;
    [SerializeField] private Transform bottomBackground;
    
    [Header("每个背景的高度")]
    [SerializeField] private float bgHeight;

    private CameraControl cameraControl;
    private Vector3 offset;
    
    // Use this for initialization
    void Start() {
        cameraControl = GameManager.instance.cameraControl;
        // Spacing between the top and middle panels, taken once from the starting layout.
        offset = topBackground.position - middleBackground.position;
    }

    // Update is called once per frame
    void LateUpdate() {
        if (!GameManager.instance.isGaming) {
            return;
        }
        
        Adjustment();
    }
    
    //移动背景
    private void Adjustment() {
        float middle = middleBackground.position.y;
        if (middle >= cameraControl.viewTop) {
            // 最上边的背景
            topBackground.position = bottomBackground.position - offset;
            Transform temp = topBackground;
            topBackground = middleBackground;
            middleBackground = bottomBackground;
            bottomBackground = temp;

            SetParticleOrder(topBackground, 1);
            SetParticleOrder(middleBackground, 2);
            SetParticleOrder(bottomBackground, 3);
        } else if (middle <= cameraControl.viewBottom) {
            // 最下边的背景
            bottomBackground.position = topBackground.position + offset;
            Transform temp = bottomBackground;
            bottomBackground = middleBackground;
            middleBackground = topBackground;
            topBackground = temp;
            
            SetParticleOrder(topBackground, 1);
            SetParticleOrder(middleBackground, 2);
            SetParticleOrder(bottomBackground, 3);
        }
    }
    
    private void SetParticleOrder(Transform target, int order) {
        // Every renderer under the panel, including its particles, gets the same order.
        Renderer[] renderers = target.GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in renderers) {
            rend.sortingOrder = order;
        }
    }
}
