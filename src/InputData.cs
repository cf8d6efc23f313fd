/*
 * Pairs an input name with a float value, which defaults to zero.
 */
using UnityEngine;

public class InputData
{
	public string InputName;
	public float Value;

	public InputData(string InInputName, float InValue = 0)
	{
		InputName = InInputName;
		Value = InValue;
	}
}
