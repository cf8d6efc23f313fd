/*
 * Turns NGUI drag events on the joystick sprite into a clamped offset. It moves the sprite there
 * and writes the offset divided by MoveDistance to InputManager's Horizontal and Vertical axes.
 * Drags accumulate into CurPos, and releasing snaps the knob back to zero, which zeroes both axes.
 * It also tells JoystickButtonAlpha when touches start and end.
 */
using UnityEngine;

public class Joystick_NGUI : MonoBehaviour {
	
	public static Joystick_NGUI Instance;
	
	public GameObject JoystickObject;
	private UISprite JoystickSprite;
	
	public float LerpSpeed = 10.0f;
	public float MoveDistance = 50.0f;
	

	private Vector2 CurPos = Vector2.zero;
	private Vector2 _PercentMovement = Vector2.zero;
	public Vector3 PercentMovement{
		get{return _PercentMovement;}
		private set{_PercentMovement = value;}
	}
	
	private bool _isStalled;
	public bool isStalled{
		get{ return _isStalled; }
		set{ _isStalled = value; }
	}
	
	private bool isEnabled = true;

	void Awake(){
		// Only the first instance is kept, and later copies destroy their GameObject.
		if(!Instance){
			Instance = this;
		} else{
			Debug.LogWarning("Joystick_NGUI has been used multiple times!");
			Destroy(gameObject);
		}
		
		JoystickSprite = JoystickObject.GetComponent<UISprite>();
		if(!JoystickSprite){
			Debug.LogWarning("Failed to find the Joystick UISprite!", gameObject);
		}
	}
	
	void ToggleJoystickControl(bool active){
		isEnabled = active;
		JoystickSprite.enabled = active;
	}
	
	void OnDrag(Vector2 Movement){
		if(!isEnabled){return;}

		JoystickButtonAlpha.Instance.JoystickTouched();
		// Drag deltas scale with sprite size relative to 180 by 113. CurPos itself is never
		// clamped, so after an overshoot the drag must travel back past it before the knob moves.
		CurPos += new Vector2(Movement.x * (JoystickSprite.width / 180f), Movement.y * (JoystickSprite.height / 113f));	
		SetPosition(CurPos);
	}
	
	void OnDragEnd(){
		if(!isEnabled){return;}

		JoystickButtonAlpha.Instance.JoystickStopTouched();
		ResetPosition();
	}
	
	public void ResetPosition(){
		SetPosition(Vector2.zero);
		CurPos = Vector2.zero;
	}
	
	public void SetPosition(Vector2 Position, bool isPercentage = false){

		if(isPercentage){
			// A percentage is scaled to local units, for example 0.5 with MoveDistance 50 becomes
			// 25.
			Position = new Vector2(Position.x * MoveDistance, Position.y * MoveDistance);
		}
		
		if(isStalled){
			// When stalled, positions at or below zero on y are zeroed, so the vertical axis never
			// goes negative.
			Position = new Vector2(Position.x, (Position.y / MoveDistance <= 0) ? (0 * MoveDistance) : Position.y);
		}
		
		// Each component is clamped to the matching component of a MoveDistance-long vector in the
		// same direction. For example, (60, 0) with distance 50 becomes (50, 0), giving percent
		// (1, 0). A zero input stays zero.
		Vector3 NormalizedVal = (Vector2.zero - Position).normalized;
		Vector2 BoundsMinMax = new Vector2(((NormalizedVal * MoveDistance)).x, (NormalizedVal * MoveDistance).y);
		Position = new Vector2(Mathf.Clamp(Position.x, -Mathf.Abs(BoundsMinMax.x), Mathf.Abs(BoundsMinMax.x)), Mathf.Clamp(Position.y, -Mathf.Abs(BoundsMinMax.y), Mathf.Abs(BoundsMinMax.y)));
		PercentMovement = new Vector2(Position.x / MoveDistance, Position.y / MoveDistance);
		
		JoystickSprite.transform.localPosition = Position;
		
		InputManager.Instance.SetAxis("Horizontal", PercentMovement.x);
		InputManager.Instance.SetAxis("Vertical", PercentMovement.y);
	}
}
