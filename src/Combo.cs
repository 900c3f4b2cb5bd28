/*
 * Animates a combo counter: on enable the panel slides horizontally to x 0, and each SetCombo
 * rolls the new number up on one of two alternating texts while the other fades out. Hide restores
 * a "1" start state and parks the panel one width to the right, ready for the next slide-in.
 */
using UnityEngine;
using UnityEngine.UI;

public class Combo : MonoBehaviour
{
    //两个滚动的文本
    [SerializeField]
    private Text text1;
    [SerializeField]
    private Text text2;

    //本身的transform
    private RectTransform trans;

    //初始化
    private void Awake()
    {
        trans = GetComponent<RectTransform>();
    }

    //显示
    private void OnEnable()
    {
        StartCoroutine(Show());
    }

    //滑入
    private System.Collections.IEnumerator Show()
    {
        // Ten times the frame time makes the slide last about 0.1 seconds, and Lerp clamps time
        // above 1, so x ends at exactly 0.
        float time = 0;

        float x = trans.anchoredPosition.x;
        float y = trans.anchoredPosition.y;

        while(time < 1)
        {
            time += Time.deltaTime * 10;
            trans.anchoredPosition = new Vector2(Mathf.Lerp(x, 0, time), y);

            yield return null;
        }
    }

    //隐藏
    public void Hide()
    {
        text1.text = "1";
        text1.color = Color.white;
        text2.color = new Color(1, 1, 1, 0);

        text1.rectTransform.anchoredPosition = new Vector2(text1.rectTransform.anchoredPosition.x, 0);
        text2.rectTransform.anchoredPosition = new Vector2(text2.rectTransform.anchoredPosition.x, -100);

        trans.anchoredPosition = new Vector2(trans.sizeDelta.x, trans.anchoredPosition.y);
    }

    //设置combo
    public void SetCombo(int value)
    {
        StartCoroutine(SetComboCorou(value));
    }
    private System.Collections.IEnumerator SetComboCorou(int value)
    {
        Text showText;
        Text hideText;

        RectTransform showTrans;
        RectTransform hideTrans;

        //判断两个文本显示和隐藏的索引
        if (value % 2 == 0)
        {
            showText = text2;
            hideText = text1;

            showTrans = text2.rectTransform;
            hideTrans = text1.rectTransform;
        }
        else
        {
            showText = text1;
            hideText = text2;

            showTrans = text1.rectTransform;
            hideTrans = text2.rectTransform;
        }

        //设置文本
        showText.text = value.ToString();

        float time = 0;
        float x = showTrans.anchoredPosition.x;
        float y = trans.sizeDelta.y;

        //隐藏和显示
        while (time < 1)
        {
            // At five times the frame time the roll lasts about 0.2 seconds. The shown text rises
            // from -y to 100 - y and its alpha goes from 0.5 to 1, while the other text fades from
            // 1 to 0.
            time += Time.deltaTime * 5;
            showTrans.anchoredPosition = new Vector2(x, Mathf.Lerp(0, 100, time) - y);
            hideTrans.anchoredPosition = new Vector2(x, y);

            showText.color = new Color(1, 1, 1, 0.5f + time * 0.5f);
            hideText.color = new Color(1, 1, 1, 1 - time);

            yield return null;
        }

        // Once faded, the hidden text drops to -y, the start height of the next roll.
        hideTrans.anchoredPosition = new Vector2(x, -y);
    }
}
