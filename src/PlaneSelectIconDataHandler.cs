using UnityEngine;

/// <summary>
/// This script is used to manage each plane select icon in the plane icon list (called by PlaneManager through a generation loop).
/// This script mainly serves as a management class, it will regulate both the configuratoin and states of each plane icon
/// </summary>

public class PlaneSelectIconDataHandler : MonoBehaviour {
	#region Variables
		
		public int PlaneID; //this icons plane ID in-case it needs to refer to itself
		
		public UISprite Border; //the border color, based on own state, animated by Border script in prefab
		public UISprite PlaneImage; //the plane icon image
		public UILabel PlaneTitle; //the plane title text
		
		public GameObject DiscountOverlay; //a reference to the discount overlay
		public UILabel DiscountLabel; //a reference to the discount label

		private GameObject LinkedPlaneSelectObject; //a local reference to the linked 3D plane-model in the Plane Select screen
		private Color StoredBorderColor; //store the border color,since the script will overwrite it on deselection
	#endregion
	#region Custom values
		public void SetValues(int ID, Color BorderColor, string PlaneSpriteName, string PlaneName, bool IsDiscounted, GameObject PlaneSelectObject, bool IsUsable = true, int DiscountAmount = 0)
		{
			PlaneID = ID; //save my plane id
			Border.color = BorderColor; //save the border colour
			StoredBorderColor = BorderColor; //save a local reference to it for the flashing script
			PlaneImage.spriteName = PlaneSpriteName; //update the plane image name
			PlaneTitle.text = PlaneName; //update the plane image title
			DiscountOverlay.SetActive(IsDiscounted && DiscountAmount > 0);
			DiscountLabel.text = "-" + DiscountAmount.ToString() + "%";
			LinkedPlaneSelectObject = PlaneSelectObject; //save a reference to the object to quickly hide all on the right hand side plane-select screen
			gameObject.SetActive(IsUsable); //disable us (hide from the list) if we're not usable in the current mission
		}
		
		public void SetSelectedState(bool IsSelected) //mark this icon as selected (or not selected if false) based on whether the player chose it manually
		{
			Border.color = IsSelected ? new Color(0.352f, 1.0f, 0.47f) : StoredBorderColor; //activate or deactivate selected
		}
	#endregion

	#region Clicked event
		void OnClick() //once pressed
		{
			if(SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining) //if we've passed training
			{
				SoundManager.Instance.PlaySound(SoundManager.SoundList.Click, 1.0f, 1.0f, false);
				PlaneManager.Instance.SelectPlane(PlaneID, true); //select the plane as a manual selection
			}
			else //we can't select planes unless we've passed the basic training
			{
				SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuButtonDeny, 1.0f, 1.0f, false);
				MessagePopupHandler.Instance.SetValues("Training Required!", "You must complete basic Cezzna training before you can browse other planes!", "Tap to continue!", true);
			}
		}
		#endregion
}
