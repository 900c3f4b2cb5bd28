/*
 * Holds a number changed by StepperButton presses or SetValue and clamped to minimumValue and
 * maximumValue. It is shown in valueText and reported through onValueChanged. Awake hands each
 * button this stepper and registers AddStep or SubStep on its changeEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Audio;

public class Stepper : MonoBehaviour {


    //Value Display
    public Text valueText;
    
	//Button References
	public StepperButton addButton;
	public StepperButton subButton;


    //Step Value Information
    public float initialValue;
    public float minimumValue;
    public float stepValue = 1 ;
    public float maximumValue = 100;

    public float value { get; private set; }

    [System.Serializable]
    public class StepperEvent : UnityEvent<float> { };

    public StepperEvent onValueChanged = new StepperEvent();


    //Autorepeat
    public bool autorepeat = true;
	public float repeatSpeed = 0.5f;
    public float repeatAcceleration = 1;
    public float repeatMinimumTime = 0.1f;

   
	/// <summary>
	/// Sets the starting value and text without invoking onValueChanged.
	/// </summary>
	void Awake () 
    {
        // Set Initial value
        value = initialValue;

        //Set initial text
        if (valueText)
            valueText.text = value.ToString();

        //Initialise Controller Buttons
        if (addButton)
        {
            addButton.stepper = this;
            addButton.changeEvent += AddStep;
        }
        if (subButton)
        {
            subButton.stepper = this;
            subButton.changeEvent += SubStep;
        }
    }

	public void AddStep()
	{
		// Steps, then clamps: value 98 with step 5 and maximum 100 ends at 100.
		value += stepValue;

		if (value>maximumValue)
		{
			value = maximumValue;
		}

		OnValueChanged();
	}

	public void SubStep()
	{
        value -= stepValue;
		
		if (value<minimumValue)
		{
			value = minimumValue;
		}

		OnValueChanged();
	}

    public void SetValue(float value)
    {
        // Out-of-range input is clamped, so -3 with minimum 0 becomes 0, and listeners are
        // notified even if the value is unchanged.
        if (value > maximumValue)
            this.value = maximumValue;
        else if (value<minimumValue)
            this.value = minimumValue;
        else
            this.value = value;

        OnValueChanged();
    }

    void OnValueChanged()
    {

        if (valueText)
            valueText.text = value.ToString();

        onValueChanged.Invoke(value);
    }
}
