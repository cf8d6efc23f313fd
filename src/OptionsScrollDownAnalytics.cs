using UnityEngine;

/// <summary>
/// This script will automatically log a Google Analytics event if the user scrolls the options extra page.
/// This is used to detect users viewing and scrolling down the newly added notification menu.
/// </summary>

public class OptionsScrollDownAnalytics : MonoBehaviour {
	
	#region Variables
	public UIScrollBar SelfScrollBar; //the scrollbar on the options panel
	private bool HasLoggedScrollThisOpen; //to log this event once, then not again until reset
	#endregion
	
	#region Init
	//This function runs when the options panel is loaded
	void OnEnable()
	{
		HasLoggedScrollThisOpen = false; //re-enable this event
	}
	#endregion
	
	#region Event Handling
	//This function runs on scroll change
	public void ScrollValueChanged()
	{
		if(SelfScrollBar.value >= 0.8f && !HasLoggedScrollThisOpen) //if we've passed 80% in the options panel - meaning the notification menu has become visible
		{
			GoogleAnalytics.Instance.LogEvent("Manual Tap Events", "Options Scrolled Bottom", string.Empty, 0);
			HasLoggedScrollThisOpen = true; //don't log again
		}
	}
	#endregion
	
}
