/*
 * Plays an intro overlay as a fixed sequence of note tweens, stepped by CurTweenStage. ResetIntro
 * rewinds and disables every tween, then starts stage 0, which waits for a tap that OnClick
 * handles. Stages 1 to 3 chain on their own: each tween's finish callback calls EndCurTween, which
 * unhooks itself, advances the stage and plays the next tween. Stage 4 hides the overlay and
 * clears IsActive.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroTopDarken : MonoBehaviour {
	
	public static IntroTopDarken Instance;

	public List<UITweener> NoteTweens = new List<UITweener>();
	
	public GameObject TapToContinue;
	public GameObject NormalTutorialNote;

	private int CurTweenStage;
	private bool WaitingForClick;

	private EventDelegate EndTweenDelegate;

	private bool _IsActive;
	public bool IsActive{
		get{ return _IsActive; }
		private set{ _IsActive = value; }
	}

	void Awake(){
		Instance = this;
		// One delegate instance is kept so that the same reference can later be removed from each
		// tween's finished list.
		EndTweenDelegate = new EventDelegate(EndCurTween);
	}

	void OnApplicationFocus(bool focusState){
		if(IsActive && focusState){
			// Regaining focus during an automatic stage skips straight to the next stage without
			// waiting for the tween. Stage 0 is left alone because it waits for a tap.
			if(CurTweenStage >= 1){
				EndCurTween();
			}
		}
	}
	
	public void ResetIntro(){
		EndTweenDelegate = new EventDelegate(EndCurTween);
		
		IsActive = true;
		gameObject.SetActive(true);
		
		foreach(UITweener ReturnTween in NoteTweens){
			ReturnTween.ResetToBeginning();
			ReturnTween.enabled = false;
		}
		
		CurTweenStage = 0;
		WaitingForClick = false;
		SetNextTween();
	}
	
	void OnClick(){
		if(WaitingForClick){
			CurTweenStage++;
			WaitingForClick = false;
			TapToContinue.SetActive(false);
			SetNextTween();
		}
	}
	
	public void SetNextTween(){
		switch(CurTweenStage){
		// Only stage 0 waits for a tap, and NoteTweens needs at least four entries.
		case 0: PlayCurTween(true); break;
		case 1: PlayCurTween(); break;
		case 2: PlayCurTween(); break;
		case 3: PlayCurTween(); break;
		case 4: EndOfTween(); break;
		}
	}
	
	void PlayCurTween(bool ClickContinue = false){
		NoteTweens[CurTweenStage].enabled = true;
		NoteTweens[CurTweenStage].PlayForward();
		
		if(!ClickContinue){
			NoteTweens[CurTweenStage].AddOnFinished(EndTweenDelegate);
		} else{
			WaitingForClick = true;
			TapToContinue.SetActive(true);
		}
	}
	
	void EndCurTween(){
		// Unhooking before advancing stops a replayed tween from firing this callback again.
		NoteTweens[CurTweenStage].RemoveOnFinished(EndTweenDelegate);
		CurTweenStage++;
		SetNextTween();
	}
	
	public void EndOfTween(){
		IsActive = false;
		gameObject.SetActive(false);
	}
}
