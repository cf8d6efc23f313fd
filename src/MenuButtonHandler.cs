/*
 * Turns a press on a UI button into one game action, chosen by the ButtonAction value set on that
 * button's component. OnPress reacts only to the press-down, runs the matching case against the
 * game's singleton managers for screens, levels, saves, ads, purchases, analytics and sound, then
 * plays a click sound if a case matched or a deny sound if none did. Haptic feedback fires in
 * either case. Some cases share state on those managers, such as GameManager.InterstitialWanted
 * and MenuScreenManager.StoredPauseState, so the order of calls inside a case matters.
 */
using UnityEngine;

public class MenuButtonHandler : MonoBehaviour {
	
	/// <summary>
	/// Unity serializes an enum field as its integer value, so add new actions at the end;
	/// inserting or reordering members would silently change what existing buttons do.
	/// </summary>
	public enum ButtonAction {
		Back,
		IntroPlay,
		IntroMoreGames,
		LevelSelectNextPage,
		LevelSelectPrevPage,
		BriefContinue,
		CloseRewardsNotify,
		IABMoreCoins,
		IABPurchaseCoinPack1,
		IABPurchaseCoinPack2,
		IABPurchaseCoinPack3,
		CloseMessagePopup,
		CloseIABMoreCoins,
		QuestionPopupYes,
		QuestionPopupNo,
		Options,
		BackscreenYes,
		BackscreenNo,
		BackscreenRate,
		ScreenLockOverlay,
		RightPlaneSelectButton,
		PlaneUnlockedPopupBox,
		StarsTotalClicked,
		ResumeGame,
		GameHelp,
		RetryLevel,
		QuitLevelToMenu,
		CompleteReturnToMenu,
		ClearSaveData,
		ShowScreenLock,
		SetButtonControls,
		SetTiltControls,
		PlaneUnlockedPopupBoxSkip,
		ExplainCashPerStar,
		RingTotalClicked,
		CloseRingPopup,
		GiveFeedback,
		FeedbackContactButton,
		CloseFeedbackPopup,
		ShowCloudLoadDataPopup
	}
	
