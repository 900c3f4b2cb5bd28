/*
 * Main menu panel that binds its buttons to UIManager and GameManager calls and keeps an unclaimed
 * daily-mission badge in step with EverydayMissionManager. Start hides AI mode until the guide is
 * finished, binds the listeners, shows the current badge and subscribes to onMissionReceive;
 * OnDestroy removes that subscription. The ranking list is a window loaded from Resources on first
 * click and toggled afterward, not opened through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : UIBase
{
    [SerializeField]
    private Button settingButton;

    [SerializeField]
    private Button shopButton;

    [SerializeField]
    private Button recommendButton;

    [SerializeField]
    private Button startGameButton;

    [SerializeField]
    private Button aiModeButton;

    [SerializeField]
    private Button everydayMissionButton;

    [SerializeField]
    private Button reportButton;

    [SerializeField]
    private Button rankingListButton;

    [SerializeField]
    private Button parameterEditButton;

    [SerializeField]
    private Button saveEditButton;

    [Header("每日任务提示")]
    [SerializeField]
    private GameObject missionPrompt;

    [SerializeField]
    private Text missionPromptText;

    private GameObject rankingList;

    private void Start()
    {
        // Checked only once in Start, so finishing the guide while this menu exists does not
        // reveal the button.
        if (!GameSave.instance.finishGuide)
        {
            aiModeButton.gameObject.SetActive(false);
        }

        settingButton.onClick.AddListener(SettingButtonOnClick);
        shopButton.onClick.AddListener(ShopButtonOnClick);
        recommendButton.onClick.AddListener(RecommendButtonOnClick);
        startGameButton.onClick.AddListener(StartGameButtonOnClick);
        aiModeButton.onClick.AddListener(AiModeButtonOnClick);
        everydayMissionButton.onClick.AddListener(EverydayMissionButtonOnClick);
        reportButton.onClick.AddListener(ReportButtonOnClick);
        rankingListButton.onClick.AddListener(RankingListButtonOnClick);
        parameterEditButton.onClick.AddListener(ParameterEditButtonOnClick);
        saveEditButton.onClick.AddListener(SaveEditButtonOnClick);

        CheckMissionPrompt();
        // Paired with the removal in OnDestroy; without it, the manager would keep calling
        // CheckMissionPrompt on a destroyed menu.
        EverydayMissionManager.instance.onMissionReceive += CheckMissionPrompt;
    }

    private void OnDestroy()
    {
        EverydayMissionManager.instance.onMissionReceive -= CheckMissionPrompt;
    }

    /// <summary>
    /// A count of 2 shows the badge with "2"; 0 or less hides it.
    /// </summary>
    private void CheckMissionPrompt()
    {
        int unclaimedMissionNumber = EverydayMissionManager.instance.GetUnclaimedMissionNumber();
        if (unclaimedMissionNumber > 0)
        {
            missionPrompt.SetActive(true);
            missionPromptText.text = unclaimedMissionNumber.ToString();
        }
        else
        {
            missionPrompt.SetActive(false);
        }
    }

    private void StartGameButtonOnClick()
    {
        GameManager.instance.StartGame();
        UIManager.instance.CloseAndShow("GameUI");
    }

    private void AiModeButtonOnClick()
    {
        // The AI flag is set before StartGame runs; the normal start button leaves it untouched.
        GameManager.instance.isAIMode = true;
        GameManager.instance.StartGame();
        UIManager.instance.CloseAndShow("GameUI");
    }

    private void SettingButtonOnClick()
    {
        UIManager.instance.ShowUI("SettingUI");
        SoundManager.instance.PlayButtonSound();
    }

    private void ShopButtonOnClick()
    {
        // The shop replaces the menu through CloseAndShow, while settings, recommend, missions and
        // report open with ShowUI.
        UIManager.instance.CloseAndShow("ShopUI");
        SoundManager.instance.PlayButtonSound();
    }

    private void RecommendButtonOnClick()
    {
        UIManager.instance.ShowUI("RecommendUI");
        SoundManager.instance.PlayButtonSound();
    }

    private void EverydayMissionButtonOnClick()
    { 
        UIManager.instance.ShowUI("EverydayMissionUI");
        SoundManager.instance.PlayButtonSound();
    }

    private void ReportButtonOnClick()
    {
        UIManager.instance.ShowUI("ReportUI");
        SoundManager.instance.PlayButtonSound();
    }

    /// <summary>
    /// Three cases: if the list exists and is visible, hide it; if it was never created, load the
    /// prefab and instantiate it under this menu; if it exists but is hidden, show it again.
    /// </summary>
    private void RankingListButtonOnClick()
    {
        if (rankingList != null && rankingList.activeSelf)
        {
            rankingList.SetActive(false);
        }
        else if (rankingList == null)
        {
            var origin = Resources.Load<GameObject>("UI/Windows/RankingListUI");
            rankingList = Instantiate(origin, transform);
        }
        else
        {
            rankingList.SetActive(true);
        }
    }

    /// <summary>
    /// The two edit buttons play no button sound, unlike the other menu entries.
    /// </summary>
    private void ParameterEditButtonOnClick()
    {
        UIManager.instance.ShowUI("ParameterEditUI");
    }

    private void SaveEditButtonOnClick()
    {
        UIManager.instance.ShowUI("SaveEditUI");
    }
}
