/*
 * Counts collected special items up to TargetNumber, lighting one SpecialThingItem per count and
 * filling a bar between consecutive items. Reaching the target also shows the sprint button.
 * GameManager's restart and sprint-end events both reset the count through MakeZero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialThingController : MonoBehaviour
{
    public const int TargetNumber = 5;

    [SerializeField]
    private SpecialThingItem[] things;

    private int currentNumber;

    private void Start()
    {
        GameManager.instance.onRestart += OnSprintEnd;
        GameManager.instance.onSprintEnd += OnSprintEnd;
    }

    private void OnDestroy()
    {
        GameManager.instance.onRestart -= OnSprintEnd;
        GameManager.instance.onSprintEnd -= OnSprintEnd;
    }

    public void Add()
    {
        // Adds after the count reaches 5 change nothing, so the sprint button is requested only
        // once per round.
        if (currentNumber == TargetNumber) return;
        currentNumber++;
        // Bars use index count-2 to join the previous item to the new one. Trace: count 1 shows
        // icon 0 only; count 3 shows icon 2 and bar 1; count 5 shows bar 3, icon 4 and the sprint
        // button. things needs at least TargetNumber entries.
        if (currentNumber == TargetNumber)
        {
            things[currentNumber - 2].ShowBar();
            things[currentNumber - 1].ShowIcon();
            GameManager.instance.gameUI.ShowSprintButton(true);
        }
        else
        {
            things[currentNumber - 1].ShowIcon();
            if (currentNumber >= 2)
            {
                things[currentNumber - 2].ShowBar();
            }

        }

        // Every item receives the same count, so effect levels are shared across the row.
        foreach (var item in things)
        {
            item.SetEffect(currentNumber);
        }
    }

    public void MakeZero()
    {
        currentNumber = 0;
        foreach (var item in things)
        {
            item.Hide();
        }
    }

    private void OnSprintEnd()
    {
        MakeZero();
    }
}
