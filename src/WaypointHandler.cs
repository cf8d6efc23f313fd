/*
 * Stores a waypoint's state and shows it by giving the mesh one of three materials held by
 * FlightManager. SetState can run before Awake, so it fetches the renderer itself if it is still
 * unset.
 */
using UnityEngine;

public class WaypointHandler : MonoBehaviour
{
	public enum WaypointStates
	{
		Inactive,
		Active,
		Collected
	}

	public WaypointStates WaypointState { get; private set; }

	private MeshRenderer SelfMeshRenderer;

	void Awake () {
		Init ();
	}

	private void Init () {
		SelfMeshRenderer = GetComponent<MeshRenderer> ();
	}

	public void SetState (WaypointStates SelectedState)
	{
		if (SelfMeshRenderer == null) {
			Init();
		}
		this.WaypointState = SelectedState;
		switch (SelectedState) {
		case WaypointStates.Inactive:
			SelfMeshRenderer.material = FlightManager.Instance.InactiveWaypointMaterial;
			break;
		case WaypointStates.Active:
			SelfMeshRenderer.material = FlightManager.Instance.ActiveWaypointMaterial;
			break;
		case WaypointStates.Collected:
			SelfMeshRenderer.material = FlightManager.Instance.CollectedWaypointMaterial;
			break;
		}
	}
}
