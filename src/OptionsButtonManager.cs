using UnityEngine;
using System.Collections.Generic; //for list

//This script will manage all options buttons (like notifications, battery save, sound and quality).
//It includes an array you can set up in the inspector to put button handlers in groups, allowing you to have buttons that manage eachother.
//This is useful for when (like I've done here) mutually exclusive options are grouped.  Hence you can only have one graphics option enabled per option

public class OptionsButtonManager : MonoBehaviour {
	
	#region Button Action Enuns
	//LIST OF POSSIBLE BUTTON ACTIONS
	public enum ButtonAction {
		ToggleNotifications,
		ToggleNotificationsVibration,
		ToggleNotificationsSound,
		
		ToggleSound,
		ToggleSoundMusic,
		ToggleSoundEffects,
		
		SetQualityHigh,
		SetQualityMedium,
		SetQualityLow,
		
		SetTiltControls,
		SetButtonControls,
		
		ToggleBatterySave
	}
	#endregion
	
	#region Variables
	public static OptionsButtonManager Instance; //script instance
	
	//All enabled/disabled/different states of a button will only have different sprites, as the script handles the rest (even outlines)
	public string EnabledSpriteName;
	public string DisabledSpriteName;
	
	//This holds all groups of buttons.  Each group can be mutually exclusive (like 1 graphics option has to be always enabled)
	public List<OptionHandlerGroups> OptionButtonHandlers = new List<OptionHandlerGroups>();
	
	#endregion
	
	#region Initializing
	void Awake()
	{
		Instance = this; //set the script instance
	}
	#endregion
	
	#region Finding and setting option buttons
	
	//This function allows you to find the option button group based on the button action provided.
	public OptionHandlerGroups FindOptionButtonGroup(ButtonAction RequestedButtonAction)
	{	
		foreach(OptionHandlerGroups OptionButtonGroup in OptionButtonHandlers) //run through every button group
		{
			foreach(OptionsButtonHandler OptionButtonPointer in OptionButtonGroup.OptionButtonHandlers) //run through every button in the group
			{
				if(OptionButtonPointer.CurrentButtonAction == RequestedButtonAction) //if the requested actuion matches this button
				{
					return OptionButtonGroup; //return the group
				}
			}
		}
		return null; //return null, we didn't find anything
	}

	//This function allows you to find the option button based on the button action provided.
	public OptionsButtonHandler FindOptionButtonHandler(ButtonAction RequestedButtonAction)
	{	
		foreach(OptionHandlerGroups OptionButtonGroup in OptionButtonHandlers) //run through every button group
		{
			foreach(OptionsButtonHandler OptionButtonPointer in OptionButtonGroup.OptionButtonHandlers) //run through every button in the group
			{
				if(OptionButtonPointer.CurrentButtonAction == RequestedButtonAction) //if the requested actuion matches this button
				{
					return OptionButtonPointer; //return the instance of the button
				}
			}
		}
		return null; //return null, we didn't find anything
	}

