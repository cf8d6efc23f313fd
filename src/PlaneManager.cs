using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlaneManager : MonoBehaviour {

	#region Cockpit References
	public enum CockpitReferences //all our cockpits to use for refs
	{
		Beluga,
		Airbus,
		Cessna,
		Default,
		SeaPlane
	}
	#endregion

	#region Variables
		public static PlaneManager Instance; //instance of this script
		
		public GameObject PlaneSelectIconContainer;
		public GameObject PlaneSelectIconTemplate;
		public RightPlaneInfoHandler PlaneSelectRightInfo;
		public AutoScrollUntilTouched AutoScroller;
		
		public UICenterOnChild PlaneSelectCenterOnChild; //the script on the plane icons list that allows them to center
		public UITable PlaneSelectUITable; //the UITable of all the plane icons
		
		public bool DebugAllPlanesFree = false; //if this is set to true then all planes will be free
		
		public List<PlaneInternalData> Planes = new List<PlaneInternalData>(); //our planes to choose from

		private List<GameObject> GeneratedPlaneIcons = new List<GameObject>(); //the generated list of plane icons.  This is used for centering in the ScrollView
		#endregion

	#region Accessed Variables
		public int TotalPlanes { get; set; } //our total amount of planes
		public int CurrentPlane { get; set; } //the current plane we've selected
		public int SelectedPlaneID { get; private set; } //the plane that is currently selected
		#endregion

	#region State management and initializing
		void Awake () //once the scene starts
		{
			Instance = this; //create the instance
			TotalPlanes = Planes.Count; //save the total amount of array elements we have in our plane array
		}
	
		public void Init() //once the game has loaded and we prepare the plane manager
		{
			SetOriginalPlanePositions(); //set the plane positions so we can reset while rotating
			GeneratePlaneList(); //generate all our plane icons
			if(!DoesOwnPlane(0)) //if we don't own the default plane
			{
				SilentPurchaseMarkUsedPlane(0); //player defaults to the Airbus (if someone was to reset their IAP purchases this gives them back the default plane)
			}
		}
	
		public void OnEnterPlaneSelection() //once we enter the plane selection menu
		{	
			UpdatePlaneList(); //update all the new plane icons based on whatever is free and unlocked currently
			if(IsPlaneUsable(LevelManager.Instance.ActiveLevelID, SaveDataManager.Instance.PlayerAnalytics.LastUsedPlaneID)) //if the last used plane is usable in the current level
			{
				SelectPlane(SaveDataManager.Instance.PlayerAnalytics.LastUsedPlaneID, false); //select the last used plane without animation
			}
			else
			{
				SelectPlane(GetFirstUsablePlane(LevelManager.Instance.ActiveLevelID), true); //else select the first usable plane
				if(!CanAffordAnyUsablePlanes(LevelManager.Instance.ActiveLevelID))
				{
					MessagePopupHandler.Instance.SetValues("Not enough cash!", "Can't afford a plane for this mission yet!" +
																				"\nPlay previous missions to get more cash and earn unobtained stars!" +
																				"\n\n[c][FF5500]Or tap your cash total to get more now![-][/c]", "Tap to continue!", false);
				}
			}
			if(DebugAllPlanesFree)
			{
				MessagePopupHandler.Instance.SetValues("Debug mode!", "All planes are free in this build for testing!", "Tap to continue!", false);
			}
		}
		#endregion

	#region Plane Select data
		private void SetOriginalPlanePositions() //called on game start
		{
			foreach(PlaneInternalData PlanePointer in Planes) //run through all our possible planes so far
			{
				PlanePointer.OriginalPos = PlanePointer.PlaneSelectModel.transform.position; //set the original position
				PlanePointer.OriginalRot = PlanePointer.PlaneSelectModel.transform.rotation; //set the original rotation
			}
		}
		
		public void ResetPlanePositions() //called from spring rotation
		{
			foreach(PlaneInternalData PlanePointer in Planes) //run through all our possible planes so far
			{
				PlanePointer.PlaneSelectModel.transform.position = PlanePointer.OriginalPos; //reset the planes to their original position so rotation doesn't screw up shop prices
				PlanePointer.PlaneSelectModel.transform.rotation = PlanePointer.OriginalRot; //reset the planes to their original position so rotation doesn't screw up shop prices
			}
		}
	
		public void MarkSelectedPlane(int PlaneID) //used to change the border indicator on the plane icon
		{
			if(SelectedPlaneID >= 0) //if the previous selected plane is valid
			{
				GeneratedPlaneIcons[SelectedPlaneID].GetComponent<PlaneSelectIconDataHandler>().SetSelectedState(false); //unmark the border
			}
			if(PlaneID >= 0) //if the newly saved ID is valid
			{
				GeneratedPlaneIcons[PlaneID].GetComponent<PlaneSelectIconDataHandler>().SetSelectedState(true); //mark the border
			}
			SelectedPlaneID = PlaneID; //Mark the new plane as currently selected
		}

		public void SelectPlane(int PlaneID, bool ManualSelection = true) //used to select a plane based on ID and show it in the sideplane
		{
			HideAllPlaneSelectPlanes(); //we need to hide other planes that may be selected on the side plane select

			if(PlaneID < 0 || !IsPlaneUsable(LevelManager.Instance.ActiveLevelID, PlaneID)) //if this plane is invalid in the current mission
			{
				MarkSelectedPlane(-1); //mark the selected as -1
				return; //quit because this plane can't be chosen
			}

			PlaneInternalData PlaneInfo = Instance.Planes[PlaneID]; //grab the plane's info

			PlaneInfo.PlaneSelectModel.SetActive(true); //enable the model

			if(LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.PlaneSelection) //if the current level state is plane selection
			{

				string PlaneName = PlaneInfo.PlaneName; //local reference speeds
				float Speed = PlaneInfo.Speed; //local reference Speed
				float Handling = PlaneInfo.Handling; //local reference Handling
				float Weight = PlaneInfo.Weight; //local reference Weight
				float Fuel = PlaneInfo.Fuel; //local reference Fuel
				int Seats = PlaneInfo.Seats; //local reference Seats

				bool OwnPlane = DoesOwnPlane(PlaneID); //local reference to owning this plane
				bool LevelRequirementMet = IsRequiredPlaneLevel(PlaneID); //local reference for meeting game level progression for this plane
				bool IsRewardedOnly = IsPlaneRewardedOnly(PlaneID); //local reference for whether this plane is reward sealed
				bool CompletedTraining = HasCompletedTraining(PlaneID); //local reference whether the user has passed training or not
				string ShortRewardLockMessage = Planes[PlaneID].ShortRewardLockMessage; //get the locked plane message for the convenience button
				string LockedDetails = Planes[PlaneID].UnlockViaRewardLockMessage; //get the locked plane message for the currently selected plane

				int PlanePrice = 0;
				long TimeStamp = (long)(System.DateTime.UtcNow - GameManager.Instance.EpochStart).TotalSeconds; //grab the current play timestamp
				if(SaveDataManager.Instance.PlaneInfo[PlaneID].DiscountPercentage > 0) //if this plane has a discount
				{
					if(SaveDataManager.Instance.PlaneInfo[PlaneID].DiscountEndTimestamp - TimeStamp > 0) //if we're still in discount mode
					{
						PlanePrice = PlaneManager.Instance.Planes[PlaneID].Price - Mathf.RoundToInt(Instance.Planes[PlaneID].Price * ((float)SaveDataManager.Instance.PlaneInfo[PlaneID].DiscountPercentage /100.0f)); //calculate the new plane price with the base price, discounted minus the percentage off
					}
				}
				else //this plane isn't discounted
				{
					PlanePrice = PlaneInfo.Price; //update the local price with the regular price
				}
				

				PlaneSelectRightInfo.SetValues(PlaneName, Speed, Handling, Weight, Fuel, Seats, OwnPlane, CompletedTraining, LevelRequirementMet, IsRewardedOnly,
												ShortRewardLockMessage, LockedDetails, PlanePrice, false); //update the plane data from the PlaneInfo on the right side plane select screen

				if(ManualSelection) //if this was a manual choice, by the player, then we've interacted and we should disable the auto side scrolling
				{
					AutoScroller.Touched(); //Touched has occurred, so disable auto scroll
				}
				else //if this wasn't a manual choice, then we should focus it, on selection screen enter
				{	
					AutoScroller.Touched(); //disable the automatic side scroller
					//force center on it too
					PlaneSelectCenterOnChild.enabled = true; //Enable the script
					PlaneSelectCenterOnChild.Recenter(); //recenter, just encase
					PlaneSelectCenterOnChild.CenterOn(GeneratedPlaneIcons[PlaneID].transform); //center on this plane
					PlaneSelectCenterOnChild.onFinished += new SpringPanel.OnFinished(FinishedInitialCentering); //once it's done, go ahead and disable the script
					StartCoroutine(CenterOnNextFrame(GeneratedPlaneIcons[PlaneID].transform)); //start a delayed recenter to re-snap to center (we were snapping 1 off for some reason on screen enter)
				}
			}
			MarkSelectedPlane(PlaneID); //update the selected plane info
		}

		//this delayed recenter was implemented because sideplane selection was snapping the center one over on classic/classic plus -- idk why, probably padding/widget interactions
		private IEnumerator CenterOnNextFrame(Transform ObjTransform) //used to re-center on the plane selected
		{
			yield return new WaitForEndOfFrame(); //wait until the end of the frame
			PlaneSelectCenterOnChild.CenterOn(ObjTransform); //force center on it too
		}

		public void FinishedInitialCentering() //after plane icon enter centering has completed
		{
			PlaneSelectCenterOnChild.onFinished -= FinishedInitialCentering; //one call per centering
			PlaneSelectCenterOnChild.enabled = false; //disable the component
			AutoScroller.Activate(); //start auto scrolling
		}
		#endregion

	#region Plane Icon management
		private void GeneratePlaneList() //procedurally generate all our plane icons in the plane icon list
		{
			long TimeStamp = (long)(System.DateTime.UtcNow - GameManager.Instance.EpochStart).TotalSeconds; //grab the current play timestamp
			for(int x = 0; x < TotalPlanes; x++) //start a loop the amount of planes we have
			{
				GameObject NewPlaneIconObj = NGUITools.AddChild(PlaneSelectIconContainer, PlaneSelectIconTemplate); //add a child to our plane icons list
				GeneratedPlaneIcons.Add(NewPlaneIconObj); //add this icon to our generated list
				CalculatePlaneIconInfo(TimeStamp, x, NewPlaneIconObj); //calculate some variables to set
			}
			PlaneSelectUITable.Reposition(); //force an update post populating *IMPORTANT ON MOBILE
		}
		
		public void UpdatePlaneList() //used on plane selection open
		{
			long TimeStamp = (long)(System.DateTime.UtcNow - GameManager.Instance.EpochStart).TotalSeconds; //grab the current play timestamp
			for(int x = 0; x < TotalPlanes; x++) //start a loop the amount of planes we have
			{
				CalculatePlaneIconInfo(TimeStamp, x, GeneratedPlaneIcons[x]); //calculate some variables to set
			}
			PlaneSelectUITable.Reposition(); //force an update post populating *IMPORTANT ON MOBILE
		}

		public int GetFirstUsablePlane(int LevelID) //This function returns the first or -1 plane that can be used in the given mission
		{
			for(int i = 0; i < Instance.Planes.Count; i++)
			{
				if(IsPlaneUsable(LevelID, i))
				{
					return i;
				}
			}
			return -1;
		}

		public bool CanAffordAnyUsablePlanes(int LevelID)
		{
			if(DebugAllPlanesFree)
			{
				return true;
			}
			for(int i = 0; i < Instance.Planes.Count; i++)
			{
				if(IsPlaneUsable(LevelID, i))
				{
					if(CanAffordPlanePrice(i) || DoesOwnPlane(i))
					{
						return true;
					}
				}
			}
			return false;
		}

		public bool IsPlaneUsable(int LevelID, int PlaneID)
		{
			bool ValidPlane = false;
			
			switch(LevelID) //each level we should set what plane are allowed
			{
				case 3: //Levittown
					if(PlaneID == 0 || PlaneID == 7) //Airbus and ATR72
					{ValidPlane = true;}
					break;
				case 4: //Bruntingthorpe
					if(PlaneID == 7) //ATR72
					{ValidPlane = true;}
					break;
				
				case 8: //Flight School Training 1
					if(PlaneID == 0 || PlaneID == 7 || PlaneID == 2) //Airbus, ATR72 and cessna
					{ValidPlane = true;}
					break;
				case 9: //Pinal
					if(PlaneID == 7 || PlaneID == 2) //ATR72 and cessna
					{ValidPlane = true;}
					break;
				
				case 13: //Flight School Training 2
					if(PlaneID == 0 || PlaneID == 7 || PlaneID == 2 || PlaneID == 9) //Airbus, ATR72, Cessna and ATR42
					{ValidPlane = true;}
					break;
				case 14: //Hanford
					if(PlaneID == 9) //ATR42
					{ValidPlane = true;}
					break;
				
				case 18: //Flight School Training 3
					if(PlaneID == 0 || PlaneID == 7 || PlaneID == 2 || PlaneID == 9 || PlaneID == 11 || PlaneID == 8) //Airbus, ATR72, Cessna, ATR42, NP50 and FireFighter
					{ValidPlane = true;}
					break;
				case 19: //Wofford
					if(PlaneID == 0 || PlaneID == 11) //Airbus and NP50 (we can't count the terrain fire fighter with usability)
					{ValidPlane = true;}
					break;
				
				case 23: //Flight School Training 4
					if(PlaneID == 0 || PlaneID == 7 || PlaneID == 2 || PlaneID == 9 || PlaneID == 11 || PlaneID == 8 || PlaneID == 1 || PlaneID == 4) //Airbus, ATR72, Cessna, ATR42, NP50, FireFighter, SeaBird and SeaPlane
					{ValidPlane = true;}
					break;
				case 24: //Lake Simcoe
					if(PlaneID == 1) //SeaBird
					{ValidPlane = true;}
					break;
				
				case 28: //Flight School Training 5
					if(PlaneID == 0 || PlaneID == 7 || PlaneID == 2 || PlaneID == 9 || PlaneID == 11 ||
						PlaneID == 8 || PlaneID == 1 || PlaneID == 4 || PlaneID == 6) //Airbus, ATR72, Cessna, ATR42, NP50, FireFighter, SeaBird, SeaPlane and Beluga
					{ValidPlane = true;}
					break;
				case 29: //ATR Vs Airbus
					if(PlaneID == 7) //ATR72
					{ValidPlane = true;}
					break;
				
				case 33: //Flight School Training 6
					if(PlaneID == 0 || PlaneID == 7 || PlaneID == 2 || PlaneID == 9 || PlaneID == 11 || PlaneID == 8 ||
						PlaneID == 1 || PlaneID == 4 || PlaneID == 6 || PlaneID == 3) //Airbus, ATR72, Cessna, ATR42, NP50, FireFighter, SeaBird, SeaPlane, Beluga and GlobalMaster
					{ValidPlane = true;}
					break;
				case 34: //Moose Jaw
					if(PlaneID == 3) //GlobalMaster
					{ValidPlane = true;}
					break;
				case 39: //Kenai Fires
					if(PlaneID == 10) //FireBird
					{ValidPlane = true;}
					break;
				default: //any other mission
					ValidPlane = true; //there are no planes specifically omitted from usage
					break;
			}

			return ValidPlane; //return the result
		}

		public void CalculatePlaneIconInfo(long Timestamp, int PlaneID, GameObject PlaneSelectIcon) //calculate the state of the icon and set the values
		{
			Color BorderDrawColor = Color.white; //the default border color			
			string PlaneSpriteName = Planes[PlaneID].IconSpriteName; //grab the icon sprite name
			string PlaneName = Planes[PlaneID].PlaneShortName.ToLower(); //grab the plane's short name to display beneath
			
			bool IsDiscounted = false; //default discount to false
			int DiscountAmount = 0; //default discount amount to 0
			bool IsUsable = IsPlaneUsable(LevelManager.Instance.ActiveLevelID, PlaneID); //default the usable variable

			GameManager.Instance.UpdateDiscountPercentages(); //update the discount percentage values since time has passed

			if(SaveDataManager.Instance.PlaneInfo[PlaneID].DiscountPercentage > 0) //if the player has some discount towards this plane
			{
				BorderDrawColor = new Color(1.0f, 0.784f, 0.211f); //set the border to reflect the discount (Gold/Yellow)
				IsDiscounted = true; //the plane is discounted
				DiscountAmount = SaveDataManager.Instance.PlaneInfo[PlaneID].DiscountPercentage; //pass the discount percentage to the plane handler icon value
			}

			PlaneSelectIcon.GetComponent<PlaneSelectIconDataHandler>().SetValues(PlaneID, BorderDrawColor, PlaneSpriteName, PlaneName, IsDiscounted, Planes[PlaneID].PlaneSelectModel, IsUsable, DiscountAmount); //set the values

		}
		#endregion

	#region Get Values
		
		//Hide all the plane models in the select content
		public void HideAllPlaneSelectPlanes()
		{
			for(int i = 0; i < TotalPlanes; i++)
			{
				Planes[i].PlaneSelectModel.SetActive(false);
			}
		}

		public PlaneInternalData GetPlaneData(int ID) //returns the plane data for the given ID
		{
			return Planes[ID];
		}


		public bool HasCompletedTraining(int ID) //returns whether this plane has been trained on
		{
			return SaveDataManager.Instance.PlaneInfo[ID].HasCompletedTraining;
		}

		public bool IsRequiredPlaneLevel(int ID) //returns whether we've met the required plane level (for when levels are sequenced, like training)
		{
			return LevelManager.Instance.TotalScreensUnlocked() >= Planes[ID].MinRequiredLevel;
		}

		public bool IsPlaneRewardedOnly(int ID) //returns if this plane is a reward only plane (so you can't buy it)
		{
			return Planes[ID].IsUnlockedViaRewardOnly;
		}

		public bool CanAffordPlanePrice(int ID) //returns whether we can afford the given plane's ID
		{
			if(DebugAllPlanesFree)
			{
				return true;
			}
			GameManager.Instance.UpdateDiscountPercentages();
			return SaveDataManager.Instance.CoinInfo >= Planes[ID].Price - Mathf.RoundToInt(Planes[ID].Price * ((float)SaveDataManager.Instance.PlaneInfo[ID].DiscountPercentage /100.0f)); //return whether we have enough coins to purchase this plane
		}

		public bool CanPurchasePlane(int ID, bool ShowMessage = false) //returns whether we can purchase the plane with the given ID
		{
			bool LevelRequirementMet = IsRequiredPlaneLevel(ID); //get whethwer we meet the plane's required player level
			bool CanAfford = CanAffordPlanePrice(ID); //check whether we can afford it too
			bool IsRewardOnly = IsPlaneRewardedOnly(ID); //check whether we require a reward to get it and not just straight buy it
			
			if(DebugAllPlanesFree)
			{
				return true;
			}

			if(ShowMessage) //if we should display a message to the player
			{
				if(!LevelRequirementMet) //if we don't meet player level requirements
				{
					MessagePopupHandler.Instance.SetValues("Plane locked!", "Sorry but you must unlock the " + LevelManager.Instance.PageNames[Planes[ID].MinRequiredLevel] + " to purchase this plane!", "Tap to continue!", false);
				}
				else if(IsRewardOnly) //if this plane was locked to rewarded ads
				{
					MessagePopupHandler.Instance.SetValues("Plane locked!", Planes[ID].UnlockViaRewardLockMessage, "Tap to continue!", false);
				}
				else if(!CanAfford) //if we don't have enough coins to buy it
				{
					MessagePopupHandler.Instance.SetValues("Not enough coins!", "Sorry but you don't have enough coins to unlock this plane yet!" +
																				"\nWould you like to get more coins now?", "Tap to continue!", false);
				}
			}
			return LevelRequirementMet && CanAfford && !IsRewardOnly; //if all checks passed then we can purchase the plane
		}
		#endregion

	#region Purchasing planes
		public bool DoesOwnPlane(int ID) //returns whether the player owns the given plane by its ID
		{
			return SaveDataManager.Instance.PlaneInfo[ID].IsOwned; //returns the plane's owned state from the save data
		}
		
		public bool PurchasePlane(int ID) //a function to purchase the requested plane by ID
		{
			GameManager.Instance.UpdateDiscountPercentages();
			if(!DebugAllPlanesFree)
			{
				CoinsManager.Instance.RemoveCoins(Planes[ID].Price - Mathf.RoundToInt(Planes[ID].Price * ((float)SaveDataManager.Instance.PlaneInfo[ID].DiscountPercentage /100.0f))); //remove the coins from our wallet
			}
			SaveDataManager.Instance.PlaneInfo[ID].IsOwned = true; //mark this plane as owned
			OneSignal.SendTag("PlanesOwned", ID.ToString()); //send a tag to indicate the plane has been purchased
			SaveDataManager.Instance.PlayerAnalytics.TotalPlanesUnlocked++; //up the planes purchased count
			PlaneUnlockedPopupManager.Instance.SetValues(ID); //trigger the plane unlocked popup
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Plane); //save the plane settings - which now has the unlocked plane
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics); //save the analytics - which now has the planes unlocked variable updated
			return true; //there was no issue with the purchase
		}
		
		public bool SilentPurchaseMarkUsedPlane(int ID) //a function to purchase the requested plane by ID and mark it as used.  This is used for IAP rewards, in-case someone resets their purchases - gives them back the default plane
		{
			GameManager.Instance.UpdateDiscountPercentages();
			if(!DebugAllPlanesFree)
			{
				CoinsManager.Instance.RemoveCoins(Planes[ID].Price - Mathf.RoundToInt(Planes[ID].Price * ((float)SaveDataManager.Instance.PlaneInfo[ID].DiscountPercentage /100.0f))); //remove the coins from our wallet
			}
			SaveDataManager.Instance.PlaneInfo[ID].IsOwned = true; //mark this plane as owned
			OneSignal.SendTag("PlanesOwned", ID.ToString()); //send a tag to indicate the plane has been purchased
			SaveDataManager.Instance.PlayerAnalytics.LastUsedPlaneID = ID; //set this as our last used plane so it automatically selects it when the plane screen opens
			SaveDataManager.Instance.PlayerAnalytics.TotalPlanesUnlocked++; //up the planes purchased count
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Plane); //save the plane settings - which now has the unlocked plane
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics); //save the analytics - which now has the planes unlocked variable updated
			return true; //there was no issue with the purchase
		}
		#endregion
}
