/*
 * Runs a four-step tutorial overlay as one coroutine that pauses the game, waits for the current
 * step's button, then resumes play. Guide is started in Start after all four click listeners are
 * bound. Each step waits on a bool that its button handler sets. Steps two and three are shown
 * only after WaitSpeedAndPos or FindTarget see a gameplay condition and pause again. FindTarget
 * stores the hit target and point that the step-three handler later passes to Launch, and it moves
 * the step-three button and mask hole onto that point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideUI : MonoBehaviour
{
    [Header("第一步")]
    [SerializeField]
    private GameObject stepOne;
    [SerializeField]
    private Button stepOneButton;

    [Header("第二步")]
    [SerializeField]
    private GameObject stepTwo;
    [SerializeField]
    private Button stepTwoButton;

    [Header("第三步")]
    [SerializeField]
    private GameObject stepThree;
    [SerializeField]
    private Button stepThreeButton;
    [SerializeField]
    private Image mask;

    [Header("第四步")]
    [SerializeField]
    private GameObject stepFour;
    [SerializeField]
    private Button stepFourButton;

    private Material maskMaterial;

    private bool stepOneOver;
    private bool stepTwoOver;
    private bool stepThreeOver;

    private Transform launchTarget;
    private Vector3 launchPos;

    /// <summary>
    /// Size of this guide panel in its own UI units, read once in Start; SetTargetPos multiplies
    /// screen fractions by these to place the step-three button.
    /// </summary>
    float width;
    float height;

    private void Start()
    {
        var rect = GetComponent<RectTransform>();
        width = rect.sizeDelta.x;
        height = rect.sizeDelta.y;
        // Kept so SetTargetPos and ShowMaskRound can write the _Center and _Radius properties that
        // shape the highlight hole.
        maskMaterial = mask.material;

        stepOneButton.onClick.AddListener(StepOneButtonOnClick);
        stepTwoButton.onClick.AddListener(StepTwoButtonOnClick);
        stepThreeButton.onClick.AddListener(StepThreeButtonOnClick);
        stepFourButton.onClick.AddListener(StepFourButtonOnClick);

        // Started only after the listeners are added, so the first pause never comes before the
        // button that ends it can respond.
        StartCoroutine(Guide());
    }

    /// <summary>
    /// Fixed step order. Each WaitUntil checks its flag once per frame, and each detection
    /// coroutine is awaited before the next flag check begins.
    /// </summary>
    private IEnumerator Guide()
    {
        GameManager.instance.SetPause(true);
        yield return new WaitUntil(() => stepOneOver);

        yield return StartCoroutine(WaitSpeedAndPos());
        yield return new WaitUntil(() => stepTwoOver);

        yield return StartCoroutine(FindTarget());
        yield return new WaitUntil(() => stepThreeOver);

        yield return new WaitForSeconds(1.5f);

        GameManager.instance.SetPause(true);
        stepFour.SetActive(true);
    }

    private void StepOneButtonOnClick()
    {
        GameManager.instance.SetPause(false);
        stepOne.gameObject.SetActive(false);
        stepOneOver = true;
    }

    private void StepTwoButtonOnClick()
    {
        stepTwo.SetActive(false);
        GameManager.instance.SetPause(false);
        // The game is unpaused before the rope is broken, so the projectile motion starts in
        // running time.
        GameManager.instance.rope.BreakAndProjectile();
        stepTwoOver = true;
    }

    private void StepThreeButtonOnClick()
    {
        stepThree.SetActive(false);
        GameManager.instance.SetPause(false);
        // launchPos and launchTarget are filled in by FindTarget before stepThree is activated, so
        // they hold the detected hook point by the time this can be clicked.
        GameManager.instance.playerControl.Launch(launchPos, launchTarget);
        stepThreeOver = true;
    }

    private void StepFourButtonOnClick()
    {
        GameSave.instance.finishGuide = true;
        UIManager.instance.CloseUI();
        GameManager.instance.SetPause(false);
    }

    /// <summary>
    /// Polls every frame until speed exceeds 0.22 and the angle lies strictly between 1 and 1.25.
    /// For example, velocity 0.3 with angle 1.1 ends the loop, but angle 1.25 exactly keeps it
    /// waiting.
    /// </summary>
    private IEnumerator WaitSpeedAndPos() 
    {
        float angle = 0;
        float velocity = 0;
        var physx = GameManager.instance.playerPhysx;

        while (true) 
        {
            angle =  Math.RelativeVerticalAngle(physx.position, physx.rope.origin);
            velocity = physx.velocity.magnitude;

            if (velocity > 0.22f && angle > 1f && angle < 1.25f)
            {
                break;
            }

            yield return null;
        }

        GameManager.instance.SetPause(true);
        stepTwo.SetActive(true);
    }

    private IEnumerator FindTarget()
    {
        var physx = GameManager.instance.playerPhysx;
        int linkableMask = 1 << LayerMask.NameToLayer("Linkable");

        while (true)
        {
            // Frames are skipped while the player is rising or higher than y 15, so only a descent
            // below that height can find a target.
            if (physx.velocity.y > 0 || physx.position.y > 15)
            {
                yield return null;
                continue;
            }

            Vector3 pos = physx.position;

            // The ray starts one unit up and one unit right of the player and runs one unit to the
            // right, so it covers x+1 to x+2 at height y+1.
            pos.y += 1;
            pos.x += 1;

            var hit = Physics2D.Raycast(pos, Vector2.right, 1, linkableMask);

            if (hit.transform != null)
            {
                Vector3 worldPos = hit.point;
                // Keeps the hit's y but snaps x to the target's transform position.
                worldPos.x = hit.transform.position.x;
                launchTarget = hit.transform;
                launchPos = worldPos;
                SetTargetPos(worldPos);
                break;
            }


            yield return null;

        }

        GameManager.instance.SetPause(true);
        stepThree.SetActive(true);
    }

    /// <summary>
    /// Takes the world point to screen pixels, then to 0..1 fractions, then to panel units. On a
    /// 1920-wide screen, x 960 gives 0.5 and so width*0.5. The mask center is a pixel offset from
    /// screen center, so the same point gives 0.
    /// </summary>
    private void SetTargetPos(Vector3 worldPos)
    {
        var screenPos = GameManager.instance.cameraControl.mainCamera.WorldToScreenPoint(worldPos);
        var x = screenPos.x / Screen.width;
        var y = screenPos.y / Screen.height;

        stepThreeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(width * x, height * y);
        maskMaterial.SetVector("_Center", new Vector4(screenPos.x - Screen.width / 2f, screenPos.y - Screen.height / 2f, 0, 0));
        StartCoroutine(ShowMaskRound());
    }

    /// <summary>
    /// Shrinks the hole radius from 150 toward 50 at 500 units per second, about 0.2 s. The final
    /// frame writes the first value at or below 50, which can slightly undershoot 50, then stops.
    /// </summary>
    private IEnumerator ShowMaskRound()
    {
        float defaultRadius = 150f;
        float finalRadius = 50f;

        float value = defaultRadius;
        while (value > finalRadius)
        {
            value -= Time.deltaTime * 500f;
            if (value <= finalRadius)
            {
                maskMaterial.SetFloat("_Radius", value);
                yield break;
            }
            maskMaterial.SetFloat("_Radius", value);
            yield return null;
        } 
    }
}
