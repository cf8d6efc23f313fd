/*
 * A press on an option button asks OptionsButtonManager.SetButton for the opposite of IsEnabled,
 * and plays click feedback only when that returns true. IsEnabled itself changes only through
 * ToggleState, which also swaps the sprite and dims child widgets to 0.3 alpha when disabled.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class OptionHandlerGroups
{
	public bool OnlyAllowOneActive;
	public List<OptionsButtonHandler> OptionButtonHandlers = new List<OptionsButtonHandler>();
}

public class OptionsButtonHandler : MonoBehaviour
{
	public bool IsEnabled { get; private set; }
	
	public OptionsButtonManager.ButtonAction CurrentButtonAction;
	
	public UISprite SelfToggleSprite;
	
	public List<UIWidget> ChildWidgets = new List<UIWidget>();
	
	void OnPress(bool IsDown)
	{
		if(!IsDown) return;
		
		
		bool ButtonResult = OptionsButtonManager.Instance.SetButton(CurrentButtonAction,!IsEnabled);
		
		if(ButtonResult)
		{
			SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuButtonClick);
		
			// DO A STONG VIBRATION
			JarLoader.DoHapticFeedback(JarLoader.FeedbackStrength.Long);
		}
	}
	
	public void ToggleState()
	{
		IsEnabled = !IsEnabled;
		
		SelfToggleSprite.spriteName = IsEnabled ?
			OptionsButtonManager.Instance.EnabledSpriteName :
			OptionsButtonManager.Instance.DisabledSpriteName;
		
		if(ChildWidgets.Count > 0)
			SetChildState(IsEnabled);
	}
	
	public void ToggleState( bool ForceState )
	{
		// Flips only when the state differs, so passing the current state leaves the sprite and
		// children untouched.
		if(IsEnabled != ForceState)
			ToggleState();
	}
	
	public void SetChildState(bool Enabled)
	{
		foreach(UIWidget Widget in ChildWidgets)
			Widget.alpha = Enabled ? 1 : 0.3f;
	}
}
