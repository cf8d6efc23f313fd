/*
 * Drives the joystick's idle visuals. Until the first touch, the button scale pulses between 1 and
 * 1.1. After that, releasing the joystick fades both sprites toward 40% of their original alpha,
 * and each new touch restores full alpha. Joystick_NGUI calls JoystickTouched on drag and
 * JoystickStopTouched when the drag ends.
 */
using UnityEngine;

public class JoystickButtonAlpha : MonoBehaviour {

	public static JoystickButtonAlpha Instance;
	
	public UISprite JoystickBG;
	public UISprite JoystickButton;

	public float PulseSpeed = 0.2f;
	public float FadeSpeed = 0.5f;

	private float PulseVal = 1;
	private bool isPulsingUp = true;
	
	private bool _hasBeenTouched;
	public bool hasBeenTouched{
		get{ return _hasBeenTouched; }
		set{ _hasBeenTouched = value; }
	}

	private float TimeLastTouched;
	private float AlphaVal = 1;
	private bool isBeingTouched;

	private float OrigBGAlpha;
	private float OrigBTAlpha;

	void Awake(){
		Instance = this;
		// The original alphas are captured once, so fades scale them and never set absolute
		// values.
		OrigBGAlpha = JoystickBG.alpha;
		OrigBTAlpha = JoystickButton.alpha;
	}

	void OnEnable(){
		hasBeenTouched = false;
		PulseVal = 1;
		isPulsingUp = true;
		JoystickButton.transform.localScale = new Vector3(PulseVal, PulseVal, PulseVal);
		JoystickBG.alpha = OrigBGAlpha;
		JoystickButton.alpha = OrigBTAlpha;
	}

	void Update(){
		if(!hasBeenTouched){
			float PulseAmt = PulseSpeed * Time.deltaTime;
			// Ping-pongs with clamping. For example, PulseSpeed 0.2 at 60 fps adds about 0.0033
			// per frame, so one rise from 1 to 1.1 takes about half a second.
			PulseVal = isPulsingUp ? (PulseVal + PulseAmt >= 1.1f ? 1.1f : PulseVal + PulseAmt) : (PulseVal - PulseAmt <= 1 ? 1 : PulseVal - PulseAmt);
			JoystickButton.transform.localScale = new Vector3(PulseVal, PulseVal, PulseVal);
			
			if(PulseVal >= 1.1f){
				isPulsingUp = false;
			} else if(PulseVal <= 1){
				isPulsingUp = true;
			}
		} else{
			if(!isBeingTouched){
				TimeLastTouched += Time.deltaTime;
			}

			// JoystickTouched zeroes TimeLastTouched and it stays zero while touched, so fading
			// starts only after release. AlphaVal bottoms out at 0.4.
			if(TimeLastTouched > 0 && AlphaVal > 0.2f){
				float AlphaAmt = FadeSpeed * Time.deltaTime;
				// For example, FadeSpeed 0.5 takes AlphaVal from 1 down to 0.4 in 1.2 seconds.
				AlphaVal = (AlphaVal - AlphaAmt <= 0.4f ? 0.4f : AlphaVal - AlphaAmt);
				JoystickButton.alpha = OrigBTAlpha * AlphaVal;
				JoystickBG.alpha = OrigBGAlpha * AlphaVal;
			}
		}
	}
	
	public void JoystickTouched(){
		if(!hasBeenTouched){
			hasBeenTouched = true;

			JoystickButton.transform.localScale = Vector3.one;
		}
		
		JoystickButton.alpha = OrigBTAlpha;
		JoystickBG.alpha = OrigBGAlpha;

		TimeLastTouched = 0;
		AlphaVal = 1;
		isBeingTouched = true;
	}
	
	public void JoystickStopTouched(){
		isBeingTouched = false;
	}
}
