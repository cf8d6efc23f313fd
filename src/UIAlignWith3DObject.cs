/*
 * Places this UI element over a 3D target's on-screen position using NGUI, then sets its local z
 * to zero.
 */
using UnityEngine;


public class UIAlignWith3DObject : MonoBehaviour
{

	public Transform TargetTransform;

	public void UpdateOverlayTransform ()
	{
		if (TargetTransform != null)
		{
			NGUIMath.OverlayPosition(transform, TargetTransform);
		}
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
	}
}
