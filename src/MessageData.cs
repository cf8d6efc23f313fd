/*
 * Holds the inspector-set parts and runtime state for one on-screen message panel; it stores
 * values only, with no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MessageData
{
	/// <summary>
	/// Unity serializes these public fields, but it does not serialize the auto-properties below,
	/// so they reset with each new instance.
	/// </summary>
	public GameObject MessageFullContainer;
	public UITweener MessageContainerTween;
	public UILabel MessageLabel;

	public EventDelegate TweenFinishCallbackHideShow { get; set; }
	public int ActivePriorityLevel { get; set; }
	public bool IsTimescalePaused { get; set; }
	public bool IsTweeningTimescaleBack { get; set; }

	public bool DoAutoHide { get; set; }
	public float AutoHideTime { get; set; }

	public bool ForceUpdateWhileTween;
	public List<UIWidget> WidgetsToUpdate = new List<UIWidget>();
}
