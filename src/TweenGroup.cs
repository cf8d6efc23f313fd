/*
 * Plays a list of object and tweener pairs one at a time. CurrentTweenID marks the active entry,
 * and each method reads or changes it. Play starts the current entry, and NextTweenID hides and
 * resets it before moving on. At the end, NextTweenID either wraps to the first entry or stops the
 * group. Tweens must not be empty, since every method indexes it directly.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TweenList
{
	public GameObject TweenObject;
	public UITweener Tween;

	public TweenList(GameObject InObject, UITweener InTweener)
	{
		TweenObject = InObject;
		Tween = InTweener;
	}
}

[System.Serializable]
public class TweenGroup
{
	public List<TweenList> Tweens = new List<TweenList>();

	public bool IsPlaying { get; set; }
	public bool IsLooping { get; set; }
	public int CurrentTweenID { get; set; }

	public void Play(bool DoLoop = false)
	{
		IsPlaying = true;
		IsLooping = DoLoop;

		Tweens[CurrentTweenID].TweenObject.SetActive(true);

		// Pause disables a tween without resetting it, so re-enabling resumes from where it
		// stopped, while entry 0 is played forward from its start.
		if (CurrentTweenID == 0)
			Tweens[CurrentTweenID].Tween.PlayForward();
		else
			Tweens[CurrentTweenID].Tween.enabled = true;
	}

	public void Stop()
	{
		Tweens[CurrentTweenID].Tween.enabled = false;
		Tweens[CurrentTweenID].Tween.ResetToBeginning();
		Tweens[CurrentTweenID].TweenObject.SetActive(false);

		IsPlaying = false;
		CurrentTweenID = 0;
	}

	public void Pause()
	{
		Tweens[CurrentTweenID].Tween.enabled = false;
		Tweens[CurrentTweenID].TweenObject.SetActive(false);

		IsPlaying = false;
	}

	public void SetAllOnFinish(EventDelegate FinishCallback)
	{
		// The same callback is attached to every tween, so it fires whenever any one of them
		// finishes.
		foreach (TweenList TList in Tweens)
			TList.Tween.SetOnFinished(FinishCallback);
	}

	public void NextTweenID()
	{
		//Stop the current
		Tweens[CurrentTweenID].Tween.enabled = false;
		Tweens[CurrentTweenID].Tween.ResetToBeginning();
		Tweens[CurrentTweenID].TweenObject.SetActive(false);

		//Loop the count
		CurrentTweenID = CurrentTweenID + 1 < Tweens.Count ? (CurrentTweenID + 1) : IsLooping ? 0 : -1;

		//Stop if we have hot the end, otherwise play the current
		if (CurrentTweenID < 0)
		{
			// Stop indexes Tweens with CurrentTweenID, so the -1 end marker must become 0 first.
			// For example, with 3 tweens, not looping and finishing index 2, the ID goes to -1,
			// then 0, and the group stops.
			CurrentTweenID = 0;
			Stop();
		}
		else 
		if (IsPlaying)
		{
			// This runs only while playing; after a Pause, the advanced entry stays hidden until
			// Play enables it.
			Tweens[CurrentTweenID].TweenObject.SetActive(true);
			Tweens[CurrentTweenID].Tween.PlayForward();
		}
	}
}
