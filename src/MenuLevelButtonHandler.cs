/*
 * Responds to a tap on a menu level button. A locked level gets a popup explaining why plus a deny
 * sound, and an unlocked one becomes the active level and opens the Brief screen; both paths end
 * with a long haptic pulse.
 */
using UnityEngine;

public class MenuLevelButtonHandler : MonoBehaviour
{
	public int LevelID;
	
	void OnClick()
	{
		if(LevelManager.Instance.IsLevelLocked(LevelID))
		{
			// The popup shows the star shortfall: 30 required minus 22 earned reads as 8 more.
			if(LevelManager.Instance.IsLevelFreeFlight(LevelID))
				MessagePopupHandler.Instance.SetValues("Level locked!", "Earn " + (LevelManager.Instance.StarsRequiredToUnlock(LevelID) - GameManager.Instance.TotalStarsEarned) + " more stars to unlock this level!", "Tap to continue!");
			
			else
				MessagePopupHandler.Instance.SetValues("Level locked!", "Sorry but you must complete the previous levels first!", "Tap to continue!");
			
			SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuButtonDeny);
		}
		else
		{
			LevelManager.Instance.SetActiveLevelID(LevelID);
			LevelManager.Instance.LastBriefLevel = LevelID;
			LevelManager.Instance.SetLevelState(LevelManager.PlayerLevelStates.Menu);
			MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.Brief);
			
			SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuButtonClick);
		}
		
		// DO A STONG VIBRATION
		JarLoader.DoHapticFeedback(JarLoader.FeedbackStrength.Long);
	}
}