	/// <summary>
	/// Set per button in the Inspector; it alone selects the switch case in OnPress.
	/// </summary>
	public ButtonAction CurrentButtonAction;
	
	
	/// <summary>
	/// Receives the press state: true when the button goes down, false when it is released.
	/// </summary>
	void OnPress ( bool IsDown )
	{
		// Ignoring the release keeps one tap from running its action twice.
		if ( IsDown == false ) return;
		
		// Starts true so every handled case counts as performed; only the default case clears it,
		// which picks the deny sound below.
		bool ActionPerformed = true;

		
		switch ( CurrentButtonAction )
		{
		case ButtonAction.Back:
			MenuScreenManager.Instance.PreviousScreen();
		
			break;
			
		case ButtonAction.IntroPlay:
			
			// Whether the first plane's training is done decides the route: trained players go
			// straight to level select in the Menu state, others go to plane selection.
			if ( SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining == true )
			{
				LevelManager.Instance.SetLevelState( LevelManager.PlayerLevelStates.Menu );
				MenuScreenManager.Instance.OpenScreen( MenuScreenManager.ScreenNames.LevelSelect, true );
			}
			else
			{			
				MenuScreenManager.Instance.OpenScreen( MenuScreenManager.ScreenNames.PlaneSelect, true );
				LevelManager.Instance.SetLevelState( LevelManager.PlayerLevelStates.PlaneSelection );
				// Only this branch resets the active level ID to -1; the trained branch leaves it
				// unchanged.
				LevelManager.Instance.SetActiveLevelID( -1 );
			}
			
			break;
			
		case ButtonAction.IntroMoreGames:
			
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "More Games Tapped", string.Empty, 0 );
			
			Application.OpenURL( GameManager.Instance.MoreGamesURL );
			
			break;
		
		case ButtonAction.LevelSelectNextPage:
			LevelSelectScreenManager.Instance.NextPage();
		
			break;
			
		case ButtonAction.LevelSelectPrevPage:
			LevelSelectScreenManager.Instance.PrevPage();
		
			break;
			
		case ButtonAction.BriefContinue:
		
			MenuScreenManager.Instance.OpenScreen( MenuScreenManager.ScreenNames.PlaneSelect, true );
			LevelManager.Instance.SetLevelState( LevelManager.PlayerLevelStates.PlaneSelection );
			
			break;
			
		case ButtonAction.CloseRewardsNotify:
			RewardNotifyManager.Instance.Close();
		
			break;
			
		case ButtonAction.IABMoreCoins:
			MenuScreenManager.Instance.OpenScreen( MenuScreenManager.ScreenNames.IABMoreCoins, false );
			// Hides the banner while the coin store is open; CloseIABMoreCoins shows it again, so
			// the two cases must stay paired.
			AdMob_Manager.Instance.HideBanner( true );
		
			break;
			
		case ButtonAction.IABPurchaseCoinPack1:
			
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Cashpack 1 Tapped", string.Empty, 0 );
			// The string is the item ID handed to IAB_Manager.PurchaseItem; each coin-pack case
			// differs only in this ID and its analytics label.
			IAB_Manager.Instance.PurchaseItem( "cashpack1" );
		
			break;
			
		case ButtonAction.IABPurchaseCoinPack2:
		
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Cashpack 2 Tapped", string.Empty, 0 );
			IAB_Manager.Instance.PurchaseItem( "cashpack2" );
		
			break;
			
		case ButtonAction.IABPurchaseCoinPack3:
		
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Cashpack 3 Tapped", string.Empty, 0 );
			IAB_Manager.Instance.PurchaseItem( "cashpack3" );
		
			break;
			
		case ButtonAction.CloseMessagePopup:
			MessagePopupHandler.Instance.Close();
		
			break;
			
		case ButtonAction.CloseIABMoreCoins:
			MenuScreenManager.Instance.CloseScreen( MenuScreenManager.ScreenNames.IABMoreCoins );
			AdMob_Manager.Instance.ShowBanner();
		
			break;
			
		case ButtonAction.QuestionPopupYes:
			QuestionPopupManager.Instance.OnYesClick();
		
			break;
			
		case ButtonAction.QuestionPopupNo:
			QuestionPopupManager.Instance.OnNoClick();
		
			break;
			
		case ButtonAction.Options:

			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Options Tapped", string.Empty, 0 );
		
			MenuScreenManager.Instance.OpenScreen( MenuScreenManager.ScreenNames.Options, false );
			
			break;

		case ButtonAction.BackscreenNo:

			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Backscreen No Tapped", string.Empty, 0 );
			MenuScreenManager.Instance.CloseScreen( MenuScreenManager.ScreenNames.Backscreen );
			// Puts back the pause state MenuScreenManager had stored, instead of forcing an
			// unpause, so a game that was already paused stays paused.
			GameManager.Instance.TogglePause( MenuScreenManager.Instance.StoredPauseState );
			IAS_Manager.Instance.ResetBackscreenBanners();
			AdMob_Manager.Instance.ShowBanner();

			break;
			
		case ButtonAction.BackscreenYes:
		
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Backscreen Quit Tapped", string.Empty, 0 );
			// In the Unity Editor Application.Quit does nothing, so this case can only be checked
			// on a device build.
			Application.Quit();

		
			break;

                case ButtonAction.BackscreenRate:

                        GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Backscreen Rate Tapped", string.Empty, 0 );

                        // The store page address is built from the running app's own bundle
                        // identifier.
                        Application.OpenURL( "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier );

                       break;


		case ButtonAction.RightPlaneSelectButton:
		
			PlaneManager.Instance.PlaneSelectRightInfo.ButtonClicked();
		
			break;
			
		case ButtonAction.PlaneUnlockedPopupBox:
		
			// The selected plane ID is embedded in the event name, so each plane logs as a
			// separate event.
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Play Training Tapped (Plane ID: " + PlaneManager.Instance.SelectedPlaneID + ")", string.Empty, 0 );
		
			PlaneUnlockedPopupManager.Instance.ButtonClicked();
		
			break;

		case ButtonAction.PlaneUnlockedPopupBoxSkip:
		
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Skip Training Tapped (Plane ID: " + PlaneManager.Instance.SelectedPlaneID + ")", string.Empty, 0 );
		
			PlaneUnlockedPopupManager.Instance.SkipClicked();
		
			break;

		
		case ButtonAction.StarsTotalClicked:
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Coin Total Tapped", string.Empty, 0 );
			MessagePopupHandler.Instance.SetValues( "Total stars earned!", "Complete levels to earn stars.\n\nBetter flying earns more stars!", "Tap to continue!", false );
	
			break;

			
		case ButtonAction.RingTotalClicked:
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Ring Total Tapped", string.Empty, 0 );
			
			RingPopupHandler.Instance.ShowRingPopup( false );
							
			break;
			
		case ButtonAction.CloseRingPopup:
			RingPopupHandler.Instance.Close();
			
			break;
			
		case ButtonAction.GiveFeedback:
			FeedbackPopupHandler.Instance.ShowFeedbackPopup( false );
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Feedback screen open", string.Empty, 0 );
			
			break;
			
		case ButtonAction.CloseFeedbackPopup:
			FeedbackPopupHandler.Instance.Close();
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Feedback screen close", string.Empty, 0 );
			
			break;
			
		case ButtonAction.ResumeGame:
			MenuScreenManager.Instance.CloseScreen( MenuScreenManager.ScreenNames.PauseScreen );
			GameManager.Instance.TogglePause( false );
			// Recalibrates through AccelerometerManager after unpausing and closing the pause
			// screen.
			AccelerometerManager.Instance.SetCalibrationAngle();
		
			break;
			
		case ButtonAction.GameHelp:
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "GameHelp Tapped", string.Empty, 0 );

			// Only opens a confirmation; ReplayTutorialPT1 identifies this question to
			// QuestionPopupManager.
			QuestionPopupManager.Instance.SetValues( "Replay Tutorial?", "Would you like to replay the tutorial for this cockpit?\n\nYou'll be guided through the features of this plane step by step!", QuestionPopupManager.QuestionTypes.ReplayTutorialPT1, "Yes", "No", false );
		
			break;
		
		case ButtonAction.RetryLevel:
			
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Retry Tapped", string.Empty, 0 );
			
			// The counter is raised before the check, so the third retry of the session already
			// qualifies.
			LevelManager.Instance.TotalFailsThisSession++;
			
			// Every third retry requests an interstitial: the count going from 2 to 3 gives 3 % 3
			// == 0 and sets the flag, and the same happens at 6 and 9. The flag may also already
			// be true from elsewhere.
			if ( LevelManager.Instance.TotalFailsThisSession > 0 && LevelManager.Instance.TotalFailsThisSession % 3 == 0 )
			{
				GameManager.Instance.InterstitialWanted = true;
			}
		
			if ( GameManager.Instance.InterstitialWanted == true )
			{
				// Players with any purchased money (TotalMoneyPurchased above 0) never get the
				// interstitial.
				if ( SaveDataManager.Instance.PlayerAnalytics.TotalMoneyPurchased <= 0 )
				{
					AdMob_Manager.Instance.LoadInterstitial ( true );
				}
				
				// Cleared whether or not an ad loaded, so a skipped ad is not carried over to the
				// next retry.
				GameManager.Instance.InterstitialWanted = false;
			}
			
			// Runs after the ad logic so the retry starts only once the interstitial decision is
			// made.
			LevelManager.Instance.RetryLevel();
		
			break;
			
		case ButtonAction.QuitLevelToMenu:
			
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Quit to Menu Tapped", string.Empty, 0 );
			
			// Only asks for confirmation; this case itself does not leave the level.
			QuestionPopupManager.Instance.SetValues( "Quit to menu?", "Quit level and return to the main menu?\n\n[c][FF3333](All progress in this level will be lost!)[-][/c]", QuestionPopupManager.QuestionTypes.QuitLevel, "Yes", "No", false );
			
			break;
			
		case ButtonAction.CompleteReturnToMenu:
			
			// Free flight levels show the ring popup before the level is torn down.
			if ( LevelManager.Instance.IsLevelFreeFlight( LevelManager.Instance.ActiveLevelID ) == true )
			{
				RingPopupHandler.Instance.ShowRingPopup( false );
			}

			
			// Same interstitial gate as RetryLevel, but with no retry counter: it uses only the
			// flag already set elsewhere.
			if ( GameManager.Instance.InterstitialWanted == true )
			{
				if ( SaveDataManager.Instance.PlayerAnalytics.TotalMoneyPurchased <= 0 )
				{
					AdMob_Manager.Instance.LoadInterstitial ( true );
				}
				
				GameManager.Instance.InterstitialWanted = false;
			}
			
			// The level is quit before switching to the Menu state and opening level select.
			LevelManager.Instance.QuitLevel();
			LevelManager.Instance.SetLevelState( LevelManager.PlayerLevelStates.Menu );
			MenuScreenManager.Instance.OpenScreen( MenuScreenManager.ScreenNames.LevelSelect, true );
			
			break;
		
		case ButtonAction.ClearSaveData:

			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Clear Save Data Tapped", string.Empty, 0 );
			
			// The invalid-save screen is hidden before the save data is deleted.
			GameManager.Instance.HideInvalidSaveScreen();
			
			SaveDataManager.Instance.DeleteSaveData();
		
			break;
			
		case ButtonAction.ShowScreenLock:
			IngameNotificationsManager.Instance.ShowScreenLockMessage();
		
			break;
			
		case ButtonAction.SetButtonControls:
			
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Button Controls Tapped", string.Empty, 0 );
			
			// Both control cases set the mode, close the selection screen, then resume the
			// tutorials paused for it.
			GameManager.Instance.SetControlMethod( GameManager.ControlModes.Buttons );
			MenuScreenManager.Instance.CloseScreen( MenuScreenManager.ScreenNames.ControlSelection );
			TutorialManager.Instance.ResumeTutorials();
		
			break;
			
		case ButtonAction.SetTiltControls:
			
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Tilt Controls Tapped", string.Empty, 0 );
			
			GameManager.Instance.SetControlMethod( GameManager.ControlModes.Accelerometer );
			MenuScreenManager.Instance.CloseScreen( MenuScreenManager.ScreenNames.ControlSelection );
			TutorialManager.Instance.ResumeTutorials();
			
			break;
			
		case ButtonAction.ExplainCashPerStar:
			
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Cash Per Star Tapped", string.Empty, 0 );
			
			MessagePopupHandler.Instance.SetValues( "Cash per star earned!", "Completing missions from this page will reward this amount of cash per new star earned!", "Tap to continue!", false );
		
			break;
			
		case ButtonAction.FeedbackContactButton:
			
			string _CompanyEmail = "admin@studio.example,support@studio.example";
			string _EmailSubject = "Airplane Flight Pilot 3D Feedback";
			string _EmailBody = string.Empty;

			
			// Recipients, subject and empty body are each URL-escaped and joined into a mailto
			// link opened by the platform.
			Application.OpenURL( "mailto:" + WWW.EscapeURL(_CompanyEmail) + "?subject=" + WWW.EscapeURL(_EmailSubject) + "&body=" + WWW.EscapeURL(_EmailBody) );
			
			GoogleAnalytics.Instance.LogEvent( "Manual Tap Events", "Feedback email button", string.Empty, 0 );
			
			break;
			
		case ButtonAction.ShowCloudLoadDataPopup:
			
			QuestionPopupManager.Instance.SetValues( "Load saved cloud data?", "Load saved progress from\n[c][FF3333]Airplane Pilot Simulator 3D[-][/c]?\n\n[c][FF8833](Current game progress will be lost and replaced with transferred data!)[-][/c]", QuestionPopupManager.QuestionTypes.AskCloudLoad, "Yes", "No", false );
		
			break;
		
		default:
			// Values with no case of their own, such as ScreenLockOverlay, land here and only
			// produce the deny sound.
			ActionPerformed = false;
			break;
		}
		
		// The sound tells the player whether the press did anything.
		if ( ActionPerformed == true )
		{
			SoundManager.Instance.PlaySound( SoundManager.SoundList.MenuButtonClick, 1.0f, 1.0f, false );
		}
		else
		{
			SoundManager.Instance.PlaySound( SoundManager.SoundList.MenuButtonDeny, 1.0f, 1.0f, false );
		}
		
		
		// Haptic feedback fires on every press-down, handled or not.
		JarLoader.DoHapticFeedback(HapticsType.KeyPress);
	}
}
