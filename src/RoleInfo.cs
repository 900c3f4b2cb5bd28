/*
 * Places a floating label for one character, set by Init, showing a flag, a name and a live race
 * position. Each LateUpdate compares the character with the camera view. Inside the view, the
 * label follows the head in screen space; above or below it, both labels hide. Left or right of
 * the view, an edge marker shows the position and the horizontal distance to the local player. The
 * position counts the local player and every non-null AI that is further along x. Init must run
 * before the first LateUpdate, which reads player.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleInfo : MonoBehaviour
{
    [Header("国旗Icon"), SerializeField]
    private Sprite china;
    [SerializeField]
    private Sprite japan;
    [SerializeField]
    private Sprite russia;
    [SerializeField]
    private Sprite korea;
    [SerializeField]
    private Sprite france;
    [SerializeField]
    //一组
    private Sprite[] english;

    [Header("人物可见时"), SerializeField]
    private RectTransform visible;
    [SerializeField]
    private Image visibleCountryIcon;
    [SerializeField]
    private Text visibleCountryText;
    [SerializeField]
    private Text visibleTopText;

    [Header("人物不可见时"), SerializeField]
    private RectTransform invisible;
    [SerializeField]
    private RectTransform triangle;
    [SerializeField]
    private Image invisibleCountryIcon;
    [SerializeField]
    private Text invisibleCountryText;
    [SerializeField]
    private Text distanceText;
    [SerializeField]
    private Text invisibleTopText;

    //人物是否可见
    private bool isVisible;
    //控制的玩家
    private PlayerControl player;

    public void Init(PlayerControl player, Sprite flag, string playerName)
    {
        this.player = player;

        visibleCountryIcon.sprite = flag;
        visibleCountryText.text = playerName; 
        invisibleCountryIcon.sprite = flag;
        invisibleCountryText.text = playerName;
    }
    public void Init(PlayerControl player)
    {
        //设置玩家
        this.player = player;

        //随机国家
        int idx = Random.Range(0, 20);

        if(idx <= 10)
        {
            visibleCountryIcon.sprite = china;

            visibleCountryText.text = Username.chineseName[Random.Range(0, Username.chineseName.Length)];
        }
        else if(idx <= 15)
        {
            visibleCountryIcon.sprite = english[Random.Range(0, english.Length)];
            visibleCountryText.text = Username.englishName[Random.Range(0, Username.englishName.Length)];
        }
        else if(idx == 16)
        {
            visibleCountryIcon.sprite = japan;
            visibleCountryText.text = Username.japaneseName[Random.Range(0, Username.japaneseName.Length)];
        }
        else if (idx == 17)
        {
            visibleCountryIcon.sprite = russia;
            visibleCountryText.text = Username.russianName[Random.Range(0, Username.russianName.Length)];
        }
        else if (idx == 18)
        {
            visibleCountryIcon.sprite = korea;
            visibleCountryText.text = Username.koreanName[Random.Range(0, Username.koreanName.Length)];
        }
        else if (idx == 19)
        {
            visibleCountryIcon.sprite = france;
            visibleCountryText.text = Username.frenchName[Random.Range(0, Username.frenchName.Length)];
        }

        //可见与不可见时显示同一个国家和名字
        invisibleCountryIcon.sprite = visibleCountryIcon.sprite;
        invisibleCountryText.text = visibleCountryText.text;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the label uses this frame's final positions.
    /// </summary>
    private void LateUpdate()
    {
        GameUI gameUI = GameManager.instance.gameUI;

        //角色
        Transform role = player.transform;

        //摄像机控制器
        CameraControl cameraControl = GameManager.instance.cameraControl;

        //人物位置在可视范围内
        if (role.position.x >= cameraControl.viewLeft && role.position.x <= cameraControl.viewRight)
        {
            //人物x在可视范围内，检测y
            if (role.position.y > cameraControl.viewTop || role.position.y < cameraControl.viewBottom)
            {
                //人物y坐标在屏幕上面和下面
                visible.gameObject.SetActive(false);
                invisible.gameObject.SetActive(false);
            }
            else
            {
                //人物在屏幕内
                visible.gameObject.SetActive(true);
                invisible.gameObject.SetActive(false);

                //获取玩家头部位置
                Transform playerHead = player.rope.player.headTrans;

                //获取轨迹方向
                Vector3 direction = playerHead.position - player.trans.position;

                //获取目标观察点（头部稍向朝向的位置的位置）
                Vector3 target = playerHead.position + direction.normalized * 0.15f;
                //转为视口坐标
                target = cameraControl.mainCamera.WorldToScreenPoint(target);
                //转化为归一化的位置x，y
                float x = target.x / Screen.width;
                float y = target.y / Screen.height;
                //通过归一化表示设置显示位置（兼容各种分辨率和材质大小）
                visible.anchoredPosition = new Vector2(x * gameUI.width, y * gameUI.height);

                //角色信息UI的旋转方向与角色保持一致
                visible.transform.rotation = playerHead.rotation * Quaternion.Euler(0, 0, -90);

                //显示的数字，起点为1
                int rank = 1; 

                //如果玩家在角色身后，数字增一
                if (GameManager.instance.playerTrans.position.x > role.position.x)
                {
                    rank++;
                }

                //如果ai在角色身后，数字增一
                foreach (AIControl ai in GameManager.instance.ai)
                {
                    if (ai != null)
                    {
                        if (ai.trans.position.x > role.position.x)
                        {
                            rank++;
                        }
                    }
                }

                //设置显示文本
                visibleTopText.text = rank.ToString();
            }
        }
        else
        {
            //人物位置在可视范围外

            //人物不可见
            visible.gameObject.SetActive(false);
            invisible.gameObject.SetActive(true);

            // Same count as the on-screen branch.
            int rank = 1;

            if (GameManager.instance.playerTrans.position.x > role.position.x)
            {
                rank++;
            }

            foreach (AIControl ai in GameManager.instance.ai)
            {
                if (ai != null)
                {
                    if (ai.trans.position.x > role.position.x)
                    {
                        rank++;
                    }
                }
            }

            invisibleTopText.text = rank.ToString();

            //如果是在右边
            if (role.position.x > cameraControl.viewRight)
            {
                //设置倒三角的位置和方向
                triangle.anchoredPosition = new Vector2(165, 0);
                triangle.localEulerAngles = Vector3.zero;

                //获取显示的位置
                Vector3 pos = invisible.anchoredPosition;

                //在可视范围内的y的比例
                float rate = (role.position.y - cameraControl.viewBottom) / cameraControl.viewHeigth;

                //设置显示文字的位置
                pos.x = gameUI.width - 320;
                // Each rank is offset by one label height. With label height 60, canvas height
                // 1080, rank 2 and rate 0.5, y is Lerp(60, 960, 0.5) = 510.
                pos.y = Mathf.Lerp(invisible.sizeDelta.y * (rank - 1), gameUI.height - invisible.sizeDelta.y * rank, rate);

                //设置显示位置
                invisible.anchoredPosition = pos;

                //距离
                distanceText.text = (role.position.x - GameManager.instance.playerTrans.position.x).ToString("f2") + " M";
            }
            else if (role.position.x < cameraControl.viewLeft)//左边
            {
                //设置倒三角的位置和方向
                triangle.anchoredPosition = new Vector2(-165, 0);
                // The triangle moves to the other side and turns 180 degrees from its right-side
                // setting.
                triangle.localEulerAngles = new Vector3(0, 0, 180);

                //获取显示的位置
                Vector3 pos = invisible.anchoredPosition;

                //在可视范围内的y的比例
                float rate = (role.position.y - cameraControl.viewBottom) / cameraControl.viewHeigth;

                //设置显示文字的位置
                pos.x = 50;

                // An extra 88 units of x apply at exactly one screen size, 2436 by 1125; every
                // other size uses 50.
                pos.x += (Screen.width == 2436 && Screen.height == 1125) ? 88 : 0;

                // Offsets here are one rank lower than on the right side, so rank 1 starts one
                // label height below zero.
                pos.y = Mathf.Lerp(invisible.sizeDelta.y * (rank - 2), gameUI.height - invisible.sizeDelta.y*(rank - 1), rate);

                //设置显示位置
                invisible.anchoredPosition = pos;

                //距离
                distanceText.text = (GameManager.instance.playerTrans.position.x - role.position.x).ToString("f2") + " M";
            }
        }
    }
}
