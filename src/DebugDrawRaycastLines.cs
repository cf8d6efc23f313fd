/*
 * Draws a column of parallel blue debug rays ahead of the object, in the editor as well as in play
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DebugDrawRaycastLines : MonoBehaviour
{
	void Update()
    {
        if (!isActiveAndEnabled) { return; }

        // Each ray is 1000 units long and lasts 2 seconds, so rays from successive frames overlap.
        Debug.DrawRay(transform.position, transform.forward * 1000, Color.blue, 2);

        Debug.DrawRay(transform.position + (Vector3.down * 1), transform.forward * 1000, Color.blue, 2);
        Debug.DrawRay(transform.position + (Vector3.down * 2), transform.forward * 1000, Color.blue, 2);
        Debug.DrawRay(transform.position + (Vector3.down * 3), transform.forward * 1000, Color.blue, 2);
        Debug.DrawRay(transform.position + (Vector3.down * 4), transform.forward * 1000, Color.blue, 2);
        Debug.DrawRay(transform.position + (Vector3.down * 5), transform.forward * 1000, Color.blue, 2);

        // Subtracting Vector3.down moves up, so with the lines above this gives eleven rays one
        // unit apart, from 5 below to 5 above.
        Debug.DrawRay(transform.position - (Vector3.down * 1), transform.forward * 1000, Color.blue, 2);
        Debug.DrawRay(transform.position - (Vector3.down * 2), transform.forward * 1000, Color.blue, 2);
        Debug.DrawRay(transform.position - (Vector3.down * 3), transform.forward * 1000, Color.blue, 2);
        Debug.DrawRay(transform.position - (Vector3.down * 4), transform.forward * 1000, Color.blue, 2);
        Debug.DrawRay(transform.position - (Vector3.down * 5), transform.forward * 1000, Color.blue, 2);
    }
}
