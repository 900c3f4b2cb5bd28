/*
 * Tints a set of UI graphics with the picker's color and keeps it in PlayerPrefs. Start loads the
 * saved channels, falling back to the first graphic's color, and passes them to SetColor. The
 * picker's next LateUpdate raises onColorChanged. ChangeColor then tints every graphic, fills the
 * 0–255 labels and saves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对ui颜色的管理器
/// </summary>
public class TargetSelect : MonoBehaviour {
    /// <summary>
    /// 在编辑模式中传入需要修改颜色的ui的graphic
    /// </summary>
    public Graphic[] graphics;

    public Text r, g, b, a;
    // Use this for initialization
    void Start () {
        ColorPicker colorpicker = GetComponent<ColorPicker>();
        colorpicker.onColorChanged.AddListener(ChangeColor);

        //获取ui颜色
        float UI_r, UI_g, UI_b, A_a;
        // graphics needs at least one element, and these keys must match those written in
        // ChangeColor.
        UI_r = PlayerPrefs.GetFloat("GameUI_R", graphics[0].color.r);
        UI_g = PlayerPrefs.GetFloat("GameUI_G", graphics[0].color.g);
        UI_b = PlayerPrefs.GetFloat("GameUI_B", graphics[0].color.b);
        A_a = PlayerPrefs.GetFloat("GameUI_A", graphics[0].color.a);
        //传入RGB颜色到选择器，让选择器做出改变
        colorpicker.SetColor(new Color(UI_r, UI_g, UI_b, A_a));
    }

    /// <summary>
    /// 当颜色选择器被改变时执行的方法
    /// 用该方法将获得的新的RGB颜色改变ui的颜色
    /// 并保存颜色
    /// </summary>
    /// <param name="c">获取颜色选择器的新的颜色</param>
    private void ChangeColor(Color c)
    {
        foreach(Graphic g in graphics)
        {
            g.color = c;
        }
        // Channels are shown on a 0–255 scale without decimals; 0.2 shows as 51.
        r.text = (c.r*255).ToString("f0");
        g.text = (c.g * 255).ToString("f0");
        b.text = (c.b * 255).ToString("f0");
        a.text = (c.a * 255).ToString("f0");

        PlayerPrefs.SetFloat("GameUI_R", c.r);
        PlayerPrefs.SetFloat("GameUI_G", c.g);
        PlayerPrefs.SetFloat("GameUI_B", c.b);
        PlayerPrefs.SetFloat("GameUI_A", c.a);
    }
}