	//This function allows you to set an option by swapping the graphics as well as calling the right functions in the GameManager
	public bool SetButton(ButtonAction RequestedButtonAction, bool Enabled, bool ScriptAction = false)
	{		
		bool Success = true; //success variable to return

		OptionHandlerGroups GroupObj = FindOptionButtonGroup(RequestedButtonAction); //find the button group we need
		OptionsButtonHandler ButtonObj = FindOptionButtonHandler(RequestedButtonAction); //find the button object
		
		if(ButtonObj == null || GroupObj == null) //if we didn't find a button
		{
			return false; //return false, we encountered an error
		}
		
		if(GroupObj.OnlyAllowOneActive) //if we're only allowing one option to be active at a time
		{
			if(!Enabled) //if the button is being disabled - refused, because this forces at least 1 button to always be enabled
			{
				return false; //return false since we can't disable with this call
			}
			foreach(OptionsButtonHandler ButtonHandlerPointer in GroupObj.OptionButtonHandlers) //go through each button in the group
			{
				ButtonHandlerPointer.ToggleState(false); //simply turn all the buttons off.  This will continue through in a moment to mark the correct one on
			}
		}
		
		ButtonObj.ToggleState(Enabled); //toggle this button to the enabled/disabled state
		
		switch(RequestedButtonAction) //this switch statement will mark the correct button in the group as disabled, change the graphics on all them to the toggled state, as well as perform the requested action
		{
			case ButtonAction.ToggleNotifications: //if the button action is ToggleNotifications
				GameManager.Instance.SetNotifications(Enabled); //go ahead and change the game manager policy
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Notifications " + (Enabled ? "enabled" : "disabled"), string.Empty, 0); //log the event for google analytics
				}
				break;
			case ButtonAction.ToggleNotificationsVibration:
				GameManager.Instance.SetNotificationsVibration(Enabled); //go ahead and change the game manager policy
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Notification vibration " + (Enabled ? "enabled" : "disabled"), string.Empty, 0); //log the event for google analytics
				}
				break;	
			case ButtonAction.ToggleNotificationsSound:
				GameManager.Instance.SetNotificationsSound(Enabled); //go ahead and change the game manager policy
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Notification sound " + (Enabled ? "enabled" : "disabled"), string.Empty, 0); //log the event for google analytics
				}
				break;		

				
			case ButtonAction.ToggleSound:
				GameManager.Instance.SetSound(Enabled); //go ahead and change the game manager policy
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Master sound " + (Enabled ? "enabled" : "disabled"), string.Empty, 0); //log the event for google analytics
				}
				break;
			case ButtonAction.ToggleSoundMusic:
				GameManager.Instance.SetSoundMusic(Enabled); //go ahead and change the game manager policy
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Music " + (Enabled ? "enabled" : "disabled"), string.Empty, 0); //log the event for google analytics
				}
				break;
			case ButtonAction.ToggleSoundEffects:
				GameManager.Instance.SetSoundEffects(Enabled); //go ahead and change the game manager policy
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Effects " + (Enabled ? "enabled" : "disabled"), string.Empty, 0); //log the event for google analytics
				}
				break;		

			case ButtonAction.ToggleBatterySave:
				if(!ScriptAction) //only show battery save warning for manual taps, not if it loads this way
				{
					if(Enabled)
					{
						MessagePopupHandler.Instance.SetValues("Battery Save Mode",
																"Battery save mode limits the framerate of the game so your device doesn't work as hard!" +
																"\n\n[c][FF3333]Lowering quality level will also improve battery usage![-][/c]",
																"Tap to continue!", false);
					}
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Battery save " + (Enabled ? "enabled" : "disabled"), string.Empty, 0); //log the event for google analytics
				}
				GameManager.Instance.SetBatterySave(Enabled); //go ahead and change the game manager policy
			break;	

			
			case ButtonAction.SetQualityHigh: //if the button action requested was SetQualityHigh
				GameManager.Instance.SetQualityLevel(GameManager.QualityLevels.High); //go ahead and make the requested quality option
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "High quality set", string.Empty, 0); //log the event for google analytics
				}
				break;
			case ButtonAction.SetQualityMedium: //if the button action requested was SetQualityMedium
				GameManager.Instance.SetQualityLevel(GameManager.QualityLevels.Mid); //go ahead and make the requested quality option
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Medium quality set", string.Empty, 0); //log the event for google analytics
				}
				break;
			case ButtonAction.SetQualityLow: //if the button action requested was SetQualityLow
				GameManager.Instance.SetQualityLevel(GameManager.QualityLevels.Low); //go ahead and make the requested quality option
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Low quality set", string.Empty, 0); //log the event for google analytics
				}
				break;


			case ButtonAction.SetTiltControls: //if the button action requested was SetTiltControls
				GameManager.Instance.SetControlMethod(GameManager.ControlModes.Accelerometer); //go ahead and make the requested control method option
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Options tilt controls set", string.Empty, 0); //log the event for google analytics
				}
				break;
			case ButtonAction.SetButtonControls: //if the button action requested was SetButtonControls
				GameManager.Instance.SetControlMethod(GameManager.ControlModes.Buttons); //go ahead and make the requested control method option
				if(!ScriptAction)
				{
					GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Options button controls set", string.Empty, 0); //log the event for google analytics
				}
				break;		


			default: //if the requested action falls outside the usable bounds, defined by enums
				Success = false; //set success to false, an invalid button action was passed
				break;
		}
		if(Success) //if the button action was valid
		{
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings); //save the data class for settings
		}
		return Success; //return the result
	}
	#endregion
	
}
