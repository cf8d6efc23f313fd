/*
 * Renders the assigned camera's view into the given cubemap once, when the object wakes.
 */
using UnityEngine;

public class MakeCubemap : MonoBehaviour {
	public Camera SelfCamera;
	public Cubemap InCubemap;

	private void Awake() {
		SelfCamera.RenderToCubemap(InCubemap);
	}
}
