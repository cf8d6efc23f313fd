/*
 * Drives the player's progress through levels: it builds and refreshes the paged level-select UI,
 * decides which pages and levels are locked, and runs a mission from start to win, fail, skip or
 * quit. A level's slot within its page, LevelID % LevelsPerPage, sets its kind: slot 3 is a free
 * flight and slot 4 is a boss level, and these slots feed locking, rewards and ring spawning.
 * PrepareMission or PrepareTrainingMission sets ActiveLevelID and starts a loading coroutine that
 * instantiates the level prefab and calls FlightManager.StartLevel. LevelComplete, LevelFailed,
 * SkipLevel and QuitLevel then write progress to SaveDataManager and refresh the icons. An
 * ActiveLevelID of -1 marks training throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake, so the last LevelManager to wake is the one reached through Instance,
	/// including by this class's own methods.
	/// </summary>
	public static LevelManager Instance;


	/// <summary>
	/// Slots per page. The free-flight (remainder 3), boss (remainder 4) and cash-sticker rules all
	/// use LevelID % LevelsPerPage, and IsPageLocked adds a fixed 4, so those slots exist only when
	/// this is at least 5.
	/// </summary>
	public int LevelsPerPage = 5;


	/// <summary>
	/// Static level definitions indexed by level ID; SaveDataManager.Instance.LevelInfo is read
	/// with the same IDs, so both lists must line up.
	/// </summary>
	public List<LevelData> Levels = new List<LevelData>();

	/// <summary>
	/// One name per page, read by CalculateLevelPageInfo with the page index.
	/// </summary>
	public List<string> PageNames = new List<string>();


	/// <summary>
	/// When true, IsLevelCompleted always returns true, IsLevelLocked always returns false, and
	/// entering level select shows a popup about it.
	/// </summary>
	public bool DebugUnlockAllLevels = false;

	/// <summary>
	/// When true, each icon shows saved stats in place of the level name.
	/// </summary>
	public bool DebugLevelSelectShowStats = false;


	/// <summary>
	/// Stays -1 until a mission is prepared, and is set to -1 again for training; QuitLevel does
	/// not reset it, so RetryLevel can still read it afterwards.
	/// </summary>
	public int ActiveLevelID
	{
		get { return _ActiveLevelID; }
		private set { _ActiveLevelID = value; }
	} private int _ActiveLevelID = -1;


	/// <summary>
	/// Moved through the enum by SetLevelState; LevelFailed acts only while this is Ingame.
	/// </summary>
	public PlayerLevelStates ActiveLevelState
	{
		get;
		private set;
	}


	public enum PlayerLevelStates
	{
		Menu,
		PlaneSelection,
		Loading,
		Ingame,
		Win,
		Fail
	}



	public GameObject LevelSelectContainer;
	public GameObject LevelSelectPageTemplate;


	/// <summary>
	/// Filled only by GenerateLevelList, one handler per page in page order; UpdateLevelList walks
	/// it and treats each index as the page ID.
	/// </summary>
	private List<LevelSelectionPageHandler> GeneratedPageHandlers = new List<LevelSelectionPageHandler>();


	/// <summary>
	/// The instantiated level prefab from the load coroutines; QuitLevel destroys it and sets it
	/// back to null.
	/// </summary>
	public GameObject IngameMapData
	{
		get;
		set;
	}
	
	/// <summary>
	/// Prefix for the Resources path; with this default, level 7 loads "lev_7" and training loads
	/// "lev_TRAINING".
	/// </summary>
	public string LevelResourcePrefix = "lev_";

	/// <summary>
	/// Prefab used for every spawned ring, both free-flight rings and runway starting rings.
	/// </summary>
	public GameObject CollectableRing;

	/// <summary>
	/// Candidate ring positions. RandomizeRingPositions replaces this list with its shuffled
	/// subset, so it can shrink at runtime.
	/// </summary>
	public List<Vector3> CollectableRingPositions = new List<Vector3>();
	/// <summary>
	/// Positions for the starting rings, placed only while the player has collected no rings yet.
	/// </summary>
	public List<Vector3> CollectableRingPositionsRunways = new List<Vector3>();

	/// <summary>
	/// Rings spawned for the current free flight; the spawn loop indexes it from 0, so it relies on
	/// QuitLevel having cleared it.
	/// </summary>
	public List<GameObject> CollectableRings = new List<GameObject>();

	/// <summary>
	/// Runway rings flagged IsStartingRing; emptied by CleanupStartingRings.
	/// </summary>
	public List<GameObject> StartingCollectableRings = new List<GameObject>();

	public LayerMask RingCollisionLayers;	// Rings should be on layers: "Ignore Raycast" and "Trigger"
	/// <summary>
	/// Parent object for spawned rings, created on demand by the load coroutine and by the editor
	/// tool.
	/// </summary>
	private GameObject RingContainer;

	/// <summary>
	/// Rings placed by the editor context-menu tools, matched to CollectableRingPositions by index.
	/// </summary>
	public List<GameObject> DebugRingsInScene = new List<GameObject>();


	/// <summary>
	/// Called once. Set up values.
	/// </summary>
	void Awake ()
	{
		Instance = this;

		// -1 means there is no level briefing to return to after training; LevelComplete's
		// training branch checks it.
		LastBriefLevel = -1;
	}


	public int LastBriefLevel
	{
		get;
		set;
	}


	/// <summary>
	/// Filled from the saved LevelSelectPageID each time level select is entered, at the same
	/// moment HasLoadPageBeenSet is reset to false.
	/// </summary>
	public int WantedLoadPageFromMemory
	{
		get;
		set;
	}

	public bool HasLoadPageBeenSet
	{
		get;
		set;
	}

	/// <summary>
	/// Call on each entry to level select, so the saved page is picked up again and the load flag
	/// starts false.
	/// </summary>
	public void OnEnterLevelSelection()
	{
		// Save current level page ...
		WantedLoadPageFromMemory = SaveDataManager.Instance.PlayerSettings.LevelSelectPageID;
		HasLoadPageBeenSet = false;

		if (DebugUnlockAllLevels == true)
		{
			MessagePopupHandler.Instance.SetValues("Debug mode!", "All levels are unlocked in this build for testing!", "Tap to continue!");
		}
	}
	
	/// <summary>
	/// Generate the level list.
	/// How does this work?
	/// First we generate the pages, they are the levels separated by the amount of LevelsPerPage.
	/// 
	/// There is a page container with an "grid" script, this generates far too many icons.
	/// Icons in excess are destroyed, this makes the page style work as we can limit them correctly.
	/// </summary>
	public bool LevelSelectGenerated
	{
		get;
		private set;
	}
	/// <summary>
	/// Builds one page per GetTotalPages entry under LevelSelectContainer, then fills each icon.
	/// Icon i on page p shows level i + p * LevelsPerPage, so with 5 per page icon 3 on page 2 is
	/// level 13. Meant to run once; LevelSelectGenerated records that it has.
	/// </summary>
	public void GenerateLevelList()
	{
		for (int CurPage = 0; CurPage < GetTotalPages(); CurPage ++)
		{
			// Generate a page ...
			GameObject CurPageObject = NGUITools.AddChild(LevelSelectContainer, LevelSelectPageTemplate);
			LevelSelectionPageHandler CurPageHandler = CurPageObject.GetComponent<LevelSelectionPageHandler>();
			GeneratedPageHandlers.Add(CurPageHandler);
			// GeneratedPageHandlers[CurPage] is the handler just added only while the list started
			// empty; a second call would keep filling the first run's pages.
			CalculateLevelPageInfo(CurPage, GeneratedPageHandlers[CurPage]);

			// Update all it's icons ...
			List<GameObject> CurIcons = CurPageHandler.GetIcons();

			for (int CurIconID = 0; CurIconID < CurIcons.Count; CurIconID ++)
			{
				CalculateLevelIconInfo(CurIconID + (CurPage * LevelsPerPage), CurIcons[CurIconID]);
			}
		}

		LevelSelectGenerated = true;
	}

	public int GetTotalPages()
	{
		// Integer division drops a partial page: 42 levels at 5 per page give 8 pages, and levels
		// 40 and 41 get no page. FloorToInt does not change the already truncated result.
		return Mathf.FloorToInt(Levels.Count / LevelsPerPage);
	}


	/// <summary>
	/// Update all the data for all icons currently generated.
	///
	/// This happens when the a popup is closed, such as to end the game.
	/// We need to show the new updated values for completion and stars instantly.
	/// </summary>
	public void UpdateLevelList()
	{
		// Reruns the same page and icon calculations over the pages already built, so it does
		// nothing before GenerateLevelList has run.
		for (int CurPage = 0; CurPage < GeneratedPageHandlers.Count; CurPage ++)
		{
			CalculateLevelPageInfo(CurPage, GeneratedPageHandlers[CurPage]);

			// Update all it's icons ...
			List<GameObject> CurIcons = GeneratedPageHandlers[CurPage].GetIcons();
			
			for (int CurIconID = 0; CurIconID < CurIcons.Count; CurIconID ++)
			{
				CalculateLevelIconInfo(CurIconID + (CurPage * LevelsPerPage), CurIcons[CurIconID]);
			}
		}
	}

	/// <summary>
	/// PageNames needs an entry for every page index, or the list indexer throws.
	/// </summary>
	public void CalculateLevelPageInfo(int PageID, LevelSelectionPageHandler LevelPageHandler)
	{
		string WantedPageName = PageNames[PageID];

		LevelPageHandler.SetValues(PageID, WantedPageName, IsPageLocked(PageID), LevelSelectContainer);
	}

	/// <summary>
	/// Gathers one level's display data from Levels, save data and the lock rules, pushes it to the
	/// icon, then stores the level ID on the icon's button handler.
	/// </summary>
	public void CalculateLevelIconInfo(int LevelID, GameObject LevelSelectIcon)
	{
		// Get values ...
		string Sprite = Levels[LevelID].Icon;
		string Name;

		if (Instance.DebugLevelSelectShowStats == false)
		{
			Name = Levels[LevelID].LevelName;
		} else {
			// The debug view replaces the name with four saved stats, one per line.
			Name =	"Completed: " + SaveDataManager.Instance.LevelInfo[LevelID].HasCompleted + "\n" +
					"Attempts: " + SaveDataManager.Instance.LevelInfo[LevelID].TotalAttempts + "\n" +
					"Money Earned: " + SaveDataManager.Instance.LevelInfo[LevelID].TotalMoneyEarned + "\n" +
					"Time Played: " + SaveDataManager.Instance.LevelInfo[LevelID].TotalTimePlayed;
		}

		int StarsUnlocked = SaveDataManager.Instance.LevelInfo[LevelID].StarsUnlocked;
		int StarsRequired = StarsRequiredToUnlock(LevelID);

		int BaseReward = Levels[LevelID].BaseReward;

		bool IsLocked = IsLevelLocked(LevelID);
		bool IsFreeFlight = IsLevelFreeFlight(LevelID);
		bool ShowCashSticker = (LevelID % LevelsPerPage == 4) ? true : false;		// Only for the last level selection icon

		// The click-here hint shows on a level never attempted; on the last slot it also needs an
		// affordable usable plane. Example: slot 2 with 0 attempts shows it, while slot 4 with 0
		// attempts shows it only if CanAffordAnyUsablePlanes returns true.
		bool ShowClickHere = (SaveDataManager.Instance.LevelInfo[LevelID].TotalAttempts <= 0 && (!ShowCashSticker || PlaneManager.Instance.CanAffordAnyUsablePlanes(LevelID))) ? true : false;
		float TotalTimePlayed = SaveDataManager.Instance.LevelInfo[LevelID].TotalTimePlayed;

		LevelSelectIcon.GetComponent<LevelSelectIconDataHandler>().SetValues(	Sprite, Name, StarsUnlocked, StarsRequired, BaseReward,
		                                                                     IsLocked, IsFreeFlight, ShowCashSticker, ShowClickHere,
		                                                                     TotalTimePlayed);

		// ... set ID for level loading
		LevelSelectIcon.GetComponent<MenuLevelButtonHandler>().LevelID = LevelID;
	}

	public void SetActiveLevelID(int LevelID)
	{
		ActiveLevelID = LevelID;
	}

	public void SetLevelState(PlayerLevelStates NewLevelState)
	{
		// Entering Ingame also logs the Ingame screen to analytics; the other states only change
		// the value.
		if (NewLevelState == PlayerLevelStates.Ingame)
		{
			GoogleAnalytics.Instance.LogScreen("Ingame");
		}

		ActiveLevelState = NewLevelState;
	}

	public float GetTotalTimeInAllFreeFlights()
	{
		// Sums saved play time over free-flight slots only; LevelInfo needs at least Levels.Count
		// entries.
		float Total = 0f;

		for (int i = 0; i < Levels.Count; i++)
		{
			if (IsLevelFreeFlight(i) == true)
			{
				Total += SaveDataManager.Instance.LevelInfo[i].TotalTimePlayed;
			}
		}

		return Total;
	}

	public bool IsLevelFreeFlight(int LevelID)
	{
		// Slot 3 of each page: levels 3, 8, 13 and so on with 5 per page. Negative IDs give a
		// negative remainder in C#, so training's -1 is never a free flight.
		return LevelID % LevelsPerPage == 3;
	}
	
	public bool IsLevelBossLevel(int LevelID)
	{
		// Slot 4 of each page: levels 4, 9, 14 with 5 per page. For training's -1 the remainder is
		// -1, so this returns false.
		return LevelID % LevelsPerPage == 4;
	}

	public bool IsLevelCompleted(int LevelID)
	{
		if (DebugUnlockAllLevels == true)
		{
			return true;
		}

		// Out-of-range IDs log a message and count as not completed instead of throwing.
		if (	LevelID < SaveDataManager.Instance.LevelInfo.Count &&
		    	LevelID >= 0)
		{
			return SaveDataManager.Instance.LevelInfo[LevelID].HasCompleted;
		} else {
			Debug.Log(LevelID + " does not exist in the LevelInfo!");
			return false;
		}
	}

	public bool IsPageLocked(int PageID)
	{
		// Page 0, and any lower ID, is always open.
		if (PageID <= 0)
		{
			return false;
		}

		// A later page opens only when the boss level of the page before it is completed: with 5
		// per page, page 2 needs level 4 + 1 * 5 = 9. Any page at index GetTotalPages() - 1 or
		// higher reports locked whatever the progress, and this check runs even in debug mode.
		if (	PageID >= GetTotalPages() - 1 ||
		    !IsLevelCompleted(4 + (((PageID - 1) * LevelsPerPage))))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Is the level locked? If so, check open as we could unlock through stars.
	/// </summary>
	public bool IsLevelLocked(int LevelID)
	{
		if (DebugUnlockAllLevels == true)
		{
			return false;
		}

		bool IsLevelLocked = false;

		// Integer division already floors: level 13 at 5 per page is on page 2.
		int PageID = Mathf.FloorToInt(LevelID / LevelsPerPage);

		// The checks run in order and the first match wins. A locked page locks all its levels;
		// otherwise the boss slot is always open, the free-flight slot opens on total stars, slot
		// 0 is open, and any other slot needs the previous level completed.
		if (IsPageLocked(PageID))
		{
			IsLevelLocked = true;

		} else if (IsLevelBossLevel(LevelID))
		{
			IsLevelLocked = false;

		} else if (IsLevelFreeFlight(LevelID))
		{
			// Free flight, is it unlocked through stars?
			if (GameManager.Instance.TotalStarsEarned >= StarsRequiredToUnlock(LevelID))
			{
				// Example: a free flight needing 12 stars opens once TotalStarsEarned reaches 12.
				IsLevelLocked = false;
			} else {
				IsLevelLocked = true;
			}

		} else if (LevelID % LevelsPerPage == 0)
		{
			// First level
			IsLevelLocked = false;

		} else if (IsLevelCompleted(LevelID - 1))
		{
			// Is the level before this one completed ?
			// If so, we aren't locked
			IsLevelLocked = false;

		} else {
			// Level is locked
			IsLevelLocked = true;
		}

		return IsLevelLocked;
	}

	public int TotalScreensUnlocked()
	{
		// Counts completed boss levels; in debug mode every boss level counts.
		int TotalUnlocked = 0;

		for (int CurLev = 0; CurLev < Levels.Count; CurLev ++)
		{
			if (IsLevelBossLevel(CurLev) == true && IsLevelCompleted(CurLev))
			{
				TotalUnlocked ++;
			}
		}

		return TotalUnlocked;
	}


	public string GetLevelName(int LevelID)
	{
		return Levels[LevelID].LevelName;
	}

	public string GetSpriteName(int LevelID)
	{
		return Levels[LevelID].Icon;
	}

	public enum TimeOfDay
	{
		Morning,
		Midday,
		Afternoon,
		Dusk,
		Night
	}

	public enum WeatherStates
	{
		Sunny,
		Clear,
		Cloudy,
		MinRain,
		MidRain,
		HeavyRain,
		ThunderStorms
	}

	public int RewardPerStar(int LevelID)
	{
		return Levels[LevelID].RewardPerStar;
	}

	public int StarsRequiredToUnlock(int LevelID)
	{
		// Returns the free-flight star requirement stored on the level data, whatever the level's
		// slot.
		return Levels[LevelID].FreeFlightReqStars;
	}

	public void QuitLevel()
	{
		// Tears down a running mission and returns to the menu state. Play time is added to the
		// saved level only when ActiveLevelID is 0 or more, so training skips the save and the
		// icon refresh; FlightManager.TotalTimeInLevel is read here, ahead of the later ResetPlane
		// call.
		int LastLevelID = ActiveLevelID;

		// Save free flight time (This also handles normal levels as they don't save time)
		if (LastLevelID >= 0)
		{
			SaveDataManager.Instance.LevelInfo[LastLevelID].TotalTimePlayed += FlightManager.Instance.TotalTimeInLevel;
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Level);
			
			// Update the icons
			UpdateLevelList();
		}

		Instance.SetLevelState(PlayerLevelStates.Menu);

		GameManager.Instance.UpdateControlsIngame();

		GameManager.Instance.SetTopBarState(true);
		
		PlaneManager.Instance.HideAllPlaneSelectPlanes();

		FlightManager.Instance.ResetPlane();

		FlightManager.Instance.PlaneFollowCamera.GetComponent<CameraFollow>().UnLinkCamera();
		FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().UnLinkCamera();
	
		IngameNotificationsManager.Instance.RemoveMessage(IngameNotificationsManager.MessagePosition.Top, int.MaxValue, false);
		IngameNotificationsManager.Instance.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, false);
		IngameNotificationsManager.Instance.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, false);
		IngameNotificationsManager.Instance.RemoveMessage(IngameNotificationsManager.MessagePosition.Bottom, int.MaxValue, false);
		
		TutorialManager.Instance.ResetTutorials();

		// Clearing the plane to -1 is why RetryLevel reads CurrentPlane before calling this.
		PlaneManager.Instance.CurrentPlane = -1;

		CockpitManager.Instance.SetCockpitState(CockpitManager.Instance.ActiveCockpitID, false);
		CockpitManager.Instance.ActiveCockpitID = -1;

		SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuMusic, 0.6f, 1f, true);

		if (MenuScreenManager.Instance.MainMap != null)
		{
			MenuScreenManager.Instance.MainMap.SetActive(false);
		}

		// Go through all ingame-only gameobjects, set them to be hidden.
		List<GameObject> IngameObjects = MenuScreenManager.Instance.IngameOnlyObjects;
		
		foreach (GameObject CurIngameObj in IngameObjects)
		{
			CurIngameObj.SetActive(false);
		}

		// Null entries are skipped, and the list is then cleared so the next free flight can index
		// new rings from 0.
		if (CollectableRings.Count > 0)
		{
			for (int i = 0; i < CollectableRings.Count; i++)
			{
				if (CollectableRings[i] != null)
				{
					GameObject.Destroy(CollectableRings[i]);
				}
			}

			CollectableRings.Clear();

		}

		CleanupStartingRings();

		IngameNotificationsManager.Instance.StopAllTweenGroups();

		JeepDropManager.Instance.CleanupJeep();

		// Destroy the ingame map
		GameObject.Destroy(Instance.IngameMapData);
		// The reference is cleared along with the destroy; the next load coroutine assigns a fresh
		// instance.
		Instance.IngameMapData = null;

		// Unpausing is the last step, after all mission objects have been removed.
		GameManager.Instance.TogglePause(false);
	}

	public void RetryLevel()
	{
		// Plane and level are read before QuitLevel clears CurrentPlane to -1. ActiveLevelID
		// survives QuitLevel, so a retried training run still reads -1 and goes back to training.
		int CurLevelPlane = PlaneManager.Instance.CurrentPlane;
		int LastLevelID = ActiveLevelID;

		QuitLevel();

		PlaneManager.Instance.SelectPlane(CurLevelPlane, true);

		if (ActiveLevelID < 0)
		{
			PrepareTrainingMission(CurLevelPlane);
		} else {
			PrepareMission(CurLevelPlane, LastLevelID);
		}

		SkyboxManager.Instance.ReSetTime();

		// Records the retried plane as the last used one in the analytics save.
		SaveDataManager.Instance.PlayerAnalytics.LastUsedPlaneID = CurLevelPlane;
		SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);
	}

	/// <summary>
	/// Load the ingame level, set up the ingame UI. 
	/// This also starts the level.
	/// </summary>
	public void PrepareMission(int PlaneID, int LevelID)
	{
		PlaneManager.Instance.CurrentPlane = PlaneID;
		
		GoogleAnalytics.Instance.LogEvent("Mission Enter", "Level " + LevelID, "PlaneID " + PlaneID);

		SetActiveLevelID(LevelID);

		// StartCoroutine runs LoadMission up to its first yield straight away, so the Loading
		// state and loading screen are set during this call; the rest of the load runs in later
		// frames, after this method's save steps.
		StartCoroutine( LoadMission() );

		ScoreJudgement.Instance.ResetAllValues();

		TutorialManager.Instance.ResetTutorials();

		SoundManager.Instance.FadeOutAudio(SoundManager.SoundList.MenuMusic);

		// Attempts are counted when a mission starts, not when it ends, so the click-here hint
		// hides after the first start.
		SaveDataManager.Instance.LevelInfo[LevelID].TotalAttempts += 1;

		// Is this it?
		if (IsLevelFreeFlight(LevelID) && SaveDataManager.Instance.PlayerAnalytics.FirstFreeFlight < 0)
		{
			// FirstFreeFlight stays below 0 until the first free flight is entered, and only that
			// first ID is kept.
			SaveDataManager.Instance.PlayerAnalytics.FirstFreeFlight = LevelID;
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);
		}

		SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Level);
	}
	#region Collectable Rings
	/// <summary>
	/// Editor tool: places one ring per stored position under RingContainer and records each in
	/// DebugRingsInScene, so CopyRingsFromScene can read them back by index.
	/// </summary>
	[ContextMenu("Add Ring Positions to scene")]
	public void AddRingsToScene()
	{
		if (RingContainer == null)
		{
			RingContainer = new GameObject("Ring Container");
		}

		for (int i = 0; i < CollectableRingPositions.Count; i++)
		{
			DebugRingsInScene.Add((GameObject)Instantiate(CollectableRing, CollectableRingPositions[i], Quaternion.identity));
			DebugRingsInScene[DebugRingsInScene.Count - 1].transform.parent = RingContainer.transform;	// Makes it easier to find them in scene
		}
	}

	[ContextMenu("Copy Ring Positions from scene")]
	public void CopyRingsFromScene()
	{
		// Positions are matched to rings by index, so the counts must agree; on a mismatch nothing
		// is written.
		if (DebugRingsInScene.Count != CollectableRingPositions.Count)
		{
			Debug.Log("Ring count does not match debug ring count in scene!");
			return;
		}

		for (int i = 0; i < DebugRingsInScene.Count; i++)
		{
			CollectableRingPositions[i] = DebugRingsInScene[i].transform.position;
		}
	}

	[ContextMenu("Remove Rings from scene")]
	public void RemoveRingsFromScene()
	{
		for (int i = 0; i < DebugRingsInScene.Count; i++)
		{
			DestroyImmediate(RingContainer);
			RingContainer = null;
		}

		DebugRingsInScene.Clear();

		if (RingContainer != null)
		{
			Destroy(RingContainer);
			RingContainer = null;
		}
	}
	
	/// <summary>
	/// Automatically produces random ring positions, while checking there is no collision.
	/// </summary>
	[ContextMenu("Generate Random Ring Positions")]
	public void GenerateRandomRingPositions()
	{
		// Old positions are cleared first, so the result holds only the draws that pass.
		CollectableRingPositions.Clear();

		// Each draw is a point in a fixed box, kept only if no collider on RingCollisionLayers,
		// trigger colliders included, lies within 10 units. A failed draw decrements i, so the
		// loop runs until 250 positions pass.
		for (int i = 0; i < 250; i++)
		{
	    	bool HasFailed = false;
	
			Vector3 GenPosition = new Vector3(Random.Range(-10000, 25000), Random.Range(100, 1500), Random.Range(-40000, 27000));
		
			HasFailed = Physics.CheckSphere(GenPosition, 10f, RingCollisionLayers, QueryTriggerInteraction.Collide);
			
			if (HasFailed == false)
			{
				CollectableRingPositions.Add(GenPosition);
			}
			
			if (HasFailed == true)
			{
				i--;
			}
			continue;
		}
	}

	/// <summary>
	/// Randomizes ring positions.
	/// This modifies CollectableRingPositions.
	/// 
	/// Pass LimitSorting to only be the amount of rings you want.
	/// It does not destroy any other rings.
	/// </summary>
	public void RandomizeRingPositions(int LimitSorting = -1)
	{
		// Draws without replacement, so each pick is removed from the source and cannot repeat.
		// The list is then replaced by the picks alone and undrawn positions are dropped: 250
		// positions with LimitSorting 100 leave 100 in random order. A negative LimitSorting
		// shuffles them all.
		List<Vector3> RandomizedSections = new List<Vector3>();

		int MaxSortLimit = CollectableRingPositions.Count;

		for (int i = 0; i < (LimitSorting >= 0 ? LimitSorting : MaxSortLimit); i++)
		{
			int RandomID = Random.Range(0, CollectableRingPositions.Count);

			RandomizedSections.Add(CollectableRingPositions[RandomID]);
			CollectableRingPositions.RemoveAt(RandomID);
		}

		CollectableRingPositions = RandomizedSections;
	}

	public void CleanupStartingRings()
	{
		for (int i = 0; i < StartingCollectableRings.Count; i++)
		{
			// Destroy on a Unity object defers removal to the end of the frame, while the list
			// itself is cleared at once.
			Destroy(StartingCollectableRings[i]);
		}
		
		StartingCollectableRings.Clear();
	}
	#endregion

	IEnumerator LoadMission()
	{
		// LoadTrainingMission follows the same order: show loading, wait, set sky and map, show
		// ingame-only objects, load the prefab asynchronously, close menus, then start the level.
		// Only this coroutine spawns rings.
		Instance.SetLevelState(PlayerLevelStates.Loading);

		MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.Loading, true);

		yield return new WaitForSeconds(0.5f);

		yield return new WaitForEndOfFrame();

		SkyboxManager.Instance.SetTimeAsWanted();

		MenuScreenManager.Instance.MainMap.SetActive(true);

		yield return new WaitForEndOfFrame();

		// Go through all ingame-only gameobjects, set them to be visible.
		List<GameObject> IngameObjects = MenuScreenManager.Instance.IngameOnlyObjects;
		
		foreach (GameObject CurIngameObj in IngameObjects)
		{
			CurIngameObj.SetActive(true);
		}

		// Generate rings for free flights ...
		if (IsLevelFreeFlight(ActiveLevelID))
		{
			// Rings still to collect are 100 minus those already collected. Example: with 40
			// collected, 60 positions are shuffled and kept.
			RandomizeRingPositions(100 - SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected);

			if (RingContainer == null)
			{
				RingContainer = new GameObject("Ring Container");
			}

			// A player with no rings yet gets the runway rings and one fewer random ring: with 0
			// collected, 99 random rings plus one per runway position.
			bool StartingRingActive = SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected <= 0 ? true : false;

			for (int i = 0; i < 100 - SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected - (StartingRingActive ? 1 : 0); i++)
			{
				CollectableRings.Add((GameObject)Instantiate(CollectableRing, CollectableRingPositions[i], Quaternion.identity));
				// Index i matches the ring just added only because QuitLevel emptied
				// CollectableRings beforehand.
				CollectableRings[i].transform.parent = RingContainer.transform;
			}

			// Starting rings on runways
			if (StartingRingActive == true)
			{
				for (int i = 0; i < CollectableRingPositionsRunways.Count; i++)
				{
					StartingCollectableRings.Add((GameObject)Instantiate(CollectableRing, CollectableRingPositionsRunways[i], Quaternion.identity));
					StartingCollectableRings[i].transform.parent = RingContainer.transform;
					StartingCollectableRings[i].GetComponent<CollectableHandler>().IsStartingRing = true;
				}
			}
		}

		ResourceRequest LoadLevel = Resources.LoadAsync(LevelResourcePrefix + ActiveLevelID);

		// Yielding the ResourceRequest resumes the coroutine once the asset has loaded.
		yield return LoadLevel;

		MenuScreenManager.Instance.CloseAllScreens(true);

		// The loaded asset is cloned, and the LevelDataHandler on its root is handed to
		// FlightManager before StartLevel runs.
		IngameMapData = Instantiate (LoadLevel.asset) as GameObject;
		FlightManager.Instance.LoadedLevelPrefab = IngameMapData.GetComponent<LevelDataHandler>();

		// If AdMob reports an interstitial wanted visible, it is cancelled here and
		// GameManager.InterstitialWanted is set true in its place.
		if (AdMob_Manager.Instance.IntWantedVisible)
		{
			GameManager.Instance.InterstitialWanted = true;
			AdMob_Manager.Instance.CancelInterstitial();
		}

		FlightManager.Instance.StartLevel();

		yield return new WaitForEndOfFrame();
	}
	
	public void PrepareTrainingMission(int PlaneID)
	{
		PlaneManager.Instance.CurrentPlane = PlaneID;
		
		GoogleAnalytics.Instance.LogEvent("Mission Enter", "Training", "PlaneID " + PlaneID);

		// -1 marks training, so QuitLevel skips saving, LevelComplete takes its training branch
		// and LevelFailed logs a training fail.
		SetActiveLevelID(-1);

		ScoreJudgement.Instance.ResetAllValues();

		TutorialManager.Instance.ResetTutorials();
		
		StartCoroutine( LoadTrainingMission() );

		SoundManager.Instance.FadeOutAudio(SoundManager.SoundList.MenuMusic);
	}

	IEnumerator LoadTrainingMission()
	{
		Instance.SetLevelState(PlayerLevelStates.Loading);
		
		MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.Loading, true);
		
		yield return new WaitForSeconds(0.5f);
		
		yield return new WaitForEndOfFrame();
		
		SkyboxManager.Instance.SetTime(9f);

		MenuScreenManager.Instance.MainMap.SetActive(true);

		yield return new WaitForEndOfFrame();

		// Go through all ingame-only gameobjects, set them to be visible.
		List<GameObject> IngameObjects = MenuScreenManager.Instance.IngameOnlyObjects;
		
		foreach (GameObject CurIngameObj in IngameObjects)
		{
			CurIngameObj.SetActive(true);
		}

		ResourceRequest LoadLevel = Resources.LoadAsync(LevelResourcePrefix + "TRAINING");
		
		yield return LoadLevel;

		MenuScreenManager.Instance.CloseAllScreens(true);

		IngameMapData = Instantiate (LoadLevel.asset) as GameObject;
		FlightManager.Instance.LoadedLevelPrefab = IngameMapData.GetComponent<LevelDataHandler>();

		if (AdMob_Manager.Instance.IntWantedVisible)
		{
			GameManager.Instance.InterstitialWanted = true;
			AdMob_Manager.Instance.CancelInterstitial();
		}

		FlightManager.Instance.StartLevel();

		// Plane 0 also pauses tutorials and opens control selection, after the level has started.
		if (PlaneManager.Instance.CurrentPlane == 0)
		{
			TutorialManager.Instance.PauseTutorials();

			MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.ControlSelection);
		}

		yield return new WaitForEndOfFrame();
	}
	

	public void LevelComplete()
	{
		// ActiveLevelID is copied first because the training branch calls QuitLevel and may then
		// set a new active ID.
		int CompletedLevelID = ActiveLevelID;
		GameManager.Instance.SetTopBarState(true);

		float ReportScore = ScoreJudgement.Instance.GeneratePilotReport();
		int  StarsEarned = 0;

		// Bit of debug code
		SaveDataManager.Instance.PlayerAnalytics.TotalCompleted ++;
		SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);

		GameManager.Instance.InterstitialWanted = true;

		// Make sure all sounds have stopped playing that are related to being in the air.
		SoundManager.Instance.StopSound(SoundManager.SoundList.PullUpWarn);
		SoundManager.Instance.StopSound(SoundManager.SoundList.FireAlarm);
		SoundManager.Instance.StopSound(SoundManager.SoundList.ClockAlarm);
		SoundManager.Instance.StopSound(SoundManager.SoundList.Alarm1);
		SoundManager.Instance.StopSound(SoundManager.SoundList.Alarm2);
		SoundManager.Instance.StopSound(SoundManager.SoundList.TerrainWarn);

		// Turn off flight controls
		if (FlightManager.Instance != null)
		{
			FlightManager.Instance.IsControllable = false;
		}

		if (CompletedLevelID >= 0)
		{
			// Score thresholds: 0.8 or more gives 2 stars, 0.6 or more gives 1, otherwise 0; the
			// bonus ring adds 1, for at most 3.
			if (ReportScore >= 0.8f)
			{
				StarsEarned = 2;
			} else if (ReportScore >= 0.6f)
			{
				StarsEarned = 1;
			}
			
			// Bonus star collected by using the gold ring?
			if (FlightManager.Instance.BonusStarCollected == true)
			{
				StarsEarned += 1;
			}
			
			Instance.SetLevelState(PlayerLevelStates.Win);
			
			MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.Pass, true);

			// Completed the last mission and haven't completed before?
			if (CompletedLevelID == 39 && SaveDataManager.Instance.LevelInfo[39].HasCompleted == false)
			{
				// This check reads HasCompleted before it is set true below, so the popup shows
				// only on the first completion.
				GoogleAnalytics.Instance.LogEvent("Final Rate Stats", "Popup shown", "CLIENT_ID");

				QuestionPopupManager.Instance.SetValues(
					"Well done!", 
					"You've completed the final mission! Hold onto the game as there's [c][FF3333]more exciting levels coming soon![-][/c]\n\n" +
					"To help us get these levels to you sooner don't forget to \n" +
					"[c][FF3333]rate the game 5 stars![-][/c]", 
					QuestionPopupManager.QuestionTypes.FinalRateGame, "Rate now!", "Return to menu");
			}

			// SaveData level data
			bool WasCompleted = SaveDataManager.Instance.LevelInfo[CompletedLevelID].HasCompleted;
			// WasCompleted keeps the old value for the analytics log.
			SaveDataManager.Instance.LevelInfo[CompletedLevelID].HasCompleted = true;

			// Used for analytics ...
			// Is this a gold level?
			if (IsLevelBossLevel(CompletedLevelID))
			{
				GoogleAnalytics.Instance.LogEvent("Free flight before gold", "Level " + CompletedLevelID + " - " + (HasEnteredAnyFreeFlight() ? "Yes" : "No"), (HasEnteredAnyFreeFlight() ? "First freeflight: " + SaveDataManager.Instance.PlayerAnalytics.FirstFreeFlight : string.Empty));
			}

			// Give star and give cash
			if (IsLevelFreeFlight(CompletedLevelID) == false)
			{
				// Free flights skip this whole block of rewards and stars. Only stars above the
				// saved best pay out: a best of 1 and now 3 gives NewStars 2 and Reward =
				// BaseReward + 2 * RewardPerStar, while a repeat with fewer stars still pays
				// BaseReward. NewStars must be computed before StarsUnlocked is raised below.
				int NewStars = Mathf.Clamp(StarsEarned - SaveDataManager.Instance.LevelInfo[CompletedLevelID].StarsUnlocked, 0, 3);

				int Reward = Mathf.RoundToInt(Levels[CompletedLevelID].BaseReward +
				                              NewStars * Levels[CompletedLevelID].RewardPerStar);

				GoogleAnalytics.Instance.LogEvent("Level Completed", "(" + (GameManager.Instance.ActiveControlMode == GameManager.ControlModes.Accelerometer ? "tilt" : "joystick") + ") Level " + CompletedLevelID,
				                                  "(Total Attempts: " + SaveDataManager.Instance.LevelInfo[CompletedLevelID].TotalAttempts + ") (Already Completed: " + WasCompleted + ")",
				                                  Reward);

				CoinsManager.Instance.GiveCoins(Reward);

				// The saved best only ever rises.
				if (StarsEarned > SaveDataManager.Instance.LevelInfo[CompletedLevelID].StarsUnlocked)
				{
					SaveDataManager.Instance.LevelInfo[CompletedLevelID].StarsUnlocked = StarsEarned;
				}

				SaveDataManager.Instance.LevelInfo[CompletedLevelID].TotalMoneyEarned += Reward;

				DisplayMoneyEarned.Instance.SetMoneyEarned(Reward);
				DisplayStarsUnlockedLabel.Instance.SetDisplayStarsUnlocked(NewStars, ReportScore);
				Display5StarsHint.Instance.UpdateMessage(FlightManager.Instance.BonusStarCollected, SaveDataManager.Instance.LevelInfo[CompletedLevelID].StarsUnlocked);
			}

			// Saved for every non-training completion, free flights included, since HasCompleted
			// changed.
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Level);

			// Re-calculate info
			GameManager.Instance.CalculateLoadedStars();
			StarAnimationHandler.Instance.UpdateStarAnimation();

			// Icons refresh after the save and the star recount, so locks and stars show this
			// completion.
			UpdateLevelList();
		} else {
			// End training
			GoogleAnalytics.Instance.LogEvent("Training Completed", "Plane " + PlaneManager.Instance.CurrentPlane);

			MessagePopupHandler.Instance.SetValues("Training complete!", "You've successfully completed training!\nGood luck with your new plane, pilot!", "Tap to continue!");

			// Marks training done for the current plane, read here before QuitLevel sets
			// CurrentPlane to -1.
			SaveDataManager.Instance.PlaneInfo[PlaneManager.Instance.CurrentPlane].HasCompletedTraining = true;
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Plane);

			QuitLevel();


			// If a briefing was open before training, plane selection reopens for that level;
			// otherwise level select opens.
			if (Instance.LastBriefLevel >= 0)
			{
				Instance.SetLevelState(PlayerLevelStates.PlaneSelection);

				Instance.SetActiveLevelID(Instance.LastBriefLevel);

				MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.PlaneSelect, true);
			} else {

				Instance.SetLevelState(PlayerLevelStates.Menu);

				MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.LevelSelect, true);
			}
		}
	}

	public bool HasEnteredAnyFreeFlight()
	{
		for (int i = 0; i < Levels.Count; i++)
		{
			if ((IsLevelFreeFlight(i) && SaveDataManager.Instance.LevelInfo[i].TotalAttempts > 0))
			{
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// Passed to LevelFailed, logged by its name and forwarded to the fail-reason and fail-tip
	/// displays.
	/// </summary>
	public enum FailureReason
	{
		Unknown,
		Crashed,
		TimeUp,
		OutOfBounds,
		JeepMissed,
		ShotDown
	}

	/// <summary>
	/// Held in memory only; it drives the every-third-fail interstitial, while the saved TotalFails
	/// keeps the lifetime count.
	/// </summary>
	public int TotalFailsThisSession
	{
		get;
		set;
	}

	public void SkipLevel(int LevelID)
	{
		// Marks the level completed without stars or money, which opens the next slot through
		// IsLevelLocked.
		SaveDataManager.Instance.LevelInfo[LevelID].HasCompleted = true;								// Complete
		SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Level);

		// Do we need to show a video/interstitial ad?
		if (GameManager.Instance.InterstitialWanted)
		{
			// An ad loads only for players with no purchases; the wanted flag clears either way.
			if (SaveDataManager.Instance.PlayerAnalytics.TotalMoneyPurchased <= 0)
			{
				AdMob_Manager.Instance.LoadInterstitial(true);
			}

			GameManager.Instance.InterstitialWanted = false;
		}

		Instance.QuitLevel();

		Instance.SetLevelState(PlayerLevelStates.Menu);
		MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.LevelSelect, true);
	}

	public void LevelFailed(FailureReason FailReason = FailureReason.Unknown)
	{
		// Acts only while Ingame, so once the state has moved to Fail, a second failure report in
		// the same run is ignored.
		if (	Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
		{
			return;
		}
		
		int FailedLevelID = ActiveLevelID;

		if (FailedLevelID >= 0)
		{
			GoogleAnalytics.Instance.LogEvent("Level Failed", "(" + (GameManager.Instance.ActiveControlMode == GameManager.ControlModes.Accelerometer ? "tilt" : "joystick") + ") (" + (FlightManager.Instance.HasMadeValidLandingTouchDown ? "touchdown true" : "touchdown false") + ") Level " + Instance.ActiveLevelID, FailReason.ToString());
		} else {
			GoogleAnalytics.Instance.LogEvent("Training Failed", "Plane " + PlaneManager.Instance.CurrentPlane);
		}

		GameManager.Instance.SetTopBarState(true);
		
		// Make sure all sounds have stopped playing that are related to being in the air.
		SoundManager.Instance.StopSound(SoundManager.SoundList.PullUpWarn);
		SoundManager.Instance.StopSound(SoundManager.SoundList.FireAlarm);
		SoundManager.Instance.StopSound(SoundManager.SoundList.ClockAlarm);
		SoundManager.Instance.StopSound(SoundManager.SoundList.Alarm1);
		SoundManager.Instance.StopSound(SoundManager.SoundList.Alarm2);
		SoundManager.Instance.StopSound(SoundManager.SoundList.TerrainWarn);

		// Turn off flight controls
		if (FlightManager.Instance != null)
		{
			FlightManager.Instance.IsControllable = false;
		}
		
		// Analytics ...
		TotalFailsThisSession ++;
		SaveDataManager.Instance.PlayerAnalytics.TotalFails ++;

		// Show an interstitial on every 3 fails
		if (TotalFailsThisSession > 0 && TotalFailsThisSession % 3 == 0)
		{
			GameManager.Instance.InterstitialWanted = true;
		}

		Instance.SetLevelState(PlayerLevelStates.Fail);

		// Failed training? (Force the user to complete)
		if (FailedLevelID < 0 && SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining == false)
		{
			// The training-fail screen shows only for a training run while plane 0 has not
			// finished training; any other fail gets the normal fail screen.
			MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.TrainingFail, true);
		} else {
			// Normal fail screen ...
			MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.Fail, true);
		}


		// Per-level fails are counted only for real levels, since training's -1 is not a LevelInfo
		// index.
		if (FailedLevelID >= 0)
		{
			SaveDataManager.Instance.LevelInfo[Instance.ActiveLevelID].TotalFails ++;
		}

		// Boss level ?
		if (IsLevelBossLevel(FailedLevelID) && SaveDataManager.Instance.LevelInfo[Instance.ActiveLevelID].TotalFails >= 5)
		{
			// How bout a popup asking if they wish to skip flight ...
			QuestionPopupManager.Instance.SetValues(
				"Skip this level?",
				"Having trouble completing this flight? Would you like to skip it?\n\n" +
				"[c][FF3333](You won't earn stars or money for skipping levels, but you can retry them at any time!)[-][/c]",
				QuestionPopupManager.QuestionTypes.AskSkipLevel, "Skip Level", "Keep Playing", false);
			
			// The skip offer appears on a boss level from its fifth fail onward. For training,
			// IsLevelBossLevel(-1) is false, so LevelInfo is never indexed with -1.
			GoogleAnalytics.Instance.LogEvent("Skip Level Stats", "Message Displayed", "Level " + FailedLevelID + " (" + SaveDataManager.Instance.PlayerAnalytics.TotalFails + " fails)");
		}

		SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);
		SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Level);		// Do this for free flight and normal levels
		
		DisplayShortFailureReason.Instance.SetShortFailReason(FailReason);
		DisplayFailTips.Instance.SetFailTipsReason(FailReason);

		// Refreshes the icons so the new attempt and fail counts show right away.
		UpdateLevelList();
	}
}
