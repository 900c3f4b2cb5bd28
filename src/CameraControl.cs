/*
 * Follows the player during play, keeps the visible world rectangle and the per-frame x movement
 * up to date for other code, and picks the map type from the camera's x position. Outside play it
 * moves the camera with coroutines to the menu, to a spot relative to the rope, or to a zoomed
 * shop view. All of these share one coroutine slot, so a new move stops the previous one. Map
 * switches reported by the game manager fade the background colour, and Shake and LerpMove change
 * the follow for a short time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraControl : MonoBehaviour
{
    public Transform trans { get; private set; }
    public Camera mainCamera { get; private set; }

    /// <summary>
    /// 特效相机
    /// </summary>
    [SerializeField, Header("特效相机")]
    public Camera effectCamera;

    /// <summary>
    /// 宽
    /// </summary>
    public float viewWidth { get; private set; }
    /// <summary>
    /// 高
    /// </summary>
    public float viewHeigth { get; private set; }
    /// <summary>
    /// x轴移动距离
    /// </summary>
    public float xDelta { get; private set; }
    /// <summary>
    /// 左边
    /// </summary>
    public float viewLeft { get; private set; }
    /// <summary>
    /// 右边
    /// </summary>
    public float viewRight { get; private set; }
    /// <summary>
    /// 顶部
    /// </summary>
    public float viewTop { get; private set; }
    /// <summary>
    /// 底边
    /// </summary>
    public float viewBottom { get; private set; }

    [HideInInspector]
    public PlayerControl player;
    public static float PlayerWidth = 0.05f;

    /// <summary>
    /// The size computed at start, kept so the shop zoom can be undone.
    /// </summary>
    private float orthographicSize;

    private const float BaseWidth = 1920f;
    private const float BaseSize = 0.15f;
    /// <summary>
    /// Offsets from the player; subtracting -1.6 places the camera 1.6 units to the right of the
    /// player.
    /// </summary>
    private float xOffset = -1.6f;
    private float yOffset = -0.1f;
    private float z = -10f;
    private float shake;
    private float lerpTime;
    private float prevPosX;

    private Vector3 menuPos = new Vector3(2.85f, 7f, -10f);
    private Vector3 shopPos = new Vector3(1.7f, 7f, -10f);

    private float shopSize = 1.5f;
    private const float top = 0.8f;
    private const float bottom = 2f;
    private Coroutine moveCorou;
    private Coroutine colorCorou;
    private static Color forestColor = new Color(0.84705883f, 0.9882353f, 0.5019608f);
    private static Color cavernColor = new Color(0.54901963f, 0.28235295f, 0.5882353f);
    private static Color desertColor = new Color(0.7137255f, 1f, 1f);

    private float shakeAmount = 0.1f;
    private float lerpAmount = 0.25f;
    private void Awake()
    {
        trans = transform;
        mainCamera = GetComponent<Camera>();
        //将这个实例赋值给管理器
        GameManager.instance.cameraControl = this;
    }
    private void Start()
    {
        player = GameManager.instance.playerControl;
        //设置相机大小
        SetCameraSize();
        GameManager.instance.onSwitchMap += ChangeColor;
    }
    /// <summary>
    /// 设置相机的大小
    /// </summary>
    private void SetCameraSize()
    {
        float screenWidth = Screen.width;
        // The screen width cancels out: size = width/100 * 0.15 * 1920/width = 2.88 on any screen.
        // The view is then 5.76 units tall and 5.76 times the aspect wide, about 10.24 on a 16:9
        // screen.
        float multiplier = BaseWidth / screenWidth;
        orthographicSize = screenWidth / 100 * BaseSize * multiplier;
        mainCamera.orthographicSize = orthographicSize;
        // The effect camera gets the same size, so both cameras frame the same area.
        effectCamera.orthographicSize = orthographicSize;
        viewHeigth = mainCamera.orthographicSize * 2;
        viewWidth = viewHeigth * mainCamera.aspect;
    }
    private void LateUpdate()
    {
        //更新一些数据
        xDelta = trans.position.x - prevPosX;
        prevPosX = trans.position.x;
        viewLeft = trans.position.x - viewWidth * 0.5f;
        viewRight = trans.position.x + viewWidth * 0.5f;
        viewTop = trans.position.y + viewHeigth * 0.5f;
        viewBottom = trans.position.y - viewHeigth * 0.5f;

        if (!GameManager.instance.isGaming || GameManager.instance.isPause || GameManager.instance.isDead)
        {
            return;
        }

        //让相机追踪
        float x = player.trans.position.x - xOffset;
        float y = player.trans.position.y - yOffset;

        //如果离地面有2米时，开始上移动
        float distance = player.groundDistance;
        // Within 2 units of the ground the camera is lifted by the shortfall, so a distance of 0.5
        // raises it by 1.5; at zero or below it keeps its current height.
        if (distance < 2 && distance > 0)
        {
            y += 2 - distance;
        }
        else if (distance <= 0)
        {
            y = trans.position.y;
        }

        Vector3 pos = Vector3.zero;
        if (lerpTime > 0)
        {
            lerpTime -= Time.deltaTime;
            //设置相机的位置，采用逐渐靠近的效果
            pos = Vector3.Lerp(trans.position, new Vector3(x, y, z), lerpAmount + (2 - lerpTime) * (1 - lerpAmount));
        }
        else
        {
            pos = new Vector3(x, y, z);
        }
        trans.position = pos;
        //震动时的相机位置
        if (shake > 0)
        {
            // The offset is added after the position was set from the target, so when the camera
            // is not easing, the next frame's follow replaces the offset instead of adding to it.
            trans.position += UnityEngine.Random.insideUnitSphere * shakeAmount;
            shake -= Time.deltaTime;
        }
        //切换地图
        if (trans.position.x > GameParameter.enterDesertDistance)
        {
            GameManager.instance.mapType = MapType.Desert;
        }
        else if (trans.position.x > GameParameter.enterCavernDistance)
        {
            GameManager.instance.mapType = MapType.Cavern;
        }
        else
        {
            GameManager.instance.mapType = MapType.Forest;
        }
    }
    /// <summary>
    /// 移动到菜单
    /// </summary>
    /// <param name="callback"></param>
    public void CameraToMenuPos(Action callback)
    {
        // All move and zoom coroutines share moveCorou, and a coroutine stopped here never reaches
        // its callback.
        if (moveCorou != null)
        {
            StopCoroutine(moveCorou);
        }
        moveCorou = StartCoroutine(CameraMoveCorou(menuPos, callback));
    }
    public void CameraToPlayerPos(Vector2 ropePos, Action callback)
    {
        // Keeps the menu view's offset from the given rope position: x is shifted by the menu x of
        // 2.85, while y and z are fixed.
        float x = ropePos.x + menuPos.x;
        float y = menuPos.y;
        Vector3 posNew = new Vector3(x, y, z);
        if (moveCorou != null)
        {
            StopCoroutine(moveCorou);
        }
        moveCorou = StartCoroutine(CameraMoveCorou(posNew, callback));
    }
    /// <summary>
    /// 移动到指定位置
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    private IEnumerator CameraMoveCorou(Vector3 pos, Action callback)
    {
        while (true)
        {
            // Each frame covers a quarter of the remaining distance and snaps once within 0.05, so
            // the move ends after a finite number of frames.
            if (Vector3.Distance(trans.position, pos) < 0.05f)
            {
                trans.position = pos;
                break;
            }
            trans.position = Vector3.Lerp(trans.position, pos, 0.25f);
            yield return null;
        }
        moveCorou = null;
        if (callback != null)
        {
            callback();
        }
    }
    /// <summary>
    /// 移动到商店
    /// </summary>
    /// <param name="isEnlarge"></param>
    public void CameraToShopPos(bool isEnlarge)
    {
        if (moveCorou != null)
        {
            StopCoroutine(moveCorou);
        }
        if (isEnlarge)
        {
            moveCorou = StartCoroutine(CameraEnlargeCorou(shopPos, shopSize));
        }
        else
        {
            // Zooming back out restores the size computed in SetCameraSize and moves back to the
            // menu position.
            moveCorou = StartCoroutine(CameraEnlargeCorou(menuPos, orthographicSize));
        }
    }
    /// <summary>
    /// 移动和缩放
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    private IEnumerator CameraEnlargeCorou(Vector3 pos, float size)
    {
        float currectSize = mainCamera.orthographicSize;
        // Only the size is snapped, within 0.01, so the loop can end before the position has
        // reached pos; the effect camera's size is left unchanged.
        while (currectSize != size)
        {
            currectSize = Mathf.Lerp(currectSize, size, 0.25f);
            trans.position = Vector3.Lerp(trans.position, pos, 0.25f);
            if (Mathf.Abs(currectSize - size) < 0.01f)
            {
                currectSize = size;
            }
            mainCamera.orthographicSize = currectSize;
            yield return null;
        }
        moveCorou = null;
    }
    /// <summary>
    /// 改变背景颜色
    /// </summary>
    /// <param name="mapType"></param>
    private void ChangeColor(MapType mapType)
    {
        if (colorCorou != null)
        {
            StopCoroutine(colorCorou);
        }
        // A map type not listed below fades to white.
        Color color = Color.white;
        switch (mapType)
        {
            case MapType.Forest:
                color = forestColor;
                break;
            case MapType.Cavern:
                color = cavernColor;
                break;
            case MapType.Desert:
                color = desertColor;
                break;
        }
        colorCorou = StartCoroutine(ChangeColor(color));
    }
    /// <summary>
    /// 改变背景颜色
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    private IEnumerator ChangeColor(Color color)
    {
        float f = 0;
        Color currColor = mainCamera.backgroundColor;
        while (f < 1)
        {
            // The new colour is reached in about 0.2 seconds; Color.Lerp clamps f when it passes 1
            // on the last frame.
            f += Time.deltaTime * 5;
            mainCamera.backgroundColor = Color.Lerp(currColor, color, f);
            yield return null;
        }
        colorCorou = null;
    }
    /// <summary>
    /// 相机震动
    /// </summary>
    /// <param name="shake"></param>
    public void Shake(float shake=0.15f)
    {
        this.shake = shake;
    }
    public void LerpMove()
    {
        lerpTime = 2;
    }
    /// <summary>
    /// 设置特效摄像机
    /// </summary>
    /// <param name="isShow"></param>
    public void SetEffectCamera(bool isShow)
    {
        effectCamera.gameObject.SetActive(isShow);
    }
}
