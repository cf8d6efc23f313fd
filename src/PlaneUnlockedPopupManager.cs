using UnityEngine;

public class PlaneUnlockedPopupManager : MonoBehaviour {

	#region Script components
	public static PlaneUnlockedPopupManager Instance; //script instance
	#endregion

	#region Variables
	public UILabel NewPlaneLabel; //Plane unlocked label
	public UISprite PlaneIcon; //plane unlocked icon
	public GameObject Container; //the container of all the unlocked components
	#endregion


	#region Init
	void Awake() //once the scene starts
	{
		Instance = this; //create the instance so we can access it in other scripts
	}
	#endregion

	#region Values and buttons
	public void SetValues(int PlaneID) //set the popup values based on the ID received
	{
		Container.SetActive(true); //toggle the popup to visible
		SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuPlaneUnlocked, 1.0f, 1.0f, false);
		NewPlaneLabel.text = "You now own [c]" + PlaneManager.Instance.Planes[PlaneID].PlaneName + "![/c]"; //set the label
		PlaneIcon.spriteName = PlaneManager.Instance.Planes[PlaneID].IconSpriteName; //set the plane icon
	}
	
	public void ButtonClicked() //Used to close the panel and start the training mission
	{				
		Hide(); //hide the popup
		LevelManager.Instance.PrepareTrainingMission(PlaneManager.Instance.SelectedPlaneID); //prepare the training mission for the newly selected plane

		//save the last used game plane (used to save plane usage after executing a mission)
		SaveDataManager.Instance.PlayerAnalytics.LastUsedPlaneID = PlaneManager.Instance.SelectedPlaneID;
		SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics); //save the last plane used flag
	}
	
	public void SkipClicked() //used to close without playing training for users who like to just fly
	{
		Hide(); //hide the popup
		
		//save the last used game plane (used to save plane usage after executing a mission)
		SaveDataManager.Instance.PlayerAnalytics.LastUsedPlaneID = PlaneManager.Instance.SelectedPlaneID;
		SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics); //save the last plane used flag
		MessagePopupHandler.Instance.SetValues("Training skipped!", "You can still play the training mission for this plane at any time by tapping the '?' button inside the cockpit!", "Tap to continue!", false);

		//mark the training as done and refresh the plane list
		SaveDataManager.Instance.PlaneInfo[PlaneManager.Instance.SelectedPlaneID].HasCompletedTraining = true; //say we've completed training!
		SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Plane); //resave data
		PlaneManager.Instance.UpdatePlaneList();
		PlaneManager.Instance.SelectPlane(PlaneManager.Instance.SelectedPlaneID);
	}
	#endregion

	#region Misc
		public void Hide() //used to hide the popup
		{
			Container.SetActive(false); //toggle the popup to hidden
		}
		#endregion

}
