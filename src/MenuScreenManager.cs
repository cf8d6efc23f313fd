/*
 * Manages the menu screens. Each ScreenNames value indexes both ScreenObjects and ScreenTweens,
 * and ActiveScreens lists open screens in the order they were opened. A screen with a tween
 * handler closes in two steps: CloseScreen or CloseAllScreens starts its tween-out and counts it
 * in TotalScreensWaitingClose, and TweenCloseScreenFinish later removes it and lowers the count.
 * While that count is above zero, OpenScreen stores requests that TweenCloseScreenFinish replays
 * in order. HasPreviousScreen and PreviousScreen walk ActiveScreens from the newest entry to drive
 * the back button and the Escape key.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one deferred OpenScreen call. ScreenName Unknown with CloseAllScreens true stands for a
/// queued CloseAllScreens, since replaying it as OpenScreen(Unknown, true) closes everything and
/// then stops at the Unknown check.
/// </summary>
public class QueuedScreenRequests
{
	public MenuScreenManager.ScreenNames ScreenName;
	public bool CloseAllScreens;
	
	public QueuedScreenRequests(MenuScreenManager.ScreenNames InScreenName, bool InCloseAllScreens)
	{
		ScreenName = InScreenName;
		CloseAllScreens = InCloseAllScreens;
	}
}

public class MenuScreenManager : MonoBehaviour
{
	// -- SCREEN NAMES -- //
	public enum ScreenNames
	{
		/// <summary>
		/// The order must match ScreenObjects and ScreenTweens, because the enum value is cast to
		/// an index into both. GetScreenName also returns Unknown for objects not in ScreenObjects.
		/// </summary>
		Intro,
		LevelSelect,
		Brief,
		PlaneSelect,
		IABMoreCoins,
		Options,
		Backscreen,
		Loading,
		TrainingFail,
		Fail,
		PauseScreen,
		Pass,
		ControlSelection,
		Unknown
	}
	// -------------------- //
	
	public static MenuScreenManager Instance;
	
	/// <summary>
	/// Counts tween-outs started but not yet reported to TweenCloseScreenFinish. Any value above
	/// zero makes OpenScreen queue and PreviousScreen do nothing.
	/// </summary>
	private int TotalScreensWaitingClose;
	
	public LogType MinLogLevel = LogType.Log;
	
	/// <summary>
	/// Holds the pause state saved when PreviousScreen opens Backscreen from Intro. It is passed
	/// back to TogglePause when Backscreen is dismissed the same way.
	/// </summary>
	public bool StoredPauseState { get; set; }
	
	// -- SCREEN OBJECTS -- //
	public List<GameObject> ScreenObjects = new List<GameObject>();
	public GameObject BackButton;
	
	public GameObject PlaneSelectHangar;
	
	public GameObject MainMap;
	
	public List<ScreenTweenHandler> ScreenTweens = new List<ScreenTweenHandler>();
	// -------------------- //
	
	
	private List<GameObject> ActiveScreens = new List<GameObject>();
	/// <summary>
	/// Holds requests made while tween-outs were pending; they are replayed front first once the
	/// count reaches zero.
	/// </summary>
	private List<QueuedScreenRequests> QueuedOpenScreenRequests = new List<QueuedScreenRequests>();
	
	public List<GameObject> IngameOnlyObjects = new List<GameObject>();
	
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Only log once our message has a minumym log level
	/// </summary>
	private void DebugLog(string Message, LogType MessageLogType = LogType.Log)
	{
		// Unity orders LogType as Error, Assert, Warning, Log, Exception, so larger values are
		// filtered out. With the default Log threshold only Exception is dropped, while a Warning
		// threshold also drops plain Log messages.
		if (MessageLogType > MinLogLevel)
		{
			return;	
		}
		
		switch(MessageLogType)
		{
			case LogType.Log:
				Debug.Log(Message,this.gameObject);
				break;
				
			case LogType.Warning:
				Debug.LogWarning(Message,this.gameObject);
				break;
				
			default:
				Debug.LogError(Message,this.gameObject);
				break;
		}
	}
	
	/// <summary>
	/// Check to see if the requested screen is currently open
	/// </summary>
	public bool IsScreenOpen(ScreenNames RequestedScreen)
	{
		// Compares by object, so a screen counts as open from OpenScreen until it is removed,
		// including while its tween-out plays.
		return ActiveScreens.Contains(ScreenObjects[(int)RequestedScreen]);
	}
	
	/// <summary>
	/// Return the name of the screen object from the name from the input gameobject
	/// </summary>
	public MenuScreenManager.ScreenNames GetScreenName(GameObject InputScreenObject)
	{
		for(int i = 0; i < ScreenObjects.Count; i++)
		{
			if(InputScreenObject == ScreenObjects[i])
				return (ScreenNames)i;
		}
		
		return ScreenNames.Unknown;
	}
	
	/// <summary>
	/// Return the active screen ID of the input GameObject screen
	/// </summary>
	public int GetActiveScreenID(GameObject InputScreenObject)
	{
		// Returns an index into ActiveScreens, unlike GetScreenID which indexes ScreenObjects, and
		// -1 when the object is not open.
		for(int i = 0; i < ActiveScreens.Count; i++)
		{
			if(InputScreenObject == ActiveScreens[i])
				return i;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Return the screen ID of the input GameObject screen
	/// </summary>
	public int GetScreenID(GameObject InputScreenObject)
	{
		for(int i = 0; i < ScreenObjects.Count; i++)
		{
			if(InputScreenObject == ScreenObjects[i])
				return i;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Force close all screens instantly with no tween calls
	/// </summary>
	public void ForceCloseAllScreens()
	{
		// Skips tweens and leaves TotalScreensWaitingClose and the request queue unchanged.
		foreach(GameObject ScreenObject in ScreenObjects)
			ScreenObject.SetActive(false);
		
		ActiveScreens.Clear();
	}
	
	/// <summary>
	/// Close all screens (including level select map icon)
	/// </summary>
	public void CloseAllScreens(bool QueueRequest = false)
	{
		// Only a queued call is deferred, and only while other tween-outs are pending; a call with
		// QueueRequest false proceeds at once.
		if(QueueRequest && TotalScreensWaitingClose > 0)
		{
			DebugLog("CloseAllScreens queued!");
			QueuedOpenScreenRequests.Add(new QueuedScreenRequests(ScreenNames.Unknown, true));
			return;
		}
		
		if(ActiveScreens.Count > 0)
		{
			DebugLog("Closing " + ActiveScreens.Count + " screens");
			
			for(int i = 0; i < ActiveScreens.Count; i ++)
			{
				int SID = GetScreenID(ActiveScreens[i]);
				
				// A screen with a tween handler stays in ActiveScreens until
				// TweenCloseScreenFinish removes it. One already tweening is neither counted again
				// nor closed here.
				if(ScreenTweens.Count > SID && ScreenTweens[SID] != null)
				{
					if(ScreenTweens[SID].TotalActiveTweens <= 0)
					{
						ScreenTweens[SID].TweenOut(ActiveScreens[i]);
						TotalScreensWaitingClose ++;
						DebugLog(ScreenTweens[SID].name + " added to tween out waits..");
					}
						
					else
						DebugLog(ScreenTweens[SID].name + " is already tweening!");
				}
				
				else
				{
					DebugLog(ActiveScreens[i].name + " screen removed!");

					ActiveScreens[i].SetActive(false);
					// Stepping i back keeps the loop from skipping the entry that shifted into
					// this slot.
					ActiveScreens.RemoveAt(i);
					i --;
				}
			}
		}
	}
	
	/// <summary>
	/// Open a screen by it's ID
	/// </summary>
	public void OpenScreen(ScreenNames RequestedScreen, bool ForceCloseAll = false)
	{
		// If any tween is still playing, in or out, the request is dropped rather than queued.
		for(int i = 0; i < ScreenTweens.Count; i ++)
		{
			if(ScreenTweens[i] != null && ScreenTweens[i].TotalActiveTweens > 0)
				return;
		}
		
			
		DebugLog("OpenScreen " + RequestedScreen + " and ForceCloseAll: " + ForceCloseAll);
		
		
		// Runs before the Unknown check so that a replayed close-all request (Unknown, true) still
		// closes screens.
		if(ForceCloseAll)
			CloseAllScreens();
		
		if(RequestedScreen == ScreenNames.Unknown)
			return;
		
		
		// Check if the screen is already open
		if(IsScreenOpen(RequestedScreen))
		{
			DebugLog("Requested to open " + RequestedScreen.ToString() + " however this screen is already open!");
			return;
		}
		
		
		// Check if there are tweens waiting to close
		if(TotalScreensWaitingClose > 0)
		{
			// While closes are pending, a screen already waiting in the queue is not queued twice.
			// Otherwise the request is stored with its ForceCloseAll flag for
			// TweenCloseScreenFinish to replay.
			foreach(QueuedScreenRequests QueuedScreenRequest in QueuedOpenScreenRequests)
			{
				if(QueuedScreenRequest.ScreenName == RequestedScreen)
				{
					DebugLog("Requested to open " + RequestedScreen.ToString() + " however this screen is already queued to open!");
					return;
				}
			}
			
			DebugLog("Screen " + RequestedScreen + " has been queued because " + TotalScreensWaitingClose + " tweens are still playing out!");
			QueuedOpenScreenRequests.Add(new QueuedScreenRequests(RequestedScreen, ForceCloseAll));
			return;
		}
			
		
		DebugLog ("Screen opening");
		
		// The cast to int needs ScreenObjects and ScreenTweens to have an entry at this screen's
		// index; the ScreenTweens entry may be null.
		ScreenObjects[(int)RequestedScreen].SetActive(true);
		ActiveScreens.Add(ScreenObjects[(int)RequestedScreen]);
		
		if(ScreenTweens[(int)RequestedScreen] != null)
			ScreenTweens[(int)RequestedScreen].TweenIn();
		
		// LOG GOOGLE ANALYTICS SCREEN/PAGE
		GoogleAnalytics.Instance.LogScreen(RequestedScreen.ToString());

		// A full switch also sets up the destination. The hangar shows only for PlaneSelect, the
		// matching manager gets its enter hook, and the banner is hidden except on Intro,
		// TrainingFail, Fail and Pass.
		if(ForceCloseAll)
		{
			switch(RequestedScreen)
			{
				case ScreenNames.PlaneSelect:
					PlaneSelectHangar.SetActive(true);
					break;
				
				default:
					PlaneSelectHangar.SetActive(false);
					break;
			}
			
			
			switch(RequestedScreen)
			{
				case ScreenNames.PlaneSelect:
					PlaneManager.Instance.OnEnterPlaneSelection();
					break;
				
				case ScreenNames.LevelSelect:
					LevelManager.Instance.OnEnterLevelSelection();
					break;
					
				case ScreenNames.Intro:
					GameManager.Instance.OnEnterIntroScreen();
					break;
			}
			
			switch(RequestedScreen)
			{
				case ScreenNames.Intro:
				case ScreenNames.TrainingFail:
				case ScreenNames.Fail:
				case ScreenNames.Pass:
					break;
				
				default:
					AdMob_Manager.Instance.HideBanner();
					break;
			}
		}
		
		else
		{
			// Screens opened on top keep the others open. Options and ControlSelection hide the
			// banner, and CloseScreen shows it again for the same two.
			switch(RequestedScreen)
			{
				case ScreenNames.Options:
				case ScreenNames.ControlSelection:
					AdMob_Manager.Instance.HideBanner(true);
					break;
			}
		}
		
		if(HasPreviousScreen())
			BackButton.SetActive(true);
		
		else
			BackButton.SetActive(false);
	}
	
	/// <summary>
	/// Close a screen by it's ID
	/// </summary>
	public void CloseScreen(ScreenNames RequestedScreen)
	{
		// Check if the screen is already closed
		if(!IsScreenOpen(RequestedScreen))
		{
			DebugLog("Requested to close " + RequestedScreen.ToString() + " however this screen was not open!", LogType.Warning);
			return;
		}
			
		
		// The matching screen either starts a tween-out and is removed later by
		// TweenCloseScreenFinish, or is hidden and removed at once.
		for(int i = 0; i < ActiveScreens.Count; i ++)
		{
			if(ActiveScreens[i] == ScreenObjects[(int)RequestedScreen])
			{
				int SID = GetScreenID(ActiveScreens[i]);
				
				if(ScreenTweens.Count > SID && ScreenTweens[SID] != null)
				{
					if(ScreenTweens[SID].TotalActiveTweens <= 0)
					{
						ScreenTweens[SID].TweenOut(ActiveScreens[i]);
						TotalScreensWaitingClose ++;
						DebugLog(ScreenTweens[SID].name + " added to tween out waits..");
					}
						
					else
						DebugLog(ScreenTweens[SID].name + " is already tweening!");
				}
				
				else
				{
					ActiveScreens[i].SetActive(false);
					ActiveScreens.RemoveAt(i);
					
					if(HasPreviousScreen())
						BackButton.SetActive(true);
					
					else
						BackButton.SetActive(false);
				}
			}
		}
		
		// Runs even when the screen is still tweening out, so the banner returns as soon as the
		// close starts.
		switch(RequestedScreen)
		{
			case ScreenNames.Options:
			case ScreenNames.ControlSelection:
			AdMob_Manager.Instance.ShowBanner();
				break;
		}
	}
	
	/// <summary>
	/// Tween close screen finish.
	/// </summary>
	public void TweenCloseScreenFinish(GameObject ScreenObject)
	{
		// Looks the object up in ActiveScreens, so the screen must still be listed there. Intro
		// and PauseScreen reset the main banners before removal.
		int AID = GetActiveScreenID(ScreenObject);
		
		if(AID >= 0)
		{
			switch(GetScreenName(ActiveScreens[AID]))
			{
				case ScreenNames.Intro:
				case ScreenNames.PauseScreen:
					IAS_Manager.Instance.ResetMainBanners();
					break;
			}
		}
		
		if(AID < 0)
		{
			DebugLog("Attempted to close a screen which was not open!", LogType.Error);
		}
		else
		{
			ActiveScreens[AID].SetActive(false);
			ActiveScreens.RemoveAt(AID);
			
			if(HasPreviousScreen())
				BackButton.SetActive(true);
			
			else
				BackButton.SetActive(false);
		}
		
		// IF THERE ARE SCREENS QUEUED, OPEN THEM NOW
		TotalScreensWaitingClose --;
		
		// The count drops even when the screen was not found. TempCount is read first because a
		// replayed close-all can start new tween-outs, after which later OpenScreen calls append
		// themselves to the queue again. Only the entries present at the start are taken in this
		// pass.
		if(TotalScreensWaitingClose <= 0 && QueuedOpenScreenRequests.Count > 0)
		{
			DebugLog("There are " + QueuedOpenScreenRequests.Count + " screens waiting to be opened!");
			int TempCount = QueuedOpenScreenRequests.Count;
			
			for(int i = 0; i < TempCount; i ++)
			{
				QueuedScreenRequests TempQueuedScreenRequest = QueuedOpenScreenRequests[0];
				QueuedOpenScreenRequests.RemoveAt(0);
				
				// OPEN THE QUEUED SCREEN
				OpenScreen(TempQueuedScreenRequest.ScreenName, TempQueuedScreenRequest.CloseAllScreens);
			}
		}
	}
	
	/// <summary>
	/// Check wether the current screen has a previous screen to go back to or if the current active screen is intro
	/// </summary>
	public bool HasPreviousScreen()
	{
		// The newest screen of a listed kind decides: menu pages return true, while Intro,
		// Backscreen, Loading and PauseScreen return false. TrainingFail, Fail, Pass and unknown
		// objects are skipped, and an empty list gives false.
		for(int i = ActiveScreens.Count - 1; i >= 0; i--)
		{
			switch(GetScreenName(ActiveScreens[i]))
			{
				case MenuScreenManager.ScreenNames.LevelSelect:
				case MenuScreenManager.ScreenNames.Brief:
				case MenuScreenManager.ScreenNames.PlaneSelect:
				case MenuScreenManager.ScreenNames.IABMoreCoins:
				case MenuScreenManager.ScreenNames.Options:
				case MenuScreenManager.ScreenNames.ControlSelection:
					return true;
				
				case MenuScreenManager.ScreenNames.Intro:
				case MenuScreenManager.ScreenNames.Backscreen:
				case MenuScreenManager.ScreenNames.Loading:
				case MenuScreenManager.ScreenNames.PauseScreen:
					return false;
			}
		}
		
		return false;
	}
	
	void Update()
	{
		// On Android, Unity reports the hardware back button as Escape.
		if(Input.GetKeyUp(KeyCode.Escape))
			PreviousScreen();
	}
	
	/// <summary>
	/// Go to the previoys screen on hitting back
	/// </summary>
	public void PreviousScreen()
	{
		// Back presses are ignored while tween-outs are pending, so one press cannot stack a
		// second transition.
		if(TotalScreensWaitingClose > 0) return;
		
		// Acts on the newest screen that has a handled case, then returns. ControlSelection and
		// screens with no case fall through to the screen below.
		for(int i = ActiveScreens.Count - 1; i >= 0; i--)
		{
			switch(GetScreenName(ActiveScreens[i]))
			{
				case MenuScreenManager.ScreenNames.Brief:
					CloseScreen(ScreenNames.Brief);
					return;
			
				case MenuScreenManager.ScreenNames.Intro:
					LevelManager.Instance.SetLevelState(LevelManager.PlayerLevelStates.Menu);
					OpenScreen(ScreenNames.Backscreen);
					
					// OpenScreen may drop or queue the request, so the pause state is stored only
					// if Backscreen actually opened.
					if(IsScreenOpen(ScreenNames.Backscreen))
					{
						StoredPauseState = GameManager.Instance.IsPaused;
						GameManager.Instance.TogglePause(true);
						AdMob_Manager.Instance.HideBanner(true);
					}
					return;
					
				case MenuScreenManager.ScreenNames.Backscreen:
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events","Backscreen No (Hardware back button)","",0);
					CloseScreen(ScreenNames.Backscreen);
					GameManager.Instance.TogglePause(StoredPauseState);
					IAS_Manager.Instance.ResetBackscreenBanners();
					AdMob_Manager.Instance.ShowBanner();
					return;
				
				case MenuScreenManager.ScreenNames.LevelSelect:
					LevelManager.Instance.SetLevelState(LevelManager.PlayerLevelStates.Menu);
					OpenScreen(ScreenNames.Intro,true);
					return;
					
				case MenuScreenManager.ScreenNames.PlaneSelect:
					// Whether the first plane has finished training picks the back target:
					// LevelSelect if so, Intro otherwise.
					if(SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining)
					{
						LevelManager.Instance.SetLevelState(LevelManager.PlayerLevelStates.Menu);
						OpenScreen(ScreenNames.LevelSelect,true);
					}
					else
					{
						LevelManager.Instance.SetLevelState(LevelManager.PlayerLevelStates.Menu);
						OpenScreen(ScreenNames.Intro,true);
					}
					return;
					
				case MenuScreenManager.ScreenNames.IABMoreCoins:
					CloseScreen(ScreenNames.IABMoreCoins);
					AdMob_Manager.Instance.ShowBanner();
					return;
					
				case MenuScreenManager.ScreenNames.Options:
					CloseScreen(ScreenNames.Options);
					return;
				
				case MenuScreenManager.ScreenNames.ControlSelection:
					
				break;
				
				case MenuScreenManager.ScreenNames.PauseScreen:
					CloseScreen(ScreenNames.PauseScreen);
					GameManager.Instance.TogglePause(false);
					AccelerometerManager.Instance.SetCalibrationAngle();
					return;
			}
		}
		
		// Reached only when no open screen returned above; during a level this opens the pause
		// screen and pauses.
		if(LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame)
		{
			Instance.OpenScreen (ScreenNames.PauseScreen);
			GameManager.Instance.TogglePause(true);
		}
	}
}
