/*
 * A distance marker that moves forward segment by segment. When touched, it fades itself and its
 * text sprites out over about 0.2 s, then repositions at the next segment with full opacity and
 * the matching sprite. Awake starts the index at 1, so text sprites are read one slot lower than
 * distance segments. Once the index passes the last sprite, SetPosition returns early and the
 * faded flag stays where it was.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class DistanceFlag : CollisionElement {
    [Header("文本图片渲染器")]
    [SerializeField] private SpriteRenderer[] textSR;
    [Header("距离文本精灵（从小到大）")]
    [SerializeField] private Sprite[] distanceSprite;

    private SpriteRenderer sr;
    // 当前显示的距离
    private int currentDistanceIndex;
    // 渐隐速度
    private float fadeSpeed = 5;
    
    protected override void Awake() {
        base.Awake();
        currentDistanceIndex = 1;
        sr = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Index 1 uses distanceSprite[0] and places the flag at distanceSegment[1]. An index whose
    /// sprite slot would be past the end is rejected.
    /// </summary>
    public void SetPosition(int index) {
        if (index - 1 >= distanceSprite.Length) {
            return;
        }

        currentDistanceIndex = index;
        float distance = GameParameter.distanceSegment[index];
        Color c = Color.white;
        sr.color = c;
        foreach (SpriteRenderer s in textSR) {
            s.color = c;
            s.sprite = distanceSprite[index - 1];
        }
        trans.position = new Vector3(distance, 0, 0);
    }

    protected override void OnTriggerEnter2D(Collider2D collider) {
        if (!GameManager.instance.isAIMode) {
            if (GameManager.instance.isDead || GameManager.instance.isTouchPursuer) {
                return;
            }
        }

        if (collider.gameObject == GameManager.instance.player && GameManager.instance.isTouchPursuer) {
            return;
        }
        
        StartCoroutine(Fadeout());
    }

    private IEnumerator Fadeout() {
        // The index is captured when the fade starts, so the next position is always one step
        // beyond the one being faded.
        int index = currentDistanceIndex;
        Color c = Color.white;
        while (c.a > 0) {
            c.a -= Time.deltaTime * fadeSpeed;
            sr.color = c;
            foreach (SpriteRenderer s in textSR) {
                s.color = c;
            }
            yield return null;
        }
        SetPosition(index + 1);
    }
}
