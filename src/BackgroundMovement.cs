/*
 * Scrolls three background panels with the camera and recycles them so that one panel always
 * covers the view. Each LateUpdate first shifts the whole group against the camera's horizontal
 * movement, then checks the middle panel. While the middle panel lies wholly outside the view, the
 * panel on the far side is moved past the opposite end, re-skinned for the map type at its new x,
 * and the three references rotate. Start must cache the spacing before any recycling happens.
 */
using UnityEngine;

public class BackgroundMovement : MonoBehaviour {
    [Header("背景的移动速度")]
    [SerializeField] private float speed;
    
    [Header("背景游戏体(三个)")]
    [SerializeField] private BackgroundChanger leftBackground;
    [SerializeField] private BackgroundChanger middleBackground;
    [SerializeField] private BackgroundChanger rightBackground;
    
    [Header("每个背景的宽度")]
    [SerializeField] private float bgWidth;
    
    // 初始偏移量
    private Vector3 offset;
    
    // 本体
    private Transform trans;
    
    // 摄像机控制器
    private CameraControl cameraControl;
    
    // Use this for initialization
    void Start () {
        trans = transform;
        cameraControl = GameManager.instance.cameraControl; 
        // Spacing between neighbouring panels, taken once from the starting layout. For example,
        // with the left panel at x 0 and the middle panel at x 20, the offset is 20. Recycling
        // places a panel exactly one offset beyond the outer one.
        offset = middleBackground.trans.position - leftBackground.trans.position;
    }
    
    // Update is called once per frame
    void LateUpdate () {
        
        if (!GameManager.instance.isGaming) {
            return;
        }
        
        // 移动
        Movement();
        
        // 移动背景
        Adjustment();
    }

    // 背景移动
    private void Movement() {
        // Moves the group by xDelta times speed with the sign flipped. For example, an xDelta of 2
        // with a speed of 0.5 moves the backgrounds 1 unit left in world space.
        trans.Translate(-cameraControl.xDelta * speed, 0, 0, Space.World);
    }

    // 移动背景
    private void Adjustment() {
        // The middle panel's span is taken as running from its x to x plus bgWidth.
        float left = middleBackground.trans.position.x;
        float right = middleBackground.trans.position.x + bgWidth;
        
        // This is a loop rather than a single check, so a camera jump of several panel widths is
        // caught up in one frame. Each pass moves one panel and then re-reads the middle panel's
        // span.
        while (left >= cameraControl.viewRight || right <= cameraControl.viewLeft) {
            if (left >= cameraControl.viewRight) {
                // 最右边背景
                rightBackground.trans.position = leftBackground.trans.position - offset;
                MapType mapType = GameManager.instance.GetMapTypeByPos(rightBackground.trans.position.x);
                rightBackground.Set(mapType);
                
                // Rotating the references keeps left, middle and right in spatial order. The panel
                // that just moved becomes the new left, and the old left becomes the middle.
                BackgroundChanger temp = rightBackground;
                rightBackground = middleBackground;
                middleBackground = leftBackground;
                leftBackground = temp;
            }else if (right <= cameraControl.viewLeft){
                // 最左边背景
                leftBackground.trans.position = rightBackground.trans.position + offset;
                MapType mapType = GameManager.instance.GetMapTypeByPos(leftBackground.trans.position.x);
                leftBackground.Set(mapType);
                
                BackgroundChanger temp = leftBackground;
                leftBackground = middleBackground;
                middleBackground = rightBackground;
                rightBackground = temp;
            }

            left = middleBackground.trans.position.x;
            right = middleBackground.trans.position.x + bgWidth;
        }
    }

    /// <summary>
    /// Editor aid. It draws the middle panel's box in red, using the view height and centred on its
    /// x, and the camera's view in green. It draws nothing until Start has cached the camera
    /// controller.
    /// </summary>
    private void OnDrawGizmosSelected() {
        if (cameraControl == null) {
            return;
        }
        
        float height = cameraControl.viewHeigth;
        float leftX = middleBackground.trans.position.x - bgWidth * 0.5f;
        float rightX = middleBackground.trans.position.x + bgWidth * 0.5f;
        float topY = middleBackground.trans.position.y + height * 0.5f;
        float bottomY = middleBackground.trans.position.y - height * 0.5f;
        
        float cHeight = Camera.main.orthographicSize * 2;
        float cLeftX = cameraControl.trans.position.x - cameraControl.viewWidth * 0.5f;
        float cRightX = cameraControl.trans.position.x + cameraControl.viewWidth * 0.5f;
        float cTopY = cameraControl.trans.position.y + cHeight * 0.5f;
        float cBottomY = cameraControl.trans.position.y - cHeight * 0.5f;

        Gizmos.color = Color.red;
        Gizmos.DrawLine(new Vector3(leftX, bottomY), new Vector3(leftX, topY));
        Gizmos.DrawLine(new Vector3(leftX, topY), new Vector3(rightX, topY));
        Gizmos.DrawLine(new Vector3(rightX, topY), new Vector3(rightX, bottomY));
        Gizmos.DrawLine(new Vector3(rightX, bottomY), new Vector3(leftX, bottomY));
        
        Gizmos.color = Color.green;
        Gizmos.DrawLine(new Vector3(cLeftX, cBottomY), new Vector3(cLeftX, cTopY));
        Gizmos.DrawLine(new Vector3(cLeftX, cTopY), new Vector3(cRightX, cTopY));
        Gizmos.DrawLine(new Vector3(cRightX, cTopY), new Vector3(cRightX, cBottomY));
        Gizmos.DrawLine(new Vector3(cRightX, cBottomY), new Vector3(cLeftX, cBottomY));
    }
}
