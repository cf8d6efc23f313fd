/*
 * Drives the paged level-select scroll view. It tracks the current page from the scroll bar, moves
 * an indicator tween to that page's marker, and labels the previous and next buttons with
 * neighbouring page names. On the first pass it snaps to the page that LevelManager wants to
 * restore. It then saves the page to player settings only after that page has been reached.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectScreenManager : MonoBehaviour {
	public static LevelSelectScreenManager Instance;

	public TweenPosition CurrentIndicatorTweener;
	public UIProgressBar PanelScrollProgress;
	public UICenterOnChild PanelScrollCenter;
	public GameObject PreviousPageButton;
	public GameObject NextPageButton;
	public UILabel PreviousPageButtonLabel;
	public UILabel NextPageButtonLabel;
	public Transform MenuTopBarTransform;

	public List<UIWidget> IndicatorPositions = new List<UIWidget>();
	public List<Transform> PageTransforms = new List<Transform>();
	/// <summary>
	/// Starts at -1 so that, before any page is set, NextPage centers page 0 and no cached page
	/// matches.
	/// </summary>
	private int SetPageID = -1;

	private void Awake() {
		Instance = this;
	}

	/// <summary>
	/// PageTransforms must be in page order, because neighbours are found by SetPageID plus or
	/// minus one.
	/// </summary>
	public void NextPage() {
		if (PageTransforms.Count > SetPageID + 1) {
			PanelScrollCenter.CenterOn(PageTransforms[SetPageID + 1]);
		}
	}

	public void PrevPage() {
		if ((SetPageID - 1) >= 0 && PageTransforms.Count > SetPageID - 1) {
			PanelScrollCenter.CenterOn(PageTransforms[SetPageID - 1]);
		}
	}

	public void ScreenScrollMoved() {
		// Maps scroll progress onto the indicator count. With 4 indicators, a value of 0.6 gives
		// page 2. A value of 1.0 gives 4, which fails the range check and is ignored.
		int PageID = Mathf.FloorToInt(PanelScrollProgress.value * IndicatorPositions.Count);
		if (PageID >= 0 && PageID < IndicatorPositions.Count) {
			SetCurrentPage(PageID);
		}
	}

	public void SetCurrentPage(int PageID) {
		// Repeats for the same page are skipped only once the load page is set. Before that, every
		// call passes through, so the snap to the saved page can retry.
		if (PageID == SetPageID && LevelManager.Instance.HasLoadPageBeenSet) {
			return;
		}

		SetPageID = PageID;

		// The indicator tween restarts from wherever it currently sits, so a page change in
		// mid-tween does not jump.
		CurrentIndicatorTweener.SetStartToCurrentValue();
		CurrentIndicatorTweener.to = IndicatorPositions[PageID].cachedTransform.localPosition;
		CurrentIndicatorTweener.ResetToBeginning();
		CurrentIndicatorTweener.PlayForward();

		if (PageID <= 0) {
			PreviousPageButton.SetActive(false);
		} else {
			PreviousPageButton.SetActive(true);

			PreviousPageButtonLabel.text = "< " + GetPageName(PageID - 1);
		}
		
		if (PageID >= (IndicatorPositions.Count - 1)) {
			NextPageButton.SetActive(false);
		} else {
			NextPageButton.SetActive(true);

			NextPageButtonLabel.text = GetPageName(PageID + 1) + " >";
		}

		// Until the wanted page is reached, each call snaps back to it and nothing is saved. This
		// keeps scroll events fired during setup from overwriting the saved page.
		if (!LevelManager.Instance.HasLoadPageBeenSet) {
			MoveToPage(LevelManager.Instance.WantedLoadPageFromMemory);

			if (PageID == LevelManager.Instance.WantedLoadPageFromMemory) {
				LevelManager.Instance.HasLoadPageBeenSet = true;
			}
		} else {
			SaveDataManager.Instance.PlayerSettings.LevelSelectPageID = PageID;
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
		}
	}

	/// <summary>
	/// Raising the spring strength to its maximum makes CenterOn snap almost at once. The previous
	/// strength is then restored for normal swipes.
	/// </summary>
	public void MoveToPage(int PageID) {
		float PreviousCenterPower = PanelScrollCenter.springStrength;

		PanelScrollCenter.springStrength = float.MaxValue;
		PanelScrollCenter.CenterOn(PageTransforms[PageID]);
		PanelScrollCenter.springStrength = PreviousCenterPower;
	}

	private string GetPageName(int PageID) {
		return PageID >= 0 && PageID < LevelManager.Instance.PageNames.Count ? LevelManager.Instance.PageNames[PageID].ToLower() : "unknown";
	}
}
