/*
 * Deactivates its own object as soon as it wakes.
 */
using UnityEngine;

public class debugHide : MonoBehaviour
{
	void Awake ()
	{
		gameObject.SetActive (false);
	}
}
