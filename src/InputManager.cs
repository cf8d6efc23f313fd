/*
 * Merges hardware axes with axes that code sets, such as the on-screen joystick. SetAxis updates
 * or adds a named entry, and GetAxis or GetAxisRaw adds it to Unity's axis and clamps to -1..1.
 * For example, 0.8 plus 0.5 gives 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour {

	public static InputManager Instance;
	public List<InputData> InputExtra = new List<InputData>();

	void Awake(){
		Instance = this;
	}

	float GetExtraAxisVal(string AxisName){
		foreach(InputData ReturnData in InputExtra){
			if(ReturnData.InputName == AxisName){
				return ReturnData.Value;
			}
		}

		// A name that was never set adds nothing.
		return 0;
	}

	public void SetAxis(string AxisName, float Value){
		foreach(InputData ReturnData in InputExtra){
			if(ReturnData.InputName == AxisName){
				ReturnData.Value = Value;
				return;
			}
		}

		InputExtra.Add(new InputData(AxisName, Value));
	}

	public float GetAxis(string AxisName){
		return Mathf.Clamp(Input.GetAxis(AxisName) + GetExtraAxisVal(AxisName), -1, 1);
	}

	public float GetAxisRaw(string AxisName){
		return Mathf.Clamp(Input.GetAxisRaw(AxisName) + GetExtraAxisVal(AxisName), -1, 1);
	}
}
