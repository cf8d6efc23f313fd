/*
 * Handles a cockpit throttle lever dragged through NGUI events. Drags move a stored position along
 * one axis, clamped between zero and MoveDistance. The lever object is placed to match, and
 * PercentMovement carries a 0–1 fraction of travel for other code to read. Use is gated by cockpit
 * type, engine state, door lock and a lock flag. When use is blocked, presses show notification
 * messages instead.
 */
using UnityEngine;

public class Lever_3DNGUI : MonoBehaviour {
	public static Lever_3DNGUI Instance;

	public Camera UI3DCamera;
	public GameObject LeverObject;
	private bool IsControlLocked;

	public Transform LeverTransform;
	public Camera UICamera;

	public float MoveDistance = 0.15f;
	public float DragSpeed = 0.01f;
	private Vector2 CurPos = Vector2.zero;
	public Vector2 PercentMovement = Vector2.zero;

	private void OnEnable() {
		// Only the first enabled lever claims Instance, but any lever that is disabled clears it.
		if (!Instance) {
			Instance = this;
		}

		// Each enable returns the lever to zero and unlocks it.
		ResetPosition();

		SetControlLock(false);
	}

	private void OnDisable() {
		Instance = null;
	}

	public void SetControlLock(bool State) {
		IsControlLocked = State;
	}

	private bool CanUseThrottle() {
		// Beluga and SeaPlane cockpits need only a running engine. Every other cockpit also needs
		// the door locked.
		switch (CockpitManager.Instance.GetCockpitByID(CockpitManager.Instance.ActiveCockpitID)) {
			case PlaneManager.CockpitReferences.Beluga:
			case PlaneManager.CockpitReferences.SeaPlane:
				if (FlightManager.Instance.IsEngineStarted && !IsControlLocked) {
					return true; }

				break;
			default:
				if (FlightManager.Instance.IsEngineStarted && FlightManager.Instance.IsDoorLocked && !IsControlLocked) {
					return true; }

				break;
		}

		return false;
	}

	private void OnPress(bool State) {
		if (!CanUseThrottle()) {
			// For Beluga and SeaPlane this switch does not check State, so the engine message can
			// show on both press and release. Other cockpits react only on press, playing the
			// throttle-locked tween and then a message for whichever requirement is unmet.
			switch (CockpitManager.Instance.GetCockpitByID(CockpitManager.Instance.ActiveCockpitID)) {
				case PlaneManager.CockpitReferences.Beluga:
				case PlaneManager.CockpitReferences.SeaPlane:
					if (!FlightManager.Instance.IsEngineStarted) {
						IngameNotificationsManager.Instance.DisplayMessage("[FF0000]The engine must be started before increasing throttle![-]", IngameNotificationsManager.MessagePosition.Bottom, 2.0f, 10, false);
					} break;
				default:
					if (State) {
						IngameNotificationsManager.Instance.PlayTweenGroup(IngameNotificationsManager.Instance.GetTweenGroupName(IngameNotificationsManager.TweenActions.ThrottleLocked), false);

						if (CockpitManager.Instance.GetCockpitByID(CockpitManager.Instance.ActiveCockpitID) != PlaneManager.CockpitReferences.Beluga) {
							if (!FlightManager.Instance.IsEngineStarted && !FlightManager.Instance.IsDoorLocked) {
								IngameNotificationsManager.Instance.DisplayMessage("[FF0000]Engine needs to be started and the cabin doors needs to be locked before increasing throttle![-]", IngameNotificationsManager.MessagePosition.Bottom, 2.0f, 10, false);
							} else if (!FlightManager.Instance.IsEngineStarted) {
								IngameNotificationsManager.Instance.DisplayMessage("[FF0000]The engine must be started before increasing throttle![-]", IngameNotificationsManager.MessagePosition.Bottom, 2.0f, 10, false);
							} else if (!FlightManager.Instance.IsDoorLocked) {
								IngameNotificationsManager.Instance.DisplayMessage("[FF0000]The cabin door must be locked before increasing throttle![-]", IngameNotificationsManager.MessagePosition.Bottom, 2.0f, 10, false);
							}
						} else if (!FlightManager.Instance.IsEngineStarted) {
							IngameNotificationsManager.Instance.DisplayMessage("[FF0000]The engine must be started before increasing throttle![-]", IngameNotificationsManager.MessagePosition.Bottom, 2.0f, 10, false);
						}
					} break;
			}
		}
	}

	private void OnDrag(Vector2 Movement) {
		if (!CanUseThrottle()) { return; }

		// The collider's bounds are mapped into the lever's local space through the cockpit and UI
		// cameras, so the lever's on-screen height can scale the drag.
		Vector3 TopBound = NGUIMath.WorldToLocalPoint(gameObject.GetComponent<Collider>().bounds.max, CockpitManager.Instance.GetActiveCockpitHandler().CockpitCamera, this.UICamera, LeverTransform);
		Vector3 BottomBound = NGUIMath.WorldToLocalPoint(gameObject.GetComponent<Collider>().bounds.min, CockpitManager.Instance.GetActiveCockpitHandler().CockpitCamera, this.UICamera, LeverTransform);

		// Screen-pixel movement is turned into local units by the ratio of the lever's local
		// height to screen height, and is scaled further by DragSpeed. Only the y component is
		// kept.
		CurPos += new Vector2(0, Movement.y * DragSpeed * ((TopBound.y - BottomBound.y) / NGUITools.screenSize.y));
		SetPosition(CurPos);
	}

	private void OnDragEnd() {
		if (!CanUseThrottle()) { return; }

		if (CurPos.y >= MoveDistance) {
			CurPos = new Vector2(0, MoveDistance);
		}

		if (CurPos.y <= 0) {
			CurPos = new Vector2(0, 0);
		}
	}

	public void ResetPosition() {
		SetPosition(new Vector2(0, 0));
		CurPos = new Vector2(0, 0);
	}

	/// <summary>
	/// With IsPercentage, 0.5 becomes 0.075 when MoveDistance is 0.15. Clamping then bounds the
	/// result, and PercentMovement.y is position divided by MoveDistance, which gives 0.5 here.
	/// </summary>
	public void SetPosition(Vector2 Position, bool IsPercentage = false) {
		if (IsPercentage) {
			Position = new Vector2(0, Position.y * MoveDistance);
		}

		Position = new Vector2(0, Mathf.Clamp(Position.y, 0, MoveDistance));

		CurPos = Position;
		PercentMovement = new Vector2((Position.x / MoveDistance), (Position.y / MoveDistance));
		// The lever travels along local z, using the y value.
		LeverObject.transform.localPosition = new Vector3(0, 0, Position.y);
	}
}
