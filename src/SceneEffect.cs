/*
 * Shows the speed bar at the player's position and keeps it on the player's x until StopEffect
 * hides it.
 */
using UnityEngine;
public class SceneEffect : MonoBehaviour
{
    /// <summary>
    /// 加速条
    /// </summary>
    [SerializeField, Header("加速条")]
    private GameObject speedBar;

    private bool isShowing;
    private GameObject currEffect;
    private Transform trans;

    private void Awake()
    {
        trans = transform;
    }
    private void Update()
    {
        if (isShowing)
        {
            Vector3 pos = trans.position;
            // Only x follows the player; y and z stay where ShowSpeedBar put them.
            pos.x = GameManager.instance.playerTrans.position.x;
            trans.position = pos;
        }
    }
    public  void ShowSpeedBar()
    {
        isShowing = true;
        // Remembered so StopEffect can hide whichever effect is current.
        currEffect = speedBar;
        speedBar.SetActive(true);
        trans.position = GameManager.instance.playerTrans.position;
    }
    public void StopEffect()
    {
        // Calling StopEffect when nothing is showing does nothing.
        if (!isShowing)
        {
            return;
        }
        isShowing = false;
        if (currEffect != null)
        {
            currEffect.SetActive(false);
        }
        currEffect = null;
    }
}
