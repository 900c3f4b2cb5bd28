/*
 * Closes the current UI through UIManager.CloseUI when the background button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPromptUI : MonoBehaviour
{
    [SerializeField]
    Button backgroundButton;

    private void Start()
    {
        backgroundButton.onClick.AddListener(BackgroundButtonOnClick);
    }

    void BackgroundButtonOnClick()
    {
        UIManager.instance.CloseUI();
    }
}
