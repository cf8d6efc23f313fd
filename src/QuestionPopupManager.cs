/*
 * Drives one shared yes/no dialog. Callers fill its text and tag it with a question kind through
 * SetValues, and the button handlers then act on that stored kind. A yes on a first-stage question
 * (reset progress, replay tutorial) re-opens the dialog with the matching second stage, so those
 * steps need two confirmations. Other yes answers hand off to the plane, level, menu, save and
 * analytics singletons, while a no only logs for some kinds and closes the dialog. ActiveQuestion
 * is the only state carried from showing the dialog to the click.
 */
using UnityEngine;

public class QuestionPopupManager : MonoBehaviour
{
	public enum QuestionTypes
	{
		ResetProgressPT1,
        ResetProgressPT2,
        PurchasePlane,
        QuitLevel,
        ReplayTutorialPT1,
        ReplayTutorialPT2,
        FinalRateGame,
        AskCloudLoad,
        AskOpenOldGame,
        AskSkipLevel,
        Invalid
	}

    public static QuestionPopupManager Instance;

    /// <summary>
    /// Never reset on close, so it keeps the last question until SetValues is called again.
    /// </summary>
    public QuestionTypes ActiveQuestion { get; private set; }
	public UILabel MessageTitleLabel;
	public UILabel MessageBodyLabel;

	public UIWidget YesButtonWidget;
	public UILabel YesLabel;
	public UILabel NoLabel;

	public GameObject MessageContainer;

	void Awake()
	{
		QuestionPopupManager.Instance = this;
	}
	
	public void SetValues(string Title, string Message, QuestionTypes Question, string YesMessage = "Yes", string NoMessage = "No", bool UseBigButtons = false)
	{
		// Uses the larger relative top anchor when big buttons are requested. It is set on every
		// call, so a later call without the flag brings back the smaller layout.
		YesButtonWidget.topAnchor.Set(UseBigButtons ? 0.4f : 0.1985646f, 0f);

		MessageContainer.SetActive(true);
		MessageTitleLabel.text = Title;
		MessageBodyLabel.text = Message;
        YesLabel.text = YesMessage;
        NoLabel.text = NoMessage;
		ActiveQuestion = Question;
	}

	public void OnYesClick()
	{
		// Hiding first matters because the two-stage cases call SetValues, which re-activates the
		// container; hiding after the switch would close the second prompt.
		MessageContainer.SetActive(false);

		switch(ActiveQuestion)
		{
			case QuestionTypes.ResetProgressPT1:
                SetValues("Delete everything?!?", "If you're completely sure you want to reset your save, press yes to finish..", QuestionTypes.ResetProgressPT2);
				break;
			case QuestionTypes.ResetProgressPT2:
                PlayerPrefs.DeleteAll();
                Application.Quit();
				break;
			case QuestionTypes.PurchasePlane:
                if (PlaneManager.Instance.CanPurchasePlane(PlaneManager.Instance.SelectedPlaneID, true))
                    PlaneManager.Instance.PurchasePlane(PlaneManager.Instance.SelectedPlaneID);
                
				break;
			case QuestionTypes.QuitLevel:
                // Plane 0's training flag picks the destination. Finished training returns to
                // level select. Otherwise the player goes back to the intro, and if the level
                // being quit is free flight the ring popup is shown first.
                if (SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining)
                {
                    LevelManager.Instance.QuitLevel();
                    MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.LevelSelect, true);
                }
                else
                {
                    if (LevelManager.Instance.IsLevelFreeFlight(LevelManager.Instance.ActiveLevelID))
                        RingPopupHandler.Instance.ShowRingPopup();
                    LevelManager.Instance.QuitLevel();
                    MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.Intro, true);
                }
                
				break;
			case QuestionPopupManager.QuestionTypes.ReplayTutorialPT1:
                SetValues("Confirm Replay Tutorial?", "Are you sure you want to replay the tutorial?\n\n[c][FF0000]Progress in the current level will be lost![-][/c]", QuestionTypes.ReplayTutorialPT2);
				break;
			case QuestionPopupManager.QuestionTypes.ReplayTutorialPT2:
                // The current plane is read before QuitLevel, and that stored value is what gets
                // reselected and passed to the training setup afterwards.
                int Cachedplane = PlaneManager.Instance.CurrentPlane;
                LevelManager.Instance.QuitLevel();
                PlaneManager.Instance.SelectPlane(Cachedplane, false);
                LevelManager.Instance.PrepareTrainingMission(Cachedplane);
                break;
            case QuestionTypes.AskCloudLoad:
                StartCoroutine(SaveDataManager.Instance.LoadCloudData());
                GoogleAnalytics.Instance.LogEvent("Save Transfer", "Manual Retrieve (Yes)", string.Empty, 0);
                break;
            case QuestionTypes.FinalRateGame:
                GoogleAnalytics.Instance.LogEvent("Final Rate Stats", "Rate now tapped", "CLIENT_ID", 0);
                // Opens the Android store page built from this app's bundle identifier.
                Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
                break;
            case QuestionTypes.AskOpenOldGame:
                // Sets a GameManager flag before sending the player out to another store page.
                GameManager.Instance.LoadCloudOnFocus = true;
                GoogleAnalytics.Instance.LogEvent("Save Transfer", "Open Store", string.Empty, 0);
                Application.OpenURL("market://details?id=com.examplestudio.AirplanePilotSimulator3D");
                break;
            case QuestionTypes.AskSkipLevel:
                // The fail count in the log is read after SkipLevel runs, using the same
                // ActiveLevelID as the index into LevelInfo.
                LevelManager.Instance.SkipLevel(LevelManager.Instance.ActiveLevelID);
                GoogleAnalytics.Instance.LogEvent("Skip Level Stats", "Yes Selected", "Level " + LevelManager.Instance.ActiveLevelID + " (" + SaveDataManager.Instance.LevelInfo[LevelManager.Instance.ActiveLevelID].TotalFails + " fails)", 0);
                break;
		}
	}

	public void OnNoClick()
	{ 
        // Only four question kinds log on no; every kind then just hides the dialog.
        switch (ActiveQuestion)
        {
            case QuestionTypes.FinalRateGame:
                GoogleAnalytics.Instance.LogEvent("Final Rate Stats", "Return to menu tapped", "CLIENT_ID", 0);
                break;
            case QuestionTypes.AskSkipLevel:
                GoogleAnalytics.Instance.LogEvent("Skip Level Stats", "No Selected", "Level " + LevelManager.Instance.ActiveLevelID + " (" + SaveDataManager.Instance.LevelInfo[LevelManager.Instance.ActiveLevelID].TotalFails + " fails)", 0);
                break;
            case QuestionTypes.AskCloudLoad:
                GoogleAnalytics.Instance.LogEvent("Save Transfer", "Manual Retrieve (No)", string.Empty, 0);
                break;
            case QuestionTypes.AskOpenOldGame:
                GoogleAnalytics.Instance.LogEvent("Save Transfer", "Skip Progress Transfer", string.Empty, 0);
                break;
        }

		MessageContainer.SetActive(false);
	}
}
