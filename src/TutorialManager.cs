/*
 * Runs the in-game tutorial as a per-frame state machine chosen by the active plane's cockpit
 * type, the active level ID and an integer stage counter. Each frame, while the player is in game
 * and tutorials are not paused, Update finds the branch for the current stage. If IsTutorialActive
 * is false, it asks IngameNotificationsManager to display that stage's message and usually starts
 * a highlight tween group. Otherwise it polls flight, lever, camera, cargo or distance state and
 * removes the message once the requested action is seen. OnNotificationStarted and
 * OnNotificationRemoved flip IsTutorialActive, and the removal callback also advances the stage.
 */
using UnityEngine;

/// <summary>
/// A single scene object reached through the static Instance. ScreenTouchLock must be assigned in
/// the inspector, because Awake, ResetTutorials and several stages switch it without a null check.
/// </summary>
public class TutorialManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake; if more than one instance wakes, the last one to wake is the one other
	/// code reaches.
	/// </summary>
	public static TutorialManager Instance;
	/// <summary>
	/// Selects the case in Update's innermost switch for the current level. It rises by one in
	/// OnNotificationRemoved and in the Cessna intro skip, and only ResetTutorials puts it back to
	/// 0. A value past a level's last case matches no stage, so nothing is shown until a reset.
	/// </summary>
	private int TutorialStage = 0;
	/// <summary>
	/// While false, the current stage displays its prompt on every frame its show condition holds.
	/// While true, the stage polls its completion condition instead. Only the notification
	/// callbacks, OnChangeControls, ResetTutorials and the Cessna intro skip change it.
	/// </summary>
	private bool IsTutorialActive = false;
	/// <summary>
	/// Read only at the top of Update. Pausing freezes the stage and any on-screen message as they
	/// are, and ResetTutorials does not clear it.
	/// </summary>
	private bool IsTutorialsPaused = false;
	/// <summary>
	/// Set when the Cessna training flight reaches its engine-start stage, after which that
	/// flight's four text-only intro stages are skipped. ResetTutorials does not clear it, so the
	/// intro plays at most once for the life of this component.
	/// </summary>
	private bool HasPlayedInitialTutorialThisSession = false;
	/// <summary>
	/// Cached in Start. Update calls it without a null check, while OnChangeControls and
	/// ResetTutorials test it first.
	/// </summary>
	private IngameNotificationsManager INM;
	/// <summary>
	/// Activated while text-only intro notices are up and deactivated when a stage asks the player
	/// to touch a control.
	/// </summary>
	public GameObject ScreenTouchLock;

	/// <summary>
	/// Registers the singleton and hides the touch lock before any Start or Update of this
	/// component runs.
	/// </summary>
	private void Awake(){
		Instance = this;
		// Starting hidden means the lock is shown only by a stage that turns it on.
		ScreenTouchLock.SetActive(false);
	}
	
	// Use this for initialization
	private void Start () {
		// Read here rather than in Awake. For objects present at load, Unity runs every Awake
		// before any Start, so the notifications manager's own setup has already run.
		INM = IngameNotificationsManager.Instance;
	}

	/// <summary>
	/// Pausing does not change TutorialStage, IsTutorialActive or any on-screen message.
	/// ResumeTutorials therefore continues the same stage on the next frame.
	/// </summary>
	public void PauseTutorials(){
		IsTutorialsPaused = true;
	}

	/// <summary>
	/// The stage and message state were left as they were, so polling simply restarts where it
	/// stopped.
	/// </summary>
	public void ResumeTutorials(){
		IsTutorialsPaused = false;
	}

	/// <summary>
	/// Read-only touch flags. In this class the only writes to them are in ResetTutorials, where
	/// each is set back to false.
	/// </summary>
	public bool HasTouchedThrottle{ get; private set;}
	public bool HasTouchedJoystick{ get; private set;}
	public bool HasTouchedDoorLock{ get; private set;}
	public bool HasTouchedComs{ get; private set;}
	public bool HasTouchedWiper{ get; private set;}
	public bool HasTouchedSeatbelt{ get; private set;}
	public bool HasTouchedDrivingGear{ get; private set;}
	public bool HasTouchedLandingGear{ get; private set;}
	public bool HasTouchedCameraButtons{ get; private set;}
	public bool HasTouchedPauseButton{ get; private set;}
	public bool HasTouchedHelpButton{ get; private set;}

	/// <summary>
	/// The normal way a stage completes. Removal of a message in the Left or Right slot counts as
	/// finishing the current stage, whichever message it was; other positions are ignored. For
	/// example, with TutorialStage at 6 in the Cessna training, removing the throttle prompt makes
	/// it 7. On the next frame IsTutorialActive is false, so Update displays the speed prompt.
	/// </summary>
	public void OnNotificationRemoved(IngameNotificationsManager.MessagePosition Position){
		if (Position == IngameNotificationsManager.MessagePosition.Left ||
		    Position == IngameNotificationsManager.MessagePosition.Right) {
			// Incrementing before clearing the flag does not matter within this method. Update
			// sees both changes together on its next frame and displays the new stage's message.
			TutorialStage++;
			IsTutorialActive = false;
		}
	}
	
	/// <summary>
	/// Switches Update from the display branch to the polling branch of the current stage. It does
	/// not check which stage is running or which text was shown.
	/// </summary>
	public void OnNotificationStarted(IngameNotificationsManager.MessagePosition Position){
		if (Position == IngameNotificationsManager.MessagePosition.Left ||
		    Position == IngameNotificationsManager.MessagePosition.Right) {
			IsTutorialActive = true;
		}
	}
	
	/// <summary>
	/// Clears both tutorial slots and every tween group, then drops IsTutorialActive so the current
	/// stage is rebuilt on the next frame. Stages that branch on ActiveControlMode then pick the
	/// tilt or joystick text for the new setting. This method itself leaves TutorialStage
	/// unchanged.
	/// </summary>
	public void OnChangeControls(){
		IsTutorialActive = false;
		if (INM != null) {
			INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, false);
			INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, false);
			// Tweens are stopped as well as messages, so a highlight from the old control scheme
			// does not stay on screen.
			INM.StopAllTweenGroups();
		}
	}

	/// <summary>
	/// Returns to stage 0 of whatever level and cockpit are active. It also releases the touch lock
	/// and the throttle lever lock, clears both message slots and stops tweens.
	/// HasPlayedInitialTutorialThisSession and IsTutorialsPaused are kept as they were.
	/// </summary>
	public void ResetTutorials(){
		TutorialStage = 0;
		IsTutorialActive = false;
		HasTouchedThrottle = false;
		HasTouchedJoystick = false;
		HasTouchedDoorLock = false;
		HasTouchedComs = false;
		HasTouchedWiper = false;
		HasTouchedSeatbelt = false;
		HasTouchedDrivingGear = false;
		HasTouchedLandingGear = false;
		HasTouchedCameraButtons = false;
		HasTouchedPauseButton = false;
		// The touch lock is turned off here, so a reset during a text-only intro does not leave
		// the screen blocked until stage 0 turns it on again.
		HasTouchedHelpButton = false;
		ScreenTouchLock.SetActive(false);
		// Lever_3DNGUI may not exist in every scene, so its lock is released only when an instance
		// is present. This undoes the SetControlLock(true) that the SeaPlane training applies
		// before its water landing.
		if (Lever_3DNGUI.Instance != null) {
			Lever_3DNGUI.Instance.SetControlLock(false);
		}
		// The messages are cleared after the stage has been zeroed and IsTutorialActive lowered,
		// so the next qualifying Update displays stage 0.
		if (INM != null) {
			INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, false);
			INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, false);
			INM.StopAllTweenGroups();
		}
	}

	// Update is called once per frame
	private void Update () {
		// Polls only while the level state is Ingame and tutorials are not paused. The
		// LevelManager, PlaneManager, FlightManager, DistanceFromDest and Lever_3DNGUI instances
		// used below are dereferenced without null checks, so they must exist whenever a stage
		// that reads them runs.
		if (LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame && !IsTutorialsPaused) {
			// CurrentPlane indexes PlaneManager's Planes array. The same index is also used for
			// FlightHandlerList and for the plane name shown in some welcome texts.
			int ActivePlane = PlaneManager.Instance.CurrentPlane;
			// The cockpit type, not the plane index, selects the outer branch, so every plane with
			// the same cockpit reference shares one tutorial script.
			PlaneManager.CockpitReferences Cockpit = PlaneManager.Instance.Planes [ActivePlane].CockpitRef;
			// Level -1 holds the training flights; the other listed IDs carry level-specific
			// prompts, and unlisted IDs show nothing.
			int ActiveLevel = LevelManager.Instance.ActiveLevelID;
			// Each cockpit block ends in break, so exactly one cockpit branch runs per frame.
			// Cockpit types not listed here show no tutorial.
			switch (Cockpit) {
			// Cessna: level -1 runs a 24-stage training flight (stages 0 to 23) that ends with an
			// overshoot recovery, level 2 an eight-stage reversing lesson, and level 19 two
			// notices.
			case PlaneManager.CockpitReferences.Cessna:
				{
					// Level -1 is the training flight, as its welcome and closing texts state.
					switch (ActiveLevel) {
					case -1:
						// Stages 0 to 3 are text only, 4 to 8 cover start-up and takeoff, 9 to 19
						// cover the climb, cruise and landing, and 20 to 23 reverse back onto the
						// runway.
						switch (TutorialStage) {
						case 0:
							// The intro is skipped when it has already played this session or when
							// the active plane is not index 0. Each skipped stage costs one frame:
							// stage 0 becomes 1 now, 1 becomes 2 on the next frame, and so on
							// until stage 4, which is never skipped.
							if (HasPlayedInitialTutorialThisSession || ActivePlane != 0){
								TutorialStage++;
								IsTutorialActive = false;
								break;
							}
							// The intro messages have no removal branch in this code, so each of
							// these stages ends only through OnNotificationRemoved.
							if (!IsTutorialActive)
							{
								// The lock stays up through the text-only stages 0 to 3 and is
								// dropped at stage 4, when the player must tap the ignition.
								ScreenTouchLock.SetActive(true);
								INM.DisplayMessage("Pilot, welcome to [c][337733]Airplane Pilot Simulator[-][/c]!\n\nBefore flying solo we'll do a [c][FF0000]quick training flight[-][/c] to go over the basics.", IngameNotificationsManager.MessagePosition.Right, 9, int.MaxValue, true);
							}
							break;
						case 1:
							if (HasPlayedInitialTutorialThisSession || ActivePlane != 0){
								TutorialStage++;
								IsTutorialActive = false;
								break;
							}
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("You're playing as a pilot and [c][337733]can only see through the pilots eyes[-][/c]!\n\nThe cockpits are fitted with a [c][FF0000]screen displaying additional views but they'll be explained later[-][/c]!", IngameNotificationsManager.MessagePosition.Right, 10, int.MaxValue, true);
							}
							break;
						case 2:
							if (HasPlayedInitialTutorialThisSession || ActivePlane != 0){
								TutorialStage++;
								IsTutorialActive = false;
								break;
							}
							if (!IsTutorialActive)
							{
								// This stage runs only when ActivePlane is 0, so the name shown is
								// that of the plane at index 0.
								INM.DisplayMessage("We've given you a free [c][337733]"+PlaneManager.Instance.Planes[ActivePlane].PlaneName+"[-][/c] to get started.\n\nEarn cash from flights to [c][FF0000]buy more planes from the hangar[-][/c]!", IngameNotificationsManager.MessagePosition.Right, 9, int.MaxValue, true);
							}
							break;
						case 3:
							if (HasPlayedInitialTutorialThisSession || ActivePlane != 0){
								TutorialStage++;
								IsTutorialActive = false;
								break;
							}
							if (!IsTutorialActive)
							{
								// This is the last text-only intro stage; the next stage sets the
								// session flag and hands the screen back to the player.
								INM.DisplayMessage("You must [c][337733]complete this training flight to progress[-][/c]!\n\nFollow the instructions.", IngameNotificationsManager.MessagePosition.Right, 5, int.MaxValue, true);
							}
							break;
						case 4:
							// Stage 4 is the first stage that is never skipped, so setting the
							// flag here makes later Cessna training runs in the same session jump
							// straight to it.
							if (!IsTutorialActive)
							{
								HasPlayedInitialTutorialThisSession = true;
								// Unlocked every frame the prompt is not up. This is harmless once
								// unlocked and also covers a run that skipped the intro.
								ScreenTouchLock.SetActive(false);
								INM.DisplayMessage("Push the [c][FF0000]red ignition switch[-][/c] to start the engine!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								// The tween highlights the control the text names and is stopped
								// in the completion branch below.
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								// Completion for this stage is FlightManager reporting the engine
								// running; removing the Right message and its tween then lets
								// OnNotificationRemoved advance to the door stage.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTapEngineButton);
							}
							break;
						case 5:
							if (!IsTutorialActive)
							{
								// Door locking is checked through IsDoorLocked, which the other
								// cockpits also use for their door or cargo lock steps.
								INM.DisplayMessage("Flick the [c][FF0000]lock switch[-][/c] to Lock the cabin doors!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTapDoorLock);
							}
							else if (FlightManager.Instance.IsDoorLocked)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTapDoorLock);
							}
							break;
						case 6:
							if (!IsTutorialActive)
							{
								// The text asks for maximum throttle, but the check below accepts
								// less than full travel.
								INM.DisplayMessage("Drag the [c][FF0000]throttle lever[-][/c] to maximum to begin moving!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.7f)
							{
								// The throttle counts as maximum from 70% of lever travel:
								// PercentMovement.y of 0.7 passes, 0.69 does not.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleUp);
							}
							break;

						case 7:
							if (!IsTutorialActive)
							{
								// The speed prompt waits for a ratio, not an absolute speed, so
								// one threshold serves every plane config.
								INM.DisplayMessage("Wait for the plane [c][ff0000]speedometer[-][/c] to reach the yellow zone!\n\n[c][337733][i]Plane has enough speed for takeoff when in this zone[/i][-][/c]", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSpeedometerYellowZone);
							}
							else if (FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed/FlightManager.Instance.GetActivePlaneConfig().MaxSpeed >= 0.4f)
							{
								// Reached when PlaneSpeed divided by the active config's MaxSpeed
								// is at least 0.4. For example, a MaxSpeed of 150 needs a
								// PlaneSpeed of 60 or more.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSpeedometerYellowZone);
							}
							break;
						case 8:
							// The same stage uses the tilt text and TiltBack tween for
							// Accelerometer, and the joystick text and PullBack tween for Buttons
							// or any other mode. OnChangeControls clears the prompt so that a
							// change of mode during this stage shows the matching variant.
							switch (GameManager.Instance.ActiveControlMode)
							{
							case GameManager.ControlModes.Accelerometer:
								if (!IsTutorialActive)
								{
									// Left-slot prompt. Takeoff guidance sits on the left and
									// throttle guidance on the right, and either side's removal
									// advances the stage.
									INM.DisplayMessage("[c][FF0000]Tilt[-][/c] your device back to lift off.\n\n[c][337733][i]You can switch between tilt or the on-screen joystick via the options![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTiltBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									// Completion is only leaving the ground; no speed or pitch is
									// checked.
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTiltBackControls);
								}
								break;
							case GameManager.ControlModes.Buttons:
							default:
								if (!IsTutorialActive)
								{
									// Buttons and unknown control modes fall through to the
									// joystick wording.
									INM.DisplayMessage("Pull the [c][FF0000]joystick[-][/c] down to lift off.\n\n[c][337733][i]You can switch between tilt or the on-screen joystick via the options![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaPullBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaPullBackControls);
								}
								break;
							}
							break;
						case 9:
							// Within 5000 of the destination by PlaneDistanceNoY, the climb prompt
							// is removed whatever the altitude, so a plane already near the field
							// is not held here. Farther out, it ends once GetPublicAltitude
							// reports 1000 or more.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaGPSArrow);
							}else{
								// The climb text depends on the control mode, but the same GPS
								// arrow tween is started in both variants.
								if (!IsTutorialActive)
								{
									switch (GameManager.Instance.ActiveControlMode)
									{
									case GameManager.ControlModes.Accelerometer:
										INM.DisplayMessage("[c][FF0000]Tilt[-][/c] back until you reach a safe altitude of [c][FF0000]1000FT[-][/c]!\n\n[c][337733][i]This cockpit has an altimeter dial and a digital altitude below the GPS![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);

										break;
									case GameManager.ControlModes.Buttons:
									default:
										INM.DisplayMessage("Pull the [c][FF0000]joystick[-][/c] down until you reach a safe altitude of [c][FF0000]1000FT[-][/c]!\n\n[c][337733][i]This cockpit has an altimeter dial and a digital altitude below the GPS![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
										break;
									}
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaGPSArrow);
								}
								else if (FlightManager.Instance.GetPublicAltitude() >= 1000f)
								{
									// Exactly 1000 satisfies the check, since the comparison is
									// greater-or-equal.
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaGPSArrow);
								}
							}
							break;
						case 10:
							// The distance cut-offs shrink stage by stage as the plane nears the
							// field: this stage ends inside 11000, and later prompts appear below
							// 10000, 7000, 5000, 3000, 2250 and 2000.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 11000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideLandingGearUp);
							}else{
								if (!IsTutorialActive)
								{
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaGPSArrow);
									// Shown only while more than 11000 from the destination, and
									// cleared as soon as the gear reports up.
									INM.DisplayMessage("Raise the [c][FF0000]landing gear[-][/c] or the plane speed will be impacted!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideLandingGearUp);
								}
								else if (!FlightManager.Instance.IsLandingGearDown)
								{
									// Gear up is read as IsLandingGearDown being false.
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideLandingGearUp);
								}
							}
							break;
						case 11:
							if (!IsTutorialActive)
							{
								// This stage has no completion branch; it displays once and then
								// waits for OnNotificationRemoved.
								INM.DisplayMessage("Follow the [c][FF0000]GPS arrow[-][/c] to your destination!", IngameNotificationsManager.MessagePosition.Left, 2, int.MaxValue, false);
								// The GPS tween is started with false as its second argument, as
								// the other follow-the-arrow stages do, and this stage does not
								// stop it.
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaGPSArrow, false);
							}
							break;
						case 12:
							if (!IsTutorialActive)
							{
								// Nothing appears until PlaneDistanceNoY falls below 10000, so the
								// stage can sit idle through a long cruise.
								if (DistanceFromDest.Instance.PlaneDistanceNoY < 10000f)
								{
									INM.DisplayMessage("Try keep your [c][FF0000]altitude[-][/c] at about [c][FF0000]1000FT[-][/c] for now!\n\n[c][337733][i]Landing from a high altitude can be difficult as pitching down will increase the plane speed![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								}
							}
							else if (DistanceFromDest.Instance.PlaneDistanceNoY < 7500f || (FlightManager.Instance.GetPublicAltitude() < 1100 && FlightManager.Instance.GetPublicAltitude() > 900 ))
							{
								// Removed when within 7500 or when altitude lies strictly between
								// 900 and 1100. At 1000 the message goes on the next frame it is
								// polled, while at exactly 900 or 1100 it stays until the distance
								// check fires.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							break;
						case 13:
							if (!IsTutorialActive)
							{
								// Shown below 7000 of the destination.
								if (DistanceFromDest.Instance.PlaneDistanceNoY < 7000f){
									INM.DisplayMessage("The [c][FF0000]landing strip lights[-][/c] can be seen in the distance!\n\n[c][337733]Align the plane with the runway[-][/c] so you don't need to make any last minute turns.", IngameNotificationsManager.MessagePosition.Left, 5, int.MaxValue, false);
								}
							}
							else if (DistanceFromDest.Instance.PlaneDistanceNoY < 5500f)
							{
								// Removed below 5500, so this notice covers at most the 1500 units
								// between its show and remove distances unless it is removed
								// earlier.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							break;
						case 14:
							// Inside 3500 any Left message is removed outright. Between 5000 and
							// 3500 the descent prompt shows and is taken down as soon as the
							// landing gear reports down, so lowering the gear early also ends it.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 3500f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}else{
								if (!IsTutorialActive)
								{
									if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
									{
										// Displayed only between 5000 and 3500, because the outer
										// test has already handled anything closer.
										INM.DisplayMessage("[c][FF0000]Reduce altitude[-][/c] to approximately [c][FF0000]700FT[-][/c] to prepare for landing!\n\n[c][337733][i]Keep clear of terrain and the water![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									}
								}
								else if (FlightManager.Instance.IsLandingGearDown)
								{
									// This stage checks the gear rather than altitude for
									// completion; altitude is not read here.
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								}
							}
							break;
						case 15:
							if (!IsTutorialActive)
							{
								// The gear prompt appears only below 3000 and ends when the gear
								// reports down. Unlike the stages around it, there is no distance
								// fallback, so the stage waits on the gear.
								if (DistanceFromDest.Instance.PlaneDistanceNoY < 3000f)
								{
									INM.DisplayMessage("Approaching the island! [c][FF0000]Lower your landing gear[-][/c] now!\n\n[c][337733][i]The landing gear will absorb hard ground landings[-] [FF0000](within reason)[-][/i][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideLandingGearDown);
								}
							}
							else if (FlightManager.Instance.IsLandingGearDown)
							{
								// The tween started with the prompt is stopped here with it.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideLandingGearDown);
							}
							break;
						case 16:
							if (!IsTutorialActive)
							{
								// Shown below 2250 on the Right slot, where throttle prompts live.
								if (DistanceFromDest.Instance.PlaneDistanceNoY < 2250f)
								{
									INM.DisplayMessage("[c][FF0000]Lower the throttle[-][/c] to slow the plane!\n\n[c][337733][i]Approach too fast and you'll hit the ground too hard or overshoot the landing strip![/i][-][/c]", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleDown);
								}
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.05f)
							{
								// The throttle must fall below 5% of travel to clear this prompt,
								// stricter than the 10% the other cockpits use for the same step.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleDown);
							}
							break;
						case 17:
							// The display is gated on both IsTutorialActive and a distance below
							// 2000 in one test. There is no completion branch, so the stage ends
							// only when the message is removed elsewhere.
							if (!IsTutorialActive && DistanceFromDest.Instance.PlaneDistanceNoY < 2000f)
							{
								INM.DisplayMessage("[c][FF0000]Reduce altitude[-][/c] and [c][FF0000]gently land[-][/c] on the landing strip!\n\n[c][337733][i]Reducing altitude too slow may overshoot or too fast could damage the plane![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 6, int.MaxValue, false);
							}
							break;
						case 18:
							// The landing-zone check comes before the display branch, so a
							// touchdown inside the zone removes any Left message without the
							// missed-zone notice appearing.
							if (FlightManager.Instance.IsInLandingZone)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							// Only a plane on the ground outside the landing zone gets the
							// Right-side missed-zone message.
							if (!IsTutorialActive)
							{
								if (FlightManager.Instance.IsOnGround && !FlightManager.Instance.IsInLandingZone)
								{
									INM.DisplayMessage("You [c][FF0000]missed the landing zone[-][/c]! \n\n[c][337733]Slowly increase throttle and taxi the plane on to the marked runway![-][/c]", IngameNotificationsManager.MessagePosition.Right, 5, int.MaxValue, false);
								}
							}
							else if (FlightManager.Instance.IsInLandingZone)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							break;
						case 19:
							// A plane grounded outside the zone has its Left message removed,
							// which moves it on toward the overshoot stages.
							if (FlightManager.Instance.IsOnGround && !FlightManager.Instance.IsInLandingZone)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							if (!IsTutorialActive)
							{
								// The stop prompt needs the plane on the ground and inside the
								// landing zone.
								if (FlightManager.Instance.IsOnGround && FlightManager.Instance.IsInLandingZone)
								{
									INM.DisplayMessage("Bring the plane to a [c][FF0000]stop on the runway[-][/c] to complete your training.", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								}
							}
							else if (!FlightManager.Instance.IsControllable)
							{
								// Stopping is detected as FlightManager reporting the plane no
								// longer controllable, not by reading a speed.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							break;
						case 20:
							if (!IsTutorialActive)
							{
								// Turns the touch lock on for every frame this stage has no
								// message. The overshoot notice itself appears only while grounded
								// outside the landing zone.
								ScreenTouchLock.SetActive(true);
								if (FlightManager.Instance.IsOnGround && !FlightManager.Instance.IsInLandingZone)
								{
									INM.DisplayMessage("You [c][FF0000]overshot the runway[-][/c]!\n\n[c][337733][i]We need to Reverse the plane back into position on the runway![/i][-][/c]", IngameNotificationsManager.MessagePosition.Right, 5, int.MaxValue, true);
								}
							}
							break;
						case 21:
							if (!IsTutorialActive)
							{
								// The lock is released because the recovery steps need the
								// driving-gear slider.
								ScreenTouchLock.SetActive(false);
								INM.DisplayMessage("Set the plane into the [c][FF0000]reverse driving gear[-][/c]!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideDrivingGearReverse);
							}
							else if (!FlightManager.Instance.IsDrivingGearForward)
							{
								// Reverse is detected as IsDrivingGearForward being false.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideDrivingGearReverse);
							}
							break;
						case 22:
							if (!IsTutorialActive)
							{
								// Unlike the takeoff throttle stage, completion here depends on
								// position rather than lever travel.
								INM.DisplayMessage("Slowly [c][FF0000]increase throttle[-][/c] to start rolling backwards!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleUp);
							}
							else if(FlightManager.Instance.IsInLandingZone)
							{
								// Cleared once the plane is back inside the landing zone, whatever
								// the throttle setting.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleUp);
							}
							break;
						case 23:
							if (!IsTutorialActive)
							{
								// Shown after the plane re-enters the zone, asking for idle
								// throttle.
								INM.DisplayMessage("You're back on the runway!\n\n[c][FF0000]Reduce throttle[-][/c] to 0% now!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleDown);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.05f)
							{
								// Idle means under 5% of lever travel, the same cut-off as the
								// Cessna approach stage.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleDown);
							}
							break;
						// Stages past 23 land here, and the training flight shows nothing more.
						default:
							break;
						}
						break;
					// Level 2 teaches reversing onto the runway: a notice under the touch lock,
					// then engine, door lock, rear camera, reverse gear, throttle up, throttle
					// down and forward gear.
					case 2:

						// This level's stage numbers restart at 0 and share TutorialStage with
						// every other level, so it must begin from a reset counter.
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								// Text-only opener; the lock comes off at stage 1, when the engine
								// must be started.
								ScreenTouchLock.SetActive(true);
								INM.DisplayMessage("Pilot you'll need to [c][FF0000]reverse the plane[-][/c] onto the runway!", IngameNotificationsManager.MessagePosition.Right, 4f, int.MaxValue, true);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								// The engine and door steps repeat the training flight's checks
								// with this level's own stage numbers.
								ScreenTouchLock.SetActive(false);
								INM.DisplayMessage("First, start the [c][FF0000]plane engine[-][/c] so we can move the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTapEngineButton);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								// Door locking uses the same IsDoorLocked completion as the
								// training flight.
								INM.DisplayMessage("Flick the [c][FF0000]lock switch[-][/c] to Lock the cabin doors!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTapDoorLock);
							}
							else if (FlightManager.Instance.IsDoorLocked)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaTapDoorLock);
							}
							break;
						case 3:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								// The camera prompt uses the Left slot so the Right slot stays
								// free for the throttle steps that follow.
								INM.DisplayMessage("Change the [c][FF0000]cockpit camera view to angle 2[-][/c] so we can view behind the plane!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaCameraButtons);
							}
							else if (FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().ActiveCameraID == 1)
							{
								// The check accepts ActiveCameraID 1 for what the prompt calls
								// angle 2.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaCameraButtons);
							}
							break;
						case 4:
							if (!IsTutorialActive)
							{
								// The same reverse-gear detection as the training flight:
								// IsDrivingGearForward turning false.
								INM.DisplayMessage("Set the plane into the [c][FF0000]reverse driving gear[-][/c]!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideDrivingGearReverse);
							}
							else if (!FlightManager.Instance.IsDrivingGearForward)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideDrivingGearReverse);
							}
							break;
						case 5:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Slowly [c][FF0000]increase throttle[-][/c] to start rolling backwards!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.5f)
							{
								// Reversing needs only half of lever travel (0.5), lower than the
								// 0.7 asked for a takeoff run.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleUp);
							}
							break;
						case 6:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("When you're on the runway [c][FF0000]reduce throttle to 0%[-][/c] to stop the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleDown);
							}
							else if (Lever_3DNGUI.Instance != null && Lever_3DNGUI.Instance.PercentMovement.y < 0.05f)
							{
								// This is the only stage in the Update code that checks
								// Lever_3DNGUI.Instance for null before reading the lever.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaThrottleDown);
							}
							break;
						case 7:
							if (!IsTutorialActive)
							{
								// Forward gear is the last step; afterwards the stage counter runs
								// past the end and this level shows nothing more.
								INM.DisplayMessage("Now set the [c][FF0000]driving gear[-][/c] back into [c][FF0000]forward gear[-][/c] to takeoff as usual!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideDrivingGearForward);
							}
							else if (FlightManager.Instance.IsDrivingGearForward)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.CessnaSlideDrivingGearForward);
							}
							break;
						default:
							break;
						}
						break;
					// Level 19 has two notices and no interactive stages. Once both are removed,
					// TutorialStage is 2 and nothing further matches.
					case 19:
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								// Neither notice has a completion branch; both wait on
								// OnNotificationRemoved.
								INM.DisplayMessage("Pilot for the event we've tweaked your roll controller so your [c][FF0000]Cezzna can roll a full 360 degrees[-][/c]!", IngameNotificationsManager.MessagePosition.Right, 6, int.MaxValue, true);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("If you're planning any rolls then make sure you have [c][FF0000]high altitude[-][/c] so you can stay clear of the ocean!", IngameNotificationsManager.MessagePosition.Right, 6, int.MaxValue, true);
							}
							break;
						}
						break;
					default:
						break;
					}
					break;
				}
			// Default cockpit: a 12-stage training flight (stages 0 to 11), a seven-stage
			// reversing lesson without a door step, and level 24 with three mission notices.
			case PlaneManager.CockpitReferences.Default:{
					switch (ActiveLevel)
					{
					case -1:
						switch (TutorialStage) {
						case 0:
							// Unlike the Cessna intro, this welcome has no skip condition, so
							// every Default training run shows it.
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(true);
								// The plane name comes from the active plane's entry, so planes
								// sharing this cockpit each get their own name.
								INM.DisplayMessage("Welcome to the [c][337733]"+ PlaneManager.Instance.Planes[ActivePlane].PlaneName +"[-][/c] training flight!\n\nWe'll go over the basics of the controls and features of this plane.", IngameNotificationsManager.MessagePosition.Right, 2f, int.MaxValue, true);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("You can replay the tutorial for this plane at any time by [c][FF0000]tapping the '?' button[-][/c] or via the [c][337733]pause menu[-][/c]!", IngameNotificationsManager.MessagePosition.Right, 4, int.MaxValue, true);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								// The lock comes off on the first stage that needs a control.
								ScreenTouchLock.SetActive(false);
								INM.DisplayMessage("Push the [c][FF0000]red ignition switch[-][/c] to start the engine!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultTapEngineButton);
							}
							break;

						case 3:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Flick the [c][FF0000]lock switch[-][/c] to Lock the cabin doors!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultTapDoorLock);
							}
							else if (FlightManager.Instance.IsDoorLocked)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultTapDoorLock);
							}
							break;

						case 4:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Drag the [c][FF0000]throttle lever[-][/c] to maximum to begin moving!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.7f)
							{
								// This uses the same 0.7 cut-off for maximum throttle as the
								// Cessna flight.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultThrottleUp);
							}
							break;
						case 5:
							// The liftoff stage branches on control mode in the same way as the
							// Cessna version, using the Default tween groups.
							switch (GameManager.Instance.ActiveControlMode)
							{
							case GameManager.ControlModes.Accelerometer:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("[c][FF0000]Tilt[-][/c] your device back to lift off.\n\n[c][337733][i]You can switch between tilt or the on-screen joystick via the options![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultTiltBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultTiltBackControls);
								}
								break;
							case GameManager.ControlModes.Buttons:
							default:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("Pull the [c][FF0000]joystick[-][/c] down to lift off.\n\n[c][337733][i]You can switch between tilt or the on-screen joystick via the options![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultPullBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultPullBackControls);
								}
								break;
							}
							break;
						case 6:
							// Climb to 1000 with a 5000-unit distance fallback, as in the Cessna
							// flight.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultGPSArrow);
							}else{
								if (!IsTutorialActive)
								{
									switch (GameManager.Instance.ActiveControlMode)
									{
									case GameManager.ControlModes.Accelerometer:
										INM.DisplayMessage("[c][FF0000]Tilt[-][/c] back until you reach a safe altitude of [c][FF0000]1000FT[-][/c]!\n\n[c][337733][i]This cockpit has an altimeter dial and a digital altitude below the GPS![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
										break;
									case GameManager.ControlModes.Buttons:
									default:
										INM.DisplayMessage("Pull the [c][FF0000]joystick[-][/c] down until you reach a safe altitude of [c][FF0000]1000FT[-][/c]!\n\n[c][337733][i]This cockpit has an altimeter dial and a digital altitude below the GPS![/i][-][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
										break;
									}
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultGPSArrow);
								}
								else if (FlightManager.Instance.GetPublicAltitude() >= 1000f)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultGPSArrow);
								}
							}
							break;
						case 7:
							// Here the gear-up prompt is dropped inside 5000, the same radius as
							// the climb stage, rather than the 11000 of the Cessna flight.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideLandingGearUp);
							}else{
								if (!IsTutorialActive)
								{
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultGPSArrow);
									INM.DisplayMessage("Raise the [c][FF0000]landing gear[-][/c] or the plane speed will be impacted!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideLandingGearUp);
								}
								else if (!FlightManager.Instance.IsLandingGearDown)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideLandingGearUp);
								}
							}
							break;
						case 8:
							if (!IsTutorialActive)
							{
								// Informational: no completion branch, and the arrow tween keeps
								// running after the message.
								INM.DisplayMessage("Follow the [c][FF0000]GPS arrow[-][/c] to your destination!", IngameNotificationsManager.MessagePosition.Left, 5, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultGPSArrow, false);
							}
							break;
						case 9:
							// Below 2250 the gear prompt is removed whatever the gear state. It is
							// offered only between 3000 and 2250, and clears early if the gear is
							// lowered.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 2250f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideLandingGearDown);
							}else{
								if (!IsTutorialActive)
								{
									// With no message up and the plane still beyond 3000, nothing
									// is shown and the stage waits.
									if (DistanceFromDest.Instance.PlaneDistanceNoY < 3000f)
									{
										INM.DisplayMessage("Approaching the island! [c][FF0000]Lower your landing gear[-][/c] now!\n\n[c][337733][i]The landing gear will absorb hard ground landings[-] [FF0000](within reason)[-][/i][/c]", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
										INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideLandingGearDown);
									}
								}
								else if (FlightManager.Instance.IsLandingGearDown)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideLandingGearDown);
								}
							}
							break;
						case 10:
							if (!IsTutorialActive)
							{
								// The throttle prompt waits until the plane is within 2250.
								if (DistanceFromDest.Instance.PlaneDistanceNoY < 2250f)
								{
									INM.DisplayMessage("[c][FF0000]Lower the throttle[-][/c] to slow the plane!\n\n[c][337733][i]Approach too fast and you'll hit the ground too hard or overshoot the landing strip![/i][-][/c]", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultThrottleDown);
								}
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.1f)
							{
								// The throttle counts as lowered under 10% of travel, looser than
								// the Cessna's 5%.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultThrottleDown);
							}
							break;
						case 11:
							if (!IsTutorialActive)
							{
								// Only a grounded plane gets the stop prompt; this cockpit's
								// flight does not check the landing zone.
								if (FlightManager.Instance.IsOnGround)
								{
									INM.DisplayMessage("Bring the plane to a [c][FF0000]stop on the runway[-][/c] to complete your training.", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								}
							}
							else if (!FlightManager.Instance.IsControllable)
							{
								// As in the Cessna flight, stopping is detected by FlightManager
								// reporting the plane no longer controllable.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							break;
						default:
							break;
						}
						break;
					case 2:
						// Reversing lesson: notice, engine, rear camera, reverse gear, throttle
						// up, throttle down, forward gear.
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								// The lock is held only for the opening notice.
								ScreenTouchLock.SetActive(true);
								INM.DisplayMessage("Pilot you'll need to [c][FF0000]reverse the plane[-][/c] onto the runway!", IngameNotificationsManager.MessagePosition.Right, 4f, int.MaxValue, false);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								INM.DisplayMessage("First, start the [c][FF0000]plane engine[-][/c] so we can move the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultTapEngineButton);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								// The check below accepts ActiveCameraID 1 for the prompt's camera
								// 2.
								INM.DisplayMessage("Switch to [c][FF0000]cockpit camera 2[-][/c] so we can view behind the plane!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultCameraButtons);
							}
							else if (FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().ActiveCameraID == 1)
							{
								// Removing the Left message ends the camera step; the reverse-gear
								// prompt then takes the same slot.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultCameraButtons);
							}
							break;
						case 3:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Set the plane into the [c][FF0000]reverse driving gear[-][/c]!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideDrivingGearReverse);
							}
							else if (!FlightManager.Instance.IsDrivingGearForward)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideDrivingGearReverse);
							}
							break;
						case 4:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Slowly [c][FF0000]increase throttle[-][/c] to start rolling backwards!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.5f)
							{
								// As in the Cessna lesson, half throttle is enough to start
								// reversing.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultThrottleUp);
							}
							break;
						case 5:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Once you're on the runway [c][FF0000]lower throttle to 0%[-][/c] to stop the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultThrottleDown);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.05f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultThrottleDown);
							}
							break;
						case 6:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Now set the [c][FF0000]driving gear[-][/c] back into [c][FF0000]forward gear[-][/c] to takeoff as usual!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideDrivingGearForward);
							}
							else if (FlightManager.Instance.IsDrivingGearForward)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultSlideDrivingGearForward);
							}
							break;
						default:
							break;
						}
						break;
					// Level 24 has three notices with no completion checks. They advance only
					// through OnNotificationRemoved, and the stage then runs past the last case.
					case 24:
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								// Sent with false as its last argument, like the other two notices
								// in this level.
								INM.DisplayMessage("Pilot you've been asked to [c][FF0000]transport the president to SeaGrove Island[-][/c]! However you must stick to strict altitudes throughout the flight!", IngameNotificationsManager.MessagePosition.Right, 9, int.MaxValue, false);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Terrorists are [c][FF0000]firing missiles at the plane[-][/c] and you must be [c][FF0000]within 1000FT[-][/c] of the target altitude to avoid impact!", IngameNotificationsManager.MessagePosition.Right, 9, int.MaxValue, false);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("You'll be given a [c][FF0000]target altitude and a timer[-][/c] once you're under attack, good luck pilot.", IngameNotificationsManager.MessagePosition.Right, 7, int.MaxValue, false);
							}
							break;
						}
						break;
					default:
						break;
					}
					break;
				}
			// Beluga training (stages 0 to 15) adds a cargo section. The player closes the cargo
			// door, later reopens it, triggers a drop through JeepDropManager and reads a closing
			// notice.
			case PlaneManager.CockpitReferences.Beluga:
				{
					switch (ActiveLevel)
					{
					case -1:
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								// This welcome has no skip condition, like the other non-Cessna
								// cockpits.
								ScreenTouchLock.SetActive(true);
								INM.DisplayMessage("Welcome to the "+ PlaneManager.Instance.Planes[ActivePlane].PlaneName +" training flight!", IngameNotificationsManager.MessagePosition.Right, 2f, int.MaxValue, true);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Complete this quick training flight to use this plane!", IngameNotificationsManager.MessagePosition.Right, 4, int.MaxValue, true);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								// The lock is released as the player is asked to start the engine.
								INM.DisplayMessage("When ready push the ignition to start the engine", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapEngineButton);
							}
							break;
						case 3:
							if (!IsTutorialActive)
							{
								// Closing the cargo door is confirmed through IsDoorLocked, the
								// flag the other cockpits use for cabin doors.
								INM.DisplayMessage("Close the cargo door", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapCargoLockButton);
							}
							else if (FlightManager.Instance.IsDoorLocked)
							{
								// The cargo-lock tween is started again at stage 9, when the door
								// must be reopened.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapCargoLockButton);
							}
							break;
						case 4:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Increase throttle to maximum", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.7f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaThrottleUp);
							}
							break;
						case 5:
							switch (GameManager.Instance.ActiveControlMode)
							{
							case GameManager.ControlModes.Accelerometer:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("Tilt your device back to lift off", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTiltBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTiltBackControls);
								}
								break;
							case GameManager.ControlModes.Buttons:
							default:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("Pull the joystick down to lift off", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaPullBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaPullBackControls);
								}
								break;
							}
							break;
						case 6:
							// Climb stage with the usual 5000 distance fallback and 1000 altitude
							// target; no tween is started in this cockpit.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaGPSArrow);
							}else{
								if (!IsTutorialActive)
								{
									switch (GameManager.Instance.ActiveControlMode)
									{
									case GameManager.ControlModes.Accelerometer:
										// The text differs by control mode, while completion is
										// the same altitude test.
										INM.DisplayMessage("Tilt back until you reach a safe altitude of 1000FT", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
										break;
									case GameManager.ControlModes.Buttons:
									default:
										INM.DisplayMessage("Pull down until you reach a safe altitude of 1000FT", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
										break;
									}
								}
								else if (FlightManager.Instance.GetPublicAltitude() >= 1000f)
								{
									// At 1000 or above the prompt is removed.
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								}
							}
							break;
						case 7:
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapLandingGear);
							}else{
								if (!IsTutorialActive)
								{
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.DefaultGPSArrow);
									INM.DisplayMessage("Raise the landing gear or the plane speed will be impacted", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapLandingGear);
								}
								else if (!FlightManager.Instance.IsLandingGearDown)
								{
									// Gear up, read as IsLandingGearDown false, ends the stage
									// when farther than 5000 out.
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapLandingGear);
								}
							}
							break;
						case 8:
							if (!IsTutorialActive)
							{
								// Informational notice pointing at the cargo readout; it has no
								// completion branch.
								INM.DisplayMessage("Your cargo information is shown here!", IngameNotificationsManager.MessagePosition.Left, 5, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaPointRemainingCargo, false);
							}
							break;
						case 9:
							if (!IsTutorialActive)
							{
								// The door closed at stage 3 must now be opened.
								INM.DisplayMessage("To drop cargo you first need to open the cargo door", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapCargoLockButton);
							}
							else if (!FlightManager.Instance.IsDoorLocked)
							{
								// Reopening is detected as IsDoorLocked turning false, the reverse
								// of the stage 3 check.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapCargoLockButton);
							}
							break;
						case 10:
							if (!IsTutorialActive)
							{
								// The drop prompt follows the door stage, so the door is already
								// open when it appears.
								INM.DisplayMessage("Now tap the cargo release button to start the drop!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapJeepDropButton);
							}
							else if (JeepDropManager.Instance.IsJeepDropping)
							{
								// The stage ends as soon as JeepDropManager reports a drop in
								// progress; its outcome is not checked.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapJeepDropButton);
							}
							break;
						case 11:
							if (!IsTutorialActive)
							{
								// Text only, waiting for removal.
								INM.DisplayMessage("As this is training there was no specific drop zone but in a real mission you need to drop the cargo at the right time!", IngameNotificationsManager.MessagePosition.Right, 7, int.MaxValue, false);
							}
							break;
						case 12:
							if (!IsTutorialActive)
							{
								// The follow-arrow step comes after the cargo drop in this flight.
								INM.DisplayMessage("Follow the GPS arrow to your destination", IngameNotificationsManager.MessagePosition.Left, 5, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaGPSArrow, false);
							}
							break;
						case 13:
							// Gear-down window between 3000 and 2250, with forced removal inside
							// 2250, as in the Default flight.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 2250f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapLandingGear);
							}else{
								if (!IsTutorialActive)
								{
									if (DistanceFromDest.Instance.PlaneDistanceNoY < 3000f)
									{
										INM.DisplayMessage("You're approaching the island, lower your landing gear now!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
										INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapLandingGear);
									}
								}
								else if (FlightManager.Instance.IsLandingGearDown)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapLandingGear);
								}
							}
							break;
						case 14:
							if (!IsTutorialActive)
							{
								// The throttle prompt is shown within 2250 of the destination.
								if (DistanceFromDest.Instance.PlaneDistanceNoY < 2250f)
								{
									INM.DisplayMessage("Lower your throttle, approach too quick and you might hit the ground too hard or overshoot the landing strip!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaThrottleDown);
								}
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.1f)
							{
								// Cleared under 10% of lever travel.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaThrottleDown);
							}
							break;
							
						case 15:
							if (!IsTutorialActive)
							{
								// The stop prompt needs only IsOnGround, not the landing zone.
								if (FlightManager.Instance.IsOnGround)
								{
									INM.DisplayMessage("Bring the plane to a stop on the runway to complete your training.", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								}
							}
							else if (!FlightManager.Instance.IsControllable)
							{
								// Ends when the plane is no longer controllable.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							break;
						default:
							break;
						}
						break;
					// Beluga reversing lesson: notice, engine, camera, reverse, throttle up,
					// throttle down, forward. Both gear steps use the BelugaTapDrivingGear tween.
					case 2:
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(true);
								INM.DisplayMessage("Pilot you'll need to [c][FF0000]reverse the plane[-][/c] onto the runway!", IngameNotificationsManager.MessagePosition.Right, 4f, int.MaxValue, false);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								INM.DisplayMessage("First, start the [c][FF0000]plane engine[-][/c] so we can move the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapEngineButton);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								// The check below accepts ActiveCameraID 1, which this prompt
								// calls camera 1.
								INM.DisplayMessage("Switch to [c][FF0000]cockpit camera 1[-][/c] so we can view behind the plane!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaSwitchCameraView);
							}
							else if (FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().ActiveCameraID == 1)
							{
								// The Left slot is cleared so the next prompt, reverse gear, can
								// use it.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaSwitchCameraView);
							}
							break;

						case 3:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Set the plane into the [c][FF0000]reverse driving gear[-][/c]!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
								// The same tween is used for the reverse step here and the forward
								// step at stage 6.
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapDrivingGear);
							}
							else if (!FlightManager.Instance.IsDrivingGearForward)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapDrivingGear);
							}
							break;
						case 4:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Slowly [c][FF0000]increase throttle[-][/c] to start rolling backwards!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.5f)
							{
								// Half of lever travel ends the reversing throttle step.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaThrottleUp);
							}
							break;
						case 5:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Once you're on the runway [c][FF0000]lower throttle to 0%[-][/c] to stop the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaThrottleDown);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.05f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaThrottleDown);
							}
							break;
						case 6:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Now set the [c][FF0000]driving gear[-][/c] back into [c][FF0000]forward gear[-][/c] to takeoff as usual!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapDrivingGear);
							}
							else if (FlightManager.Instance.IsDrivingGearForward)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.BelugaTapDrivingGear);
							}
							break;
						default:
							break;
						}
						break;
					default:
						break;
					}
					break;
				}
			// Airbus training follows the Default flight step for step (stages 0 to 11) with
			// Airbus tween groups and shorter texts. Level 2 is the seven-stage reversing lesson.
			case PlaneManager.CockpitReferences.Airbus:
				{
					switch (ActiveLevel)
					{
					case -1:
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(true);
								// The welcome shows the active plane's name, under the touch lock.
								INM.DisplayMessage("Welcome to the "+ PlaneManager.Instance.Planes[ActivePlane].PlaneName +" training flight!", IngameNotificationsManager.MessagePosition.Right, 2f, int.MaxValue, true);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Complete this quick training flight to use this plane!", IngameNotificationsManager.MessagePosition.Right, 4, int.MaxValue, true);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								// The touch lock is lifted before the engine step.
								INM.DisplayMessage("When ready push the red button to start the engine", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusTapEngineButton);
							}
							break;
						case 3:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Lock the cabin doors", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusTapDoorLock);
							}
							else if (FlightManager.Instance.IsDoorLocked)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusTapDoorLock);
							}
							break;
						case 4:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Increase throttle to maximum", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.7f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusThrottleUp);
							}
							break;
						case 5:
							switch (GameManager.Instance.ActiveControlMode)
							{
							case GameManager.ControlModes.Accelerometer:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("Tilt your device back to lift off", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusTiltBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusTiltBackControls);
								}
								break;
							case GameManager.ControlModes.Buttons:
							default:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("Pull the joystick down to lift off", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusPullBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusPullBackControls);
								}
								break;
							}
							break;
						case 6:
							// Climb to 1000 with a 5000-unit fallback, as in the other cockpits.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusGPSArrow);
							}else{
								if (!IsTutorialActive)
								{
									switch (GameManager.Instance.ActiveControlMode)
									{
									case GameManager.ControlModes.Accelerometer:
										INM.DisplayMessage("Tilt back until you reach a safe altitude of 1000FT", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
										break;
									case GameManager.ControlModes.Buttons:
									default:
										INM.DisplayMessage("Pull down until you reach a safe altitude of 1000FT", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
										break;
									}
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusGPSArrow);
								}
								else if (FlightManager.Instance.GetPublicAltitude() >= 1000f)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusGPSArrow);
								}
							}
							break;
						case 7:
							// The gear-up step also ends inside 5000.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideLandingGearUp);
							}else{
								if (!IsTutorialActive)
								{
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusGPSArrow);
									INM.DisplayMessage("Raise the landing gear or the plane speed will be impacted", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideLandingGearUp);
								}
								else if (!FlightManager.Instance.IsLandingGearDown)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideLandingGearUp);
								}
							}
							break;
						case 8:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Follow the GPS arrow to your destination", IngameNotificationsManager.MessagePosition.Left, 5, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusGPSArrow, false);
							}
							break;
						case 9:
							// Gear down between 3000 and 2250, with removal inside 2250 or once
							// the gear is down.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 2250f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideLandingGearDown);
							}else{
								if (!IsTutorialActive)
								{
									if (DistanceFromDest.Instance.PlaneDistanceNoY < 3000f)
									{
										INM.DisplayMessage("You're approaching the island, lower your landing gear now!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
										INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideLandingGearDown);
									}
								}
								else if (FlightManager.Instance.IsLandingGearDown)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideLandingGearDown);
								}
							}
							break;
						case 10:
							if (!IsTutorialActive)
							{
								// The throttle prompt needs the plane within 2250 and clears under
								// 10% of travel.
								if (DistanceFromDest.Instance.PlaneDistanceNoY < 2250f)
								{
									INM.DisplayMessage("Lower your throttle, approach too quick and you might hit the ground too hard or overshoot the landing strip!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusThrottleDown);
								}
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.1f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusThrottleDown);
							}
							break;
							
						case 11:
							if (!IsTutorialActive)
							{
								// The stop prompt shows once on the ground and clears when the
								// plane is no longer controllable.
								if (FlightManager.Instance.IsOnGround)
								{
									INM.DisplayMessage("Bring the plane to a stop on the runway to complete your training.", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								}
							}
							else if (!FlightManager.Instance.IsControllable)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							break;
						default:
							break;
						}
						break;
					// The reversing lesson has the same seven steps as the Default cockpit, with
					// Airbus tweens.
					case 2:
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(true);
								INM.DisplayMessage("Pilot you'll need to [c][FF0000]reverse the plane[-][/c] onto the runway!", IngameNotificationsManager.MessagePosition.Right, 4f, int.MaxValue, false);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								INM.DisplayMessage("First, start the [c][FF0000]plane engine[-][/c] so we can move the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusTapEngineButton);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								// The check below accepts ActiveCameraID 1 for the prompt's camera
								// 2.
								INM.DisplayMessage("Switch to [c][FF0000]cockpit camera 2[-][/c] so we can view behind the plane!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusCameraButtons);
							}
							else if (FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().ActiveCameraID == 1)
							{
								// The camera step ends as the reverse-gear step begins on the same
								// slot.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusCameraButtons);
							}
							break;
						case 3:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Set the plane into the [c][FF0000]reverse driving gear[-][/c]!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideDrivingGearReverse);
							}
							else if (!FlightManager.Instance.IsDrivingGearForward)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideDrivingGearReverse);
							}
							break;
						case 4:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Slowly [c][FF0000]increase throttle[-][/c] to start rolling backwards!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.5f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusThrottleUp);
							}
							break;
						case 5:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Once you're on the runway [c][FF0000]lower throttle to 0%[-][/c] to stop the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusThrottleDown);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.05f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusThrottleDown);
							}
							break;
						case 6:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Now set the [c][FF0000]driving gear[-][/c] back into [c][FF0000]forward gear[-][/c] to takeoff as usual!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideDrivingGearForward);
							}
							else if (FlightManager.Instance.IsDrivingGearForward)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.AirbusSlideDrivingGearForward);
							}
							break;
						default:
							break;
						}
						break;
					default:
						break;
					}
					break;
				}
			// SeaPlane training (stages 0 to 19) has no door step. After the climb it inserts a
			// water section: spray, watch the level, stop spraying, land on water with the
			// throttle locked, refill, and take off again.
			case PlaneManager.CockpitReferences.SeaPlane:
				{
					switch (ActiveLevel)
					{
					case -1:
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(true);
								INM.DisplayMessage("Welcome to the "+ PlaneManager.Instance.Planes[ActivePlane].PlaneName +" training flight!", IngameNotificationsManager.MessagePosition.Right, 2f, int.MaxValue, true);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Complete this quick training flight to use this plane!", IngameNotificationsManager.MessagePosition.Right, 4, int.MaxValue, true);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								// The touch lock is lifted for the engine step.
								ScreenTouchLock.SetActive(false);
								INM.DisplayMessage("When ready push the ignition to start the engine", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneTapEngineButton);
							}
							break;
						// This cockpit goes straight from engine to throttle, so its later stage
						// numbers sit one lower than the other flights until the water section.
						case 3:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Increase throttle to maximum", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.7f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleUp);
							}
							break;
						case 4:
							// The first liftoff uses the usual control-mode branch; stage 15
							// repeats it after the water landing.
							switch (GameManager.Instance.ActiveControlMode)
							{
							case GameManager.ControlModes.Accelerometer:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("Tilt your device back to lift off", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneTiltBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneTiltBackControls);
								}
								break;
							case GameManager.ControlModes.Buttons:
							default:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("Pull the joystick down to lift off", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlanePullBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlanePullBackControls);
								}
								break;
							}
							break;
						case 5:
							// Climb to 1000 with a 5000-unit distance fallback.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneGPSArrow);
							}else{
								if (!IsTutorialActive)
								{
									switch (GameManager.Instance.ActiveControlMode)
									{
									case GameManager.ControlModes.Accelerometer:
										INM.DisplayMessage("Tilt back until you reach a safe altitude of 1000FT", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
										break;
									case GameManager.ControlModes.Buttons:
									default:
										INM.DisplayMessage("Pull down until you reach a safe altitude of 1000FT", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
										break;
									}
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneGPSArrow);
								}
								else if (FlightManager.Instance.GetPublicAltitude() >= 1000f)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneGPSArrow);
								}
							}
							break;
						case 6:
							// Gear up, skipped inside 5000 of the destination.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 5000f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideLandingGearUp);
							}else{
								if (!IsTutorialActive)
								{
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneGPSArrow);
									INM.DisplayMessage("Raise the landing gear or the plane speed will be impacted", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideLandingGearUp);
								}
								else if (!FlightManager.Instance.IsLandingGearDown)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideLandingGearUp);
								}
							}
							break;
						case 7:
							if (!IsTutorialActive)
							{
								// The spray lever prompt has no distance condition and appears
								// straight after gear up.
								INM.DisplayMessage("Slide this lever to spray water below!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideWaterLever);
							}
							else if (WaterSprayerManager.Instance.IsSpraying)
							{
								// Spraying is read from WaterSprayerManager; the stage ends when
								// it reports IsSpraying.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideWaterLever);
							}
							break;
						case 8:
							if (!IsTutorialActive)
							{
								// Shown while the player is expected to be spraying; nothing here
								// reads the water level itself.
								INM.DisplayMessage("The remaining water level drops while spraying", IngameNotificationsManager.MessagePosition.Right, 3f, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneWaterLevelPoint, false);
							}
							break;
						case 9:
							if (!IsTutorialActive)
							{
								// This prompt starts no tween.
								INM.DisplayMessage("Slide the lever back to stop spraying water!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
							}else if (!WaterSprayerManager.Instance.IsSpraying){
								// Ends once spraying has stopped.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
							}
							break;
						case 10:
							if (!IsTutorialActive)
							{
								// The throttle-down prompt opens the water-landing section.
								INM.DisplayMessage("Reduce throttle, we're going to land on the water to collect more water!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleDown);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y <= 0f)
							{
								// The throttle must reach 0 or below, stricter than the 5% and 10%
								// cut-offs elsewhere. The lever is then locked with
								// SetControlLock(true) through the gear, water-landing and refill
								// stages, and stage 14 or ResetTutorials unlocks it.
								Lever_3DNGUI.Instance.SetControlLock(true);
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleDown);
							}
							break;
						case 11:
							if (!IsTutorialActive)
							{
								// Gear down is asked for with no distance condition, unlike the
								// runway approach at stage 17.
								INM.DisplayMessage("Lower your landing gear in preperation for the water landing", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideLandingGearDown);
							}else if (FlightManager.Instance.IsLandingGearDown){
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideLandingGearDown);
							}
							break;
						case 12:
							if (!IsTutorialActive)
							{
								// Right-slot landing prompt with no tween.
								INM.DisplayMessage("Keep the plane straight and gently land on the water surface", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
							}
							else if (FlightManager.Instance.IsOnGround)
							{
								// Completion is read from IsOnGround.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
							}
							break;
						case 13:
							if (!IsTutorialActive)
							{
								// Text only, waiting for removal.
								INM.DisplayMessage("While on the water your suction pipe is collecting more water!", IngameNotificationsManager.MessagePosition.Right, 5, int.MaxValue, false);
							}
							break;
						case 14:
							if (!IsTutorialActive)
							{
								// The lever lock from stage 10 is lifted before throttle is
								// requested. This runs on every frame the prompt is not up.
								Lever_3DNGUI.Instance.SetControlLock(false);
								INM.DisplayMessage("When ready increase your throttle again", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.7f)
							{
								// Uses the same 0.7 throttle cut-off as the first takeoff.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleUp);
							}
							break;
						case 15:
							// Second liftoff, now from the water, with the same completion test of
							// leaving the ground.
							switch (GameManager.Instance.ActiveControlMode)
							{
							case GameManager.ControlModes.Accelerometer:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("Tilt your device back to lift off", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneTiltBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneTiltBackControls);
								}
								break;
							case GameManager.ControlModes.Buttons:
							default:
								if (!IsTutorialActive)
								{
									INM.DisplayMessage("Pull the joystick down to lift off", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlanePullBackControls);
								}
								else if (!FlightManager.Instance.IsOnGround)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlanePullBackControls);
								}
								break;
							}
							break;
						case 16:
							if (!IsTutorialActive)
							{
								// Follow-the-arrow notice with no completion branch.
								INM.DisplayMessage("Follow the GPS arrow to your destination", IngameNotificationsManager.MessagePosition.Left, 5, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneGPSArrow, false);
							}
							break;
						case 17:
							// Gear down between 3000 and 2250, with forced removal inside 2250.
							if (DistanceFromDest.Instance.PlaneDistanceNoY < 2250f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideLandingGearDown);
							}else{
								if (!IsTutorialActive)
								{
									if (DistanceFromDest.Instance.PlaneDistanceNoY < 3000f)
									{
										INM.DisplayMessage("You're approaching the island, lower your landing gear now!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
										INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideLandingGearDown);
									}
								}
								else if (FlightManager.Instance.IsLandingGearDown)
								{
									INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
									INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideLandingGearDown);
								}
							}
							break;
						case 18:
							if (!IsTutorialActive)
							{
								// The throttle prompt appears within 2250 and clears under 10% of
								// travel.
								if (DistanceFromDest.Instance.PlaneDistanceNoY < 2250f)
								{
									INM.DisplayMessage("Lower your throttle, approach too quick and you might hit the ground too hard or overshoot the landing strip!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, true);
									INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleDown);
								}
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.1f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleDown);
							}
							break;
							
						case 19:
							if (!IsTutorialActive)
							{
								// The stop prompt needs only IsOnGround, and the plane must be
								// uncontrollable for it to clear.
								if (FlightManager.Instance.IsOnGround)
								{
									INM.DisplayMessage("Bring the plane to a stop on the runway to complete your training.", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								}
							}
							else if (!FlightManager.Instance.IsControllable)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
							}
							break;
						default:
							break;
						}
						break;
					// The SeaPlane reversing lesson has six steps and no camera step: notice,
					// engine, reverse gear, throttle up, throttle down, forward gear.
					case 2:
						switch (TutorialStage) {
						case 0:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(true);
								INM.DisplayMessage("Pilot you'll need to [c][FF0000]reverse the plane[-][/c] onto the runway!", IngameNotificationsManager.MessagePosition.Right, 4f, int.MaxValue, false);
							}
							break;
						case 1:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								INM.DisplayMessage("First, start the [c][FF0000]plane engine[-][/c] so we can move the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneTapEngineButton);
							}
							else if (FlightManager.Instance.IsEngineStarted)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneTapEngineButton);
							}
							break;
						case 2:
							if (!IsTutorialActive)
							{
								ScreenTouchLock.SetActive(false);
								// There is no camera stage in this level; the prompt tells the
								// player that reverse gear also turns the cockpit camera.
								INM.DisplayMessage("Set the plane into the [c][FF0000]reverse driving gear[-][/c]!\n\nThis will also set your cockpit camera to look backwards.", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, true);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideDrivingGearReverse);
							}
							else if (!FlightManager.Instance.IsDrivingGearForward)
							{
								// Reverse is detected as IsDrivingGearForward false, as in the
								// other cockpits.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideDrivingGearReverse);
							}
							break;
						case 3:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Slowly [c][FF0000]increase throttle[-][/c] to start rolling backwards!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleUp);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y >= 0.5f)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleUp);
							}
							break;
						case 4:
							if (!IsTutorialActive)
							{
								INM.DisplayMessage("Once you're on the runway [c][FF0000]lower throttle to 0%[-][/c] to stop the plane!", IngameNotificationsManager.MessagePosition.Right, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleDown);
							}
							else if (Lever_3DNGUI.Instance.PercentMovement.y < 0.05f || !FlightManager.Instance.IsOnGround || FlightManager.Instance.IsDrivingGearForward)
							{
								// Besides falling under 5% throttle, the prompt also clears if the
								// plane leaves the ground or is put back into forward gear, so
								// this step ends even if the player moves on without throttling
								// down.
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Right, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneThrottleDown);
							}
							break;
						case 5:
							if (!IsTutorialActive)
							{
								// Forward gear closes the lesson; after that stage the counter
								// matches no case.
								INM.DisplayMessage("Now set the [c][FF0000]driving gear[-][/c] back into [c][FF0000]forward gear[-][/c] to takeoff as usual!", IngameNotificationsManager.MessagePosition.Left, 0, int.MaxValue, false);
								INM.PlayTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideDrivingGearForward);
							}
							else if (FlightManager.Instance.IsDrivingGearForward)
							{
								INM.RemoveMessage(IngameNotificationsManager.MessagePosition.Left, int.MaxValue, true);
								INM.StopTweenGroup(IngameNotificationsManager.TweenGroupNames.SeaPlaneSlideDrivingGearForward);
							}
							break;
						default:
							break;
						}
						break;
					default:
						// Any other level ID shows no SeaPlane prompts.
						break;
					}
					break;
				}
			}
		}
	}
}
