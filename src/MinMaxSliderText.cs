/*
 * Shows a MinMaxSlider's lower and upper values in two Text fields whenever the slider reports a
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinMaxSliderText : MonoBehaviour {


    public Text minText;
    public Text maxText;

    public MinMaxSlider minMaxSlider;

	void Start () {

        minMaxSlider.onValueChanged.AddListener(OnMinMaxSliderValueChanged);
	}

	void OnDestroy () {
		minMaxSlider.onValueChanged.RemoveListener(OnMinMaxSliderValueChanged);
	}
	
	/// <summary>
	/// Listener for the on value changed event of the slider
	/// </summary>
	void OnMinMaxSliderValueChanged (float min,float max)
	{
		minText.text = min.ToString();
		maxText.text = max.ToString();
	}
}
