/*
 * Sets up one page of the level-select strip. It anchors the page to its slot in the container,
 * writes a title with the reward per star, and shows a lock screen naming the mission that unlocks
 * it. It also registers its transform with LevelSelectScreenManager, so the order of SetValues
 * calls sets page order there.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectionPageHandler : MonoBehaviour {
	public UIWidget SelfWidget;
	public GameObject Lockscreen;
	public UILabel LockscreenLabel;
	public UISprite LockscreenSprite;
	public UILabel PageTitle;
	public List<GameObject> LevelIconList = new List<GameObject>();

	public List<GameObject> GetIcons() {
		// Only logs when the count differs from five; the list is returned either way.
		if (LevelIconList.Count != 5) {
			Debug.Log("Level icon list count is incorrect!");
		}

		return LevelIconList;
	}

	public void SetValues(int PageID, string PageName, bool IsPageLocked, GameObject LevelSelectContainer) {
		// The horizontal anchors are relative PageID and PageID + 1, so page 2 spans from two to
		// three container widths, and the vertical anchors span the full height.
		SelfWidget.SetAnchor(LevelSelectContainer, PageID, 0, 0, 0, PageID + 1, 0, 1, 0);
		SelfWidget.ResetAndUpdateAnchors();

		if (PageID >= (LevelManager.Instance.GetTotalPages() - 1)) {
			PageTitle.text = PageName.ToLower() + " - [459F49]$[-]:space:???? per :star:";
		} else {
			// Reads the reward from the page's first level. For example, with LevelsPerPage = 5,
			// page 2 uses level index 10.
			PageTitle.text = PageName.ToLower() + " - [459F49]$[-]:space:" + LevelManager.Instance.Levels[LevelManager.Instance.LevelsPerPage * PageID].RewardPerStar + " per :star:";
		}

		if (IsPageLocked) {
			// The index 4 + (PageID - 1) * LevelsPerPage picks the fifth level of the previous
			// page, which is 9 for page 2 at five per page. A locked page therefore needs PageID
			// of at least 1.
			string PreviousPageMission = LevelManager.Instance.Levels[4 + ((PageID - 1) * LevelManager.Instance.LevelsPerPage)].LevelName;

			Lockscreen.SetActive(true);

			if (PageID >= (LevelManager.Instance.GetTotalPages() - 1)) {
				LockscreenLabel.text = "[c][FFFF11]20[-][/c] new exciting levels coming soon!";
				LockscreenSprite.spriteName = "AirplaneFront";
			} else {
				LockscreenLabel.text = "complete [FFFF11]" + PreviousPageMission.ToLower() + "[-] " + LevelManager.Instance.PageNames[(PageID - 1)].ToLower() + " mission to unlock!";
				LockscreenSprite.spriteName = "lock";
			}
		} else {
			Lockscreen.SetActive(false);
		}

		LevelSelectScreenManager.Instance.PageTransforms.Add(this.transform);
	}
}
