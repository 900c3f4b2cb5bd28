/*
 * Shows and edits one color through an HSV pick view, a hue strip and R, G, B and A sliders, and
 * rebuilds their textures to match it. Widgets never redraw each other directly. Slider callbacks
 * and PickListener drags change _color or the cached h, s and v, then raise a flag. LateUpdate
 * redraws whatever that source affects and invokes onColorChanged once per frame, and SetColor
 * takes the same path. Start must run first, since it creates the textures and registers the
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// ColorPicker
/// </summary>
[ExecuteInEditMode]
public class ColorPicker : MonoBehaviour
{
    /// <summary>
    /// Edits through hue or the pick view rebuild this from h, s and v and copy the old alpha back,
    /// so only the alpha slider and SetColor change alpha.
    /// </summary>
    private Color _color = Color.white;
    /// <summary>
    /// 选取的颜色
    /// </summary>
    public Color color
    {
        get { return _color; }
        set { SetColor(value); }
    }
    [HideInInspector]
    public ColorPickerEvent onColorChanged = new ColorPickerEvent();

    /// <summary>
    /// 颜色选取框
    /// 左键选取颜色，红色选框提示色调的明度和饱和度
    /// </summary>
    public RawImage pickView;
    /// <summary>
    /// 选取框内用于提示明度和饱和度的红圈
    /// </summary>
    public RectTransform pickCircle;
    /// <summary>
    /// 色调
    /// 用于切换颜色选取框内的颜色
    /// </summary>
    public RawImage hue;
    public RawImage rImage;
    public RawImage gImage;
    public RawImage bImage;
    public RawImage aImage;
    /// <summary>
    /// 色调色轮
    /// 直接影响选取框的颜色切换
    /// </summary>
    public Slider hueSlider;
    /// <summary>
    /// 红色值色轮
    /// 会影响选取框的颜色
    /// </summary>
    public Slider rSlider;
    /// <summary>
    /// 绿色值色轮
    /// 会影响选取框的颜色
    /// </summary>
    public Slider gSlider;
    /// <summary>
    /// 蓝色值色轮
    /// 会影响选取框的颜色
    /// </summary>
    public Slider bSlider;
    /// <summary>
    /// 透明度值色轮
    /// </summary>
    public Slider aSlider;
    /// <summary>
    /// 选取框的纹理
    /// </summary>
    private Texture2D pickerTex;
    private Texture2D hueTex;
    private Texture2D rTex;
    private Texture2D gTex;
    private Texture2D bTex;
    private Texture2D aTex;

    /// <summary>
    /// Cached HSV of _color, each 0 to 1; the pick view and hue slider change one part and rebuild
    /// _color from all three.
    /// </summary>
    private float h, s, v;
    private Color hueColor;

    /// <summary>
    /// 颜色选取框的底板（矩形）
    /// </summary>
    RectTransform pickViewTrans;
    PickListener pickListener;

    /// <summary>
    /// 颜色值发生改变
    /// </summary>
    bool colorChanged;
    /// <summary>
    /// 左键操作颜色选取框
    /// </summary>
    bool pickViewChanged;
    /// <summary>
    /// 操作色调滑动杆
    /// </summary>
    bool hueChanged;
    /// <summary>
    /// 直接操作RGB颜色
    /// </summary>
    bool rgbSliderChanged;
    /// <summary>
    /// 透明度值发生改变
    /// </summary>
    bool aSliderChanged;

    private void Start()
    {
        pickViewTrans = pickView.GetComponent<RectTransform>();
        //计算RGB模式下颜色的饱和度、色调、明度
        Color.RGBToHSV(_color, out h, out s, out v);

        //颜色选取框（128x128）
        pickerTex = new Texture2D(128, 128, TextureFormat.RGBA32, false);
        //色调滑动杆（1X300）显示饱和度和明度都为1的各个色调
        hueTex = new Texture2D(1, 300, TextureFormat.RGBA32, false);
        //红色值滑动杆
        rTex = new Texture2D(128, 1, TextureFormat.RGBA32, false);
        //绿色值滑动杆
        gTex = new Texture2D(128, 1, TextureFormat.RGBA32, false);
        //蓝色值滑动杆
        bTex = new Texture2D(128, 1, TextureFormat.RGBA32, false);
        //透明度色杆
        aTex = new Texture2D(128, 1, TextureFormat.RGBA32, false);

        //帧滑动杆底部应用纹理
        pickView.texture = pickerTex;
        hue.texture = hueTex;
        rImage.texture = rTex;
        gImage.texture = gTex;
        bImage.texture = bTex;
        aImage.texture = aTex;

        //创建色调为1~300色的明度和饱和度都为1的颜色表
        CreateHueTexture();

        // The hue and alpha strips are drawn once here; the pick view and RGB strips are rebuilt
        // from the color. SetHueColor must come before SetPickViewColor because the gradient reads
        // hueColor.
        CreateASliderTexture();
        //设置色调滑动杆对应的显示的颜色
        SetHueColor();
        //设置颜色的RGB三个属性值滑动条的位置
        SetRGBSliderPosition();
        //设置透明度滑动条的位置
        SetASliderPosition();
        //设置颜色的RGB三个属性值滑动条的颜色
        SetRGBSliderColor();
        //判断选取框的颜色显示底板
        SetPickViewColor();
        //显示选取框的拖拽条
        SetPickCirclePosition();

        //色调滑动杆的值发生改变时调用
        hueSlider.onValueChanged.AddListener(OnHueValueChanged);

        // Listeners are added only after the sliders were positioned above, so those first
        // assignments do not reach them. Each RGB callback writes only its channel; h, s and v
        // catch up in LateUpdate.
        rSlider.onValueChanged.AddListener((x) => {
            _color.r = x;
            OnRGBValueChanged();
        });

        gSlider.onValueChanged.AddListener((x) => {
            _color.g = x;
            OnRGBValueChanged();
        });

        bSlider.onValueChanged.AddListener((x) => {
            _color.b = x;
            OnRGBValueChanged();
        });

        aSlider.onValueChanged.AddListener((x) => {
            _color.a = x;
            OnAValueChanged();
        });
        //监听颜色选取框
        pickListener = pickView.GetComponent<PickListener>();
        pickListener.OnPickViewChanged += PickViewChanged;
    }

    /// <summary>
    /// 在变化颜色时统一调用方法设置选取框等的变化
    /// 在update方法执行完后调用的方法
    /// 每个组件的方法都会设置一个bool值，
    /// 接着到这里一起判断bool值是否表示发生了变化，
    /// 发生了变化就设置需要变化的参数
    /// </summary>
    private void LateUpdate()
    {
        // Only one branch runs per frame, in this priority, and an unhandled flag waits for a
        // later frame. Moving sliders here raises their onValueChanged handlers, which set flags
        // again, so flags are cleared only after the redraw to stop those echoes from causing
        // another pass.
        if (colorChanged)
        {
            SetHueColor();
            SetPickViewColor();
            SetPickCirclePosition();
            SetRGBSliderColor();
            SetRGBSliderPosition();
            SetRGBSliderColor();
            SetASliderPosition();

            onColorChanged.Invoke(_color);

            colorChanged = rgbSliderChanged = pickViewChanged = hueChanged = aSliderChanged = false;
        }
        else if (hueChanged)
        {
            // h came straight from the slider, so it is not recomputed; the circle stays because s
            // and v did not change.
            SetRGBSliderPosition();
            SetRGBSliderColor();
            SetPickViewColor();

            onColorChanged.Invoke(_color);
            rgbSliderChanged = pickViewChanged = hueChanged = false;
        }
        else if (pickViewChanged)
        {
            // Hue is unchanged, so the pick texture stays, and PickViewChanged has already placed
            // the circle.
            SetRGBSliderPosition();
            SetRGBSliderColor();
            onColorChanged.Invoke(_color);
            rgbSliderChanged = pickViewChanged = hueChanged = false;
        }
        else if (rgbSliderChanged)
        {
            // An RGB edit can change h, s and v together, so SetHueColor recomputes them before
            // the view and circle follow.
            SetHueColor();
            SetPickViewColor();
            SetPickCirclePosition();
            SetRGBSliderColor();

            onColorChanged.Invoke(_color);
            rgbSliderChanged = pickViewChanged = hueChanged = false;
        }
        else if (aSliderChanged)
        {
            onColorChanged.Invoke(_color);
            aSliderChanged = false;
        }
    }

    /// <summary>
    /// Nothing is redrawn here; the next LateUpdate runs the full colorChanged branch, alpha slider
    /// included, then notifies listeners.
    /// </summary>
    public void SetColor(Color c)
    {
        _color = c;
        Color.RGBToHSV(c, out h, out s, out v);
        colorChanged = true;
    }

    #region Private Methods
    /// <summary>
    /// 创建透明度滑动条显示的颜色纹理
    /// </summary>
    private void CreateASliderTexture()
    {
        // Grey ramp from black at pixel 0 to white at 127; i = 64 gives about 0.504.
        for (int i = 0; i < 128; i++)
        {
            float t = i / 127f;
            aTex.SetPixel(i, 0, new Color(t, t, t));
        }
        aTex.Apply();
    }

    /// <summary>
    /// 创建色调滑动杆的色调表
    /// 色调表中色调顺序：
    /// RED-YELLOW-GREN-BLUE-INDIGO-VIOLET-RED（for 300）
    /// 饱和度和明度值都为1
    /// </summary>
    private void CreateHueTexture()
    {
        // Six 50-pixel segments, each ramping one channel in 0.02 steps while the others stay
        // fixed; i = 25 in the first gives (1, 0.5, 0). SetPixels starts at the bottom row, so red
        // sits at the bottom.
        float t = 1 / 50f;

        Color[] colors = new Color[300];
        for (int i = 0; i < 50; i++)
        {
            float temp = i * t;
            colors[i] = new Color(1, temp, 0); //RED
            colors[i + 50] = new Color(1 - temp, 1, 0);   //YELLOW
            colors[i + 100] = new Color(0, 1, temp);   //GREEN
            colors[i + 150] = new Color(0, 1 - temp, 1);   //BLUE
            colors[i + 200] = new Color(temp, 0, 1);   //INDIGO
            colors[i + 250] = new Color(1, 0, 1 - temp);   //VIOLET
        }
        hueTex.SetPixels(colors);
        hueTex.Apply();
    }

    /// <summary>
    /// 选取框的方法
    /// 用左键选取颜色
    /// </summary>
    /// <param name="pos"></param>
    private void PickViewChanged(Vector2 pos)
    {
        //记录原参数防证报错
        Vector2 viewSize = pickViewTrans.sizeDelta;
        Vector2 circleSize = pickCircle.sizeDelta;

        //用于判断选取点是否超出选取框范围
        float dw = (viewSize.x - circleSize.x) * 0.5f;
        float dh = (viewSize.y - circleSize.y) * 0.5f;

        // dw and dh are half the travel of the circle's center, measured from the view's center: a
        // 128-wide view with a 10-wide circle gives dw = 59.
        if (pos.x > dw) pos.x = dw;
        else if (pos.x < -dw) pos.x = -dw;

        if (pos.y > dh) pos.y = dh;
        else if (pos.y < -dh) pos.y = -dh;
        //将选取点位置作为鼠标拖拽的位置
        pickCircle.anchoredPosition = pos;
        //选取点位置选取的饱和度和明度的值
        s = (pos.x + (viewSize.x) * 0.5f - circleSize.x * 0.5f) / (viewSize.x - circleSize.x);
        v = (pos.y + (viewSize.y) * 0.5f - circleSize.y * 0.5f) / (viewSize.y - circleSize.y);

        // s and v map the clamped position linearly onto 0 to 1: with those sizes, pos.x = 59
        // gives s = (59 + 64 - 5) / 118 = 1 and -59 gives 0. View and circle must differ in size,
        // or the division is by zero.
        Color c = Color.HSVToRGB(h, s, v);
        c.a = _color.a;
        _color = c;

        pickViewChanged = true;
    }

    /// <summary>
    /// 色调滑动杆的响应方法
    /// </summary>
    /// <param name="value"></param>
    private void OnHueValueChanged(float value)
    {
        // The raw slider value becomes the hue while SetHueColor writes normalizedValue, so the
        // two agree only if the hue slider spans 0 to 1.
        h = value;
        Color c = Color.HSVToRGB(h, s, v);
        c.a = color.a;
        _color = c;
        hueColor = Color.HSVToRGB(value, 1f, 1f);
        hueChanged = true;
    }

    private void OnRGBValueChanged()
    {
        rgbSliderChanged = true;
    }

    private void OnAValueChanged()
    {
        aSliderChanged = true;
    }

    /// <summary>
    /// 通过选取框选择的颜色设置红色圈的位置
    /// </summary>
    private void SetPickCirclePosition()
    {
        //记录参数
        Vector2 viewSize = pickViewTrans.sizeDelta;
        Vector2 circleSize = pickCircle.sizeDelta;
        //计算目标位置
        float dw = (viewSize.x - circleSize.x) * (s - 0.5f);
        // Inverse of the mapping in PickViewChanged: with 118 of travel, s = 0.75 gives 118 × 0.25
        // = 29.5.
        float dh = (viewSize.y - circleSize.y) * (v - 0.5f);
        //redCircle的位置是选取框中心为原点的位置，需要计算
        pickCircle.anchoredPosition = new Vector2(dw, dh);
    }

    /// <summary>
    /// 设置色调滑动杆显示的色调
    /// </summary>
    private void SetHueColor()
    {
        // Overwrites the cached h, s and v. Setting normalizedValue raises OnHueValueChanged if
        // the value differs, which rebuilds _color from these same values.
        Color.RGBToHSV(_color, out h, out s, out v);
        hueSlider.normalizedValue = h;
        hueColor = Color.HSVToRGB(h, 1f, 1f);
    }

    /// <summary>
    /// 设置选取框
    /// 根据色调的不同改变明度和饱和度的颜色
    /// </summary>
    private void SetPickViewColor()
    {
        //饱和度变化（左白右红）
        Color horizontalDelta = (Color.white - Color.black) / 127;
        //明度变化（下黑上红）
        Color verticalDelta = (hueColor - Color.black) / 127;
        // Row i runs from a grey of 1 - i/127 on the left to hueColor scaled by 1 - i/127 on the
        // right, and rgbValue is the per-column step. Rows are written at 127 - i, so the top row
        // goes white to hueColor and the bottom row is black. This matches s along x and v along
        // y.
        for (int i = 0; i < 128; i++)
        {
            //饱和度的变化
            Color horizontalColor = Color.white - horizontalDelta * i;
            Color rgbValue = ((Color.white - horizontalDelta * i) - 
                (hueColor - verticalDelta * i)) / 127;

            for (int j = 0; j < 128; j++)
            {
                //在每个饱和度颜色的基础上再增加明度的变化
                //是原颜色减去增加的明度的变化量
                pickerTex.SetPixel(j, 127 - i, 
                    horizontalColor - rgbValue * j);
            }
        }
        //文理赋值结束后最后调用Apply方法
        pickerTex.Apply();
    }

    /// <summary>
    /// 设置颜色RGB各自滑动条的颜色
    /// </summary>
    private void SetRGBSliderColor()
    {
        //滑动条颜色变化的单位
        float t = 1 / 127f;
        // Each strip varies only its own channel from 0 to 1 and holds the other two at the
        // current color, previewing what that slider would give; pixel 127 of rTex is (1, g, b).
        for (int i = 0; i < 128; ++i)
        {
            rTex.SetPixel(i, 0, new Color(t * i, color.g, color.b));
            gTex.SetPixel(i, 0, new Color(color.r, t * i, color.b));
            bTex.SetPixel(i, 0, new Color(color.r, color.g, t * i));
        }
        rTex.Apply();
        gTex.Apply();
        bTex.Apply();

        //固定的值的显示滑动条是不会变化的
        rSlider.normalizedValue = color.r;
        gSlider.normalizedValue = color.g;
        bSlider.normalizedValue = color.b;
    }

    /// <summary>
    /// 设置选择的颜色到RGB滑动条的位置
    /// </summary>
    private void SetRGBSliderPosition()
    {
        rSlider.normalizedValue = color.r;
        gSlider.normalizedValue = color.g;
        bSlider.normalizedValue = color.b;
    }

    /// <summary>
    /// 设置选择的颜色的透明度的滑动的位置
    /// </summary>
    private void SetASliderPosition()
    {
        aSlider.normalizedValue = color.a;
    }

    /// <summary>
    /// 将RGB颜色转化为HSV颜色
    /// </summary>
    /// <param name="R"></param>
    /// <param name="G"></param>
    /// <param name="B"></param>
    private void RGBToHSV(float R, float G, float B)
    {
        float H, S, V;
        // The hue sector follows the largest channel and is scaled to 0 to 1: (1, 0.5, 0) gives
        // 0.5, then 30 degrees, then 0.083. The result is only logged.
        float max = Mathf.Max(new float[] { R, G, B });
        float min = Mathf.Min(new float[] { R, G, B });
        //计算色调
        if (max - min == 0)
        {
            H = 0;
        }
        else
        {
            if(R==max)
            {
                //θ=(G-B)/(MAX-MIN)
                H = (G - B) / (max - min);
            }
            else if(G==max)
            {
                //θ=2+(B-R)/(MAX-MIN)
                H = 2 + (B - R) / (max - min);
            }
            else
            {
                //θ=4+(R-G)/(MAX-MIN)
                H = 4 + (R - G) / (max - min);
            }
            //HSV颜色模型中，颜色由一个以0至360度的夹角完全构成，0至360度之间的值为任何颜色的色调
            //最后将θ转换成度数θ∂（θ∂=θ×60）（取值为0到360度）。
            H = H * 60;
            if (H < 0) H = H + 360;
            H = H / 360;
        }
        //计算明度
        //明度等于MAX
        V = Mathf.Max(new float[] { R, G, B });
        //计算饱和度
        //饱和度等于(MAX-MIN)/MAX
        S = (max - min) / max;

        Debug.Log("H:" + H + " S:" + S + " V:" + V);
    }

    /// <summary>
    /// 将HSV颜色转化为RGB颜色
    /// </summary>
    /// <param name="H"></param>
    /// <param name="S"></param>
    /// <param name="V"></param>
    private void HSVToRGB(float H, float S, float V)
    {
        float R, G, B;
        //由色调H求得一个H`： 当H=360时，H`=0；当H<360时，H`=H/60.
        if(S==0)
        {
            R = V;
            G = V;
            B = V;
        }
        else
        {
            H = H / 60;
        }
        // H is in degrees, split into sector i and fraction f: H = 90 with S = V = 1 gives i = 1,
        // f = 0.5, q = 0.5, p = 0 and so (0.5, 1, 0). With S = 0, p, q and t all equal V, so every
        // branch gives grey V.
        int i = (int)H;
        float f = H - i;
        //将S和V的小数分别表示为 p=V(1-S), q=V(1-Sf), t=V(1-S(1-f))
        float p = V * (1 - S);
        float q = V * (1 - S * f);
        float t = V * (1 - S * (1 - f));
        //根据整数部分计算出R’,G’和B’的值
        switch(i)
        {
            case 0:
                R = V;
                G = t;
                B = p;
                break;
            case 1:
                R = q;
                G = V;
                B = p;
                break;
            case 2:
                R = p;
                G = V;
                B = t;
                break;
            case 3:
                R = p;
                G = q;
                B = V;
                break;
            case 4:
                R = t;
                G = p;
                B = V;
                break;
            default:
                R = V;
                G = p;
                B = q;
                break;
        }

        Debug.Log("R:" + R + " G:" + G + " B:" + B);
    }

    private void RGBToHex(float R, float G, float B)
    {
        // Truncates each channel to 0 to 255 and packs them as 0xRRGGBB: (1, 0.5, 0) gives 255,
        // 127 and 0, so #FF7F00.
        string hex = "#" +  (((int)(255 * R) << 16) + ((int)(255 * G) << 8) + (int)(255 * B)).ToString("X");
        Debug.Log(hex);
    }

    /// <summary>
    /// Hex转RGB
    /// </summary>
    /// <param name="hex"></param>
    private void HexToRGB(string hex)
    {
        // Drops the first character, such as '#', and reads the rest as hex; int.Parse throws on
        // non-hex text. #FF7F00 gives R = 1, G ≈ 0.498, B = 0.
        string digits = hex.Substring(1);
        int value = int.Parse(digits, System.Globalization.NumberStyles.HexNumber);
        float R = (value >> 16) / 255f;
        float G = ((value & 0xFF00) >> 8) / 255f;
        float B = (value & 0xFF) / 255f;

        Debug.Log("R:" + R + " G:" + G + " B:" + B);
    }
    #endregion

    [System.Serializable]
    public class ColorPickerEvent : UnityEvent<Color>
    {
    }
}
