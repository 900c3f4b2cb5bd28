/*
 * A button pushes a random color, alpha included, into the picker, and each reported color is
 * shown on an image.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Just idea!
/// </summary>
public class ColorPickerTest : MonoBehaviour {
    public ColorPicker colorPicker;
    public Button setColorButton;
    public Image displayImage;

    // Use this for initialization
    void Start () {
        setColorButton.onClick.AddListener(SetColor);
        colorPicker.onColorChanged.AddListener(ColorPickerEvent);
    }

    private void SetColor()
    {
        float r = Random.Range(0f, 1f);
        float g = Random.Range(0f, 1f);
        float b = Random.Range(0f, 1f);
        float a = Random.Range(0f, 1f);

        Color c = new Color(r, g, b, a);
        // The image changes only once the picker's LateUpdate raises onColorChanged.
        colorPicker.SetColor(c);
    }

    private void ColorPickerEvent(Color c)
    {
        displayImage.color = c;
    }
}
