/*
 * Turns a 3D lever seen through a UI camera into the spray switch. A click snaps the lever fully
 * open or fully closed. A drag converts screen movement into travel between 0 and MoveDistance,
 * and releasing snaps it to the nearer end. Either way, the final position goes to the sprayer
 * manager, which sprays only when the lever is fully open. A 0.2 second cooldown after a click
 * blocks the drag handlers that fire during the same touch.
 */
using UnityEngine;

public class WaterLever3D : MonoBehaviour
{

	public static WaterLever3D Instance = null;

	public Camera UI3DCamera;
	public GameObject LeverObject;
	public float MoveDistance = 0.15f;

	private Vector2 CurPos = Vector2.zero;
	public Vector2 PercentMovement = Vector2.zero;
	/// <summary>
	/// Starting position taken from the inspector value in Awake and restored by every reset.
	/// </summary>
	private Vector2 DefaultPercent = Vector2.zero;

	private float TouchCooldown = 0;

	void Awake ()
	{
		DefaultPercent = PercentMovement;
		ResetPosition ();
	}

	void OnEnable ()
	{
		Instance = this;
		ResetPosition ();
	}

	void OnDisable ()
	{
		Instance = null;
		ResetPosition ();
	}

	void Update ()
	{
		// The cooldown counts down in unscaled time, so it still runs when time scale is zero.
		if (TouchCooldown <= 0 || LeverObject == null)
			return;
		TouchCooldown -= Time.unscaledDeltaTime;
	}

	private void NotifyGearChange ()
	{
		WaterSprayerManager.Instance.SetWaterSpray(PercentMovement.y >= 1);
	}

	private void OnClick ()
	{
		// Only a lever exactly at 1 counts as open, so a click on a partly moved lever opens it
		// fully.
		SetPosition (new Vector2 (0, (PercentMovement.y == 1) ? 0 : 1), true);
		CurPos = PercentMovement * MoveDistance;
		NotifyGearChange ();

		TouchCooldown = 0.2f;
	}
	
	private void OnDrag (Vector2 Movement)
	{
		if (TouchCooldown > 0)
			return;
		Vector3 UpPos = UI3DCamera.WorldToScreenPoint (new Vector3 (0, GetComponent<Collider> ().bounds.max.y, 0));
		Vector3 DownPos = UI3DCamera.WorldToScreenPoint (new Vector3 (0, GetComponent<Collider> ().bounds.min.y, 0));

		// Example: a travel of 0.15 across a lever spanning 300 screen pixels moves the lever
		// 0.0005 units per pixel dragged.
		CurPos += new Vector2 (0, Movement.y * (MoveDistance / (UpPos.y - DownPos.y)));
		SetPosition (CurPos);
	}

	private void OnDragEnd ()
	{
		if (TouchCooldown > 0)
			return;
		// With the default travel of 0.15, a release at or past 0.075 snaps open; anything below
		// that snaps closed.
		if (CurPos.y >= MoveDistance / 2) {
			CurPos = new Vector2 (0, MoveDistance);
			SetPosition (CurPos);
		} else {
			CurPos = Vector2.zero;
			SetPosition  (CurPos);
		}
		NotifyGearChange ();
	}

	public void ResetPosition ()
	{
		CurPos = DefaultPercent * MoveDistance;
		SetPosition (CurPos);
	}

	public void SetPosition (Vector2 Position, bool IsPercentage = false)
	{
		//To avoid the lever from escaping on any other axis
		if (IsPercentage)
			Position = new Vector2 (0, Position.y * MoveDistance);
		// Clamping keeps the fraction between 0 and 1, which maps to a rotation from 35 to -125
		// degrees; for example, 0.5 gives -45.
		Position = new Vector2 (0, Mathf.Clamp (Position.y, 0, MoveDistance));
		PercentMovement = new Vector2 (0, Position.y / MoveDistance);

		LeverObject.transform.localRotation = Quaternion.Euler (new Vector3 (Mathf.Lerp (35, -125, PercentMovement.y), 0, 0));
	}
}
