/*
 * Fills one level-select icon from plain values passed in by the caller. It sets the "new" badge
 * and its tween, the title, sprite and border tint, and the lock overlay. The lower label shows
 * one of two things: for a normal level, the coin reward and up to three star tints; for an
 * unlocked free-flight level, the total flight time.
 */
using UnityEngine;

public class LevelSelectIconDataHandler : MonoBehaviour {
	public TweenScale NewLevelTween;
	public UILabel LevelTitle;
	public UISprite LevelIcon;
	public UISprite LevelBorder;
	public UILabel LevelReward, LevelNew;
	public GameObject LockOverlay;
	public UILabel ReqStarCount;
	public UISprite Star1, Star2, Star3;

	public void SetValues(string LevelSpriteName, string LevelName, int TotalStarsEarned, int StarsReqFreeFlight, int BaseCoinReward, bool IsLocked, bool IsFreeFlight, bool IsBossLevel, bool IsNewLevel, float TotalFlightTime = 0f) {
		// The badge plays for a new normal level only if it is unlocked and not free-flight. A
		// boss level shows the badge whenever IsNewLevel is set, whether or not it is locked.
		if (IsNewLevel && !IsBossLevel && !IsLocked && !IsFreeFlight) {
			NewLevelTween.PlayForward();
			LevelNew.cachedGameObject.SetActive(true);
		} else if (IsBossLevel) {
			if (IsNewLevel) {
				NewLevelTween.PlayForward();
				LevelNew.cachedGameObject.SetActive(true);
			} else {
				NewLevelTween.enabled = false;
				LevelNew.cachedGameObject.SetActive(false);
			}
		} else {
			NewLevelTween.enabled = false;
			LevelNew.cachedGameObject.SetActive(false);
		}

		// In debug stats mode, the title's parent widget has its top anchor lowered to 0.8 of its
		// relative height, which makes room on the icon.
		if (LevelManager.Instance.DebugLevelSelectShowStats) {
			LevelTitle.transform.parent.GetComponent<UIWidget>().topAnchor.relative = 0.8f;
			LevelTitle.transform.parent.GetComponent<UIWidget>().ResetAndUpdateAnchors();
		}

		LevelTitle.text = LevelName.ToLower();
		LevelIcon.spriteName = LevelSpriteName;
		LevelBorder.color = IsBossLevel ? new Color(1.0f, 0.784f, 0.211f) : Color.white;

		// Star sprites are optional and null-checked. With TotalStarsEarned = 2, Star1 and Star2
		// turn white and Star3 turns black.
		if (!IsFreeFlight) {
			LevelReward.text = "+:space::space:[459F49]$[-]:space:" + BaseCoinReward.ToString();
			if(Star1 != null) {
				Star1.color = TotalStarsEarned >= 1 ? Color.white : Color.black;
			}

			if (Star2 != null) {
				Star2.color = TotalStarsEarned >= 2 ? Color.white : Color.black;
			}

			if (Star3 != null) {
				Star3.color = TotalStarsEarned >= 3 ? Color.white : Color.black;
			}
		} else if (IsLocked) {
			ReqStarCount.text = StarsReqFreeFlight.ToString() + " :star:";
		} else {
			// Flight time is split into minutes and seconds, and single digits are zero-padded.
			// For example, 125 seconds gives 2 and 5, which display as "02 : 05".
			int TotalMinutes = Mathf.FloorToInt(TotalFlightTime / 60);
			int TotalSeconds = Mathf.FloorToInt(TotalFlightTime) % 60;

			LevelReward.text = "total flight time: [FF8800]" +
				(TotalMinutes.ToString().Length < 1 ? "00" : TotalMinutes.ToString().Length < 2 ? "0" : string.Empty) + TotalMinutes.ToString() + " : " +
				(TotalSeconds.ToString().Length < 1 ? "00" : TotalSeconds.ToString().Length < 2 ? "0" : string.Empty) + TotalSeconds.ToString() + "[-]";
		}

		LockOverlay.SetActive(IsLocked);
	}
}
