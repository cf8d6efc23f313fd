/*
 * Calls Reposition on the assigned NGUI table each time this object is enabled.
 */
using UnityEngine;

public class UpdateUITableOnEnable : MonoBehaviour
{

	//a quick fix to the very common problem we've encountered where we have an arbitrary number of
	//buttons that we don't know that position of in the inspector
	public UITable SelfUITable;

	private void OnEnable ()
	{
		SelfUITable.Reposition ();
	}
}
