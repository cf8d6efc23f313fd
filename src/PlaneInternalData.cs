using UnityEngine;

/// <summary>
/// This class holds theunderlying plane data in the Planes list in PlaneManager
/// </summary>

[System.Serializable]
public class PlaneInternalData {

	#region Refs
	public string PlaneName; //this plane's full name
	public string PlaneShortName; //this plane's short name (for icons)
	public string IconSpriteName; //the icon's sprite name
	#endregion

	#region Variables
	public float Speed; //the speed score
	public float Handling; //the handling score
	public float Weight; //the weight score
	public float Fuel; //the fuel score
	public float ZoomDistance; //this plane's cockpit zoom. Larger is normal for bigger planes.
	#endregion

	#region Int refs
	public int Seats; //this plane's amount of seats
	public int Price; //the plane's price
	public int MinRequiredLevel; //the minimum required game level to access the plane
	#endregion

	#region Check booleans
	public bool IsSeaPlane; //if we are a sea plane
	public bool IsUnlockedViaRewardOnly;
	#endregion

	#region Locked plane message
	[Multiline]
	public string UnlockViaRewardLockMessage; //The message we send to the player if this plane is sealed behind a reward
	[Multiline]
	public string ShortRewardLockMessage; //The short/smaller message for the plane convinience button
	#endregion

	#region Other configs
	public PlaneConfig PlaneSettings; //holds all our game settings for the plane
	#endregion

	#region Objects
	public GameObject PlaneSelectModel; //The plane select model
	public PlaneManager.CockpitReferences CockpitRef; //the cockpit mesh we're using
	#endregion

	#region Local transforms
	public Vector3 OriginalPos { get; set; } //used to resetting the plane's select screen position
	public Quaternion OriginalRot { get; set; } //used to resetting the plane's select screen position
	#endregion

}
