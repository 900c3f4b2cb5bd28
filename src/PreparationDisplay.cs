/*
 * Animates the preparation platform and its rope. Show lifts the platform and lowers the rope into
 * their rest positions at a chosen x. Hide moves them back 3 units and then deactivates both. Both
 * are coroutines sharing isRising, so starting one makes a running other stop on its next frame.
 * The rope's material and thickness follow GameSave's current rope through an event subscribed in
 * Start and removed in OnDestroy.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 准备界面展示
/// </summary>
public class PreparationDisplay : MonoBehaviour
{
    /// <summary>
    /// 绳子资源路径
    /// </summary>
    private const string Path = "Rope/";

    /// <summary>
    /// 站立平台
    /// </summary>
    [HeaderAttribute("站立平台")]
    [SerializeField]
    private Transform platform;

    /// <summary>
    /// 绳子变换组件
    /// </summary>
    [HeaderAttribute("绳子")]
    [SerializeField]
    private Transform ropeTrans;

    /// <summary>
    /// 绳子精灵渲染器
    /// </summary>
    [SerializeField]
    private SpriteRenderer ropeSprite;

    /// <summary>
    /// 速度
    /// </summary>
    [HeaderAttribute("运动速度")]
    [SerializeField]
    private float speed;

    /// <summary>
    /// 绳子Y坐标
    /// </summary>
    private float ropeY;

    /// <summary>
    /// 绳子X、Y缩放值
    /// </summary>
    private float ropeScale;

    /// <summary>
    /// 平台本地的初始Y坐标
    /// </summary>
    private float platformY;

    /// <summary>
    /// 是否运动
    /// </summary>
    private bool isRising;

    /// <summary>
    /// 变换组件
    /// </summary>
    public Transform trans { get; private set; }

    private void Awake()
    {
        // Rest heights and the rope's x scale are cached once. Show snaps back to these heights,
        // and SetRope keeps this x scale while replacing the y scale.
        trans = transform;
        ropeY = ropeTrans.localPosition.y;
        ropeScale = ropeSprite.transform.localScale.x;
        platformY = platform.localPosition.y;
    }

    private void Start()
    {
        GameSave.instance.onCurrentRopeChanged += SetRope;
    }

    private void OnDestroy()
    {
        GameSave.instance.onCurrentRopeChanged -= SetRope;
    }

    /// <summary>
    /// 设置绳子
    /// </summary>
    /// <param name="rope">绳子名字</param>
    public void SetRope(string rope)
    {
        // The name is looked up in ropeConfig, and the item is then applied the same way as the
        // RopeItem overload.
        RopeItem ropeItem = GameManager.instance.ropeConfig.GetItemByName(rope);
        ropeSprite.material = ropeItem.material;
        ropeSprite.transform.localScale = new Vector3(ropeScale, ropeItem.width, 1);
    }

    /// <summary>
    /// 设置绳子
    /// </summary>
    /// <param name="ropeItem">绳子物品</param>
    public void SetRope(RopeItem ropeItem)
    {
        ropeSprite.material = ropeItem.material;
        ropeSprite.transform.localScale = new Vector3(ropeScale, ropeItem.width, 1);
    }

    /// <summary>
    /// 显示平台
    /// </summary>
    public IEnumerator Show(float xPos)
    {
        isRising = true;
        // The root is placed at height 7. The platform and rope start wherever the last Hide left
        // them; after a finished Hide that is at least 3 units below and above their rest heights.
        Vector3 pos = new Vector3(xPos, 7, 0);
        trans.position = pos;
        Vector3 platformPos = platform.localPosition;
        platform.gameObject.SetActive(true);
        Vector3 ropePos = ropeTrans.localPosition;
        ropeTrans.gameObject.SetActive(true); 
        // platformPos is a copy whose y changes only at the snap below, so the loop ends on the
        // frame the platform snaps to rest.
        while (platformPos.y != platformY)
        {
            if (!isRising)
            {
                yield break;
            }
            // Each frame the platform rises and the rope drops by speed times frame time; speed 6
            // at 0.02 s per frame moves 0.12.
            float yPos = Time.deltaTime * speed;
            platform.Translate(0, yPos, 0);
            ropeTrans.Translate(0, -yPos, 0);
            // Once the platform is within 0.1 of rest, or the rope is more than 0.1 below its
            // rest, both are set exactly to rest so the loop's exact comparison can succeed.
            if (platformY - platform.localPosition.y < 0.1f || ropeY - ropeTrans.localPosition.y > 0.1f)
            {
                platformPos.y = platformY;
                platform.localPosition = platformPos;
                ropePos.y = ropeY;
                ropeTrans.localPosition = ropePos;
            }
            yield return null;
        }
    }

    /// <summary>
    /// 隐藏平台
    /// </summary>
    public IEnumerator Hide()
    {
        isRising = false;
        float distance = 0;
        // Hide moves until the accumulated distance reaches 3, possibly overshooting by one
        // frame's step, and does not snap. At 0.12 per frame it takes 25 frames.
        while (distance < 3)
        {
            if (isRising)
            {
                yield break;
            }
            float yPos = Time.deltaTime * speed;
            distance += yPos;
            platform.Translate(0, -yPos, 0);
            ropeTrans.Translate(0, yPos, 0);
            yield return null;
        }
        // Both objects are deactivated only when the loop completes; if Show interrupts, they stay
        // active.
        platform.gameObject.SetActive(false);
        ropeTrans.gameObject.SetActive(false);
    }
}
