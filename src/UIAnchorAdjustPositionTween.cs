/*
 * Slides an anchored NGUI widget in from a chosen screen edge, or back out toward it. On the first
 * play, Init measures the widget's sides against the root panel. It then sets the position tween
 * to start one widget width or height past that edge and end at the current local position. The
 * coroutine waits for the end of that frame before playing and only then makes the widget opaque.
 * OnEnable and OnDisable set alpha to zero, so the widget stays hidden until a tween is played.
 */
using UnityEngine;
using System.Collections;

public class UIAnchorAdjustPositionTween : MonoBehaviour
{

	public enum ScreenEdges
	{
		Left,
		Right,
		Top,
		Bottom
	}

	public ScreenEdges TweenInEdge;
	public UIWidget SelfWidget;
	public TweenPosition SelfPosTween;

	private bool HasInitCompleted = false;

	void Awake ()
	{
		SelfWidget.alpha = isActiveAndEnabled ? 0 : 1;
	}

	void OnEnable ()
	{
		SelfWidget.alpha = 0.0f;
	}

	void OnDisable ()
	{
		SelfWidget.alpha = 0.0f;
	}

	void Init ()
	{
		SelfWidget.ResetAndUpdateAnchors ();
		int WidgetWidth = SelfWidget.width;
		int WidgetHeight = SelfWidget.height;
		GameObject RootObject = NGUITools.GetRoot (gameObject);
		UIPanel RootPanel = RootObject.GetComponent<UIPanel> ();
		// GetSides returns the left, top, right and bottom sides in that order, in the root's
		// space, and the switch below indexes them the same way.
		Vector3[] SelfWorldPos = SelfWidget.GetSides (RootObject.transform);
		Vector3[] RootWorldPos = RootPanel.GetSides (RootObject.transform);
		float DeltaValue = 0;
		switch (TweenInEdge) {
		case ScreenEdges.Left:
				// Example: the root's left side is at x -500 and the widget's is at -300, so the
				// delta is -200. The start x becomes local x - 200 - width, which puts the widget
				// wholly past the left edge.
				DeltaValue = RootWorldPos[0].x - SelfWorldPos[0].x;
			SelfPosTween.from = new Vector2 (Mathf.RoundToInt (transform.localPosition.x + DeltaValue - WidgetWidth), Mathf.RoundToInt (transform.localPosition.y));
			break;
		case ScreenEdges.Top:
				DeltaValue = RootWorldPos[1].y - SelfWorldPos[1].y;
			SelfPosTween.from = new Vector2 (Mathf.RoundToInt (transform.localPosition.x), Mathf.RoundToInt (transform.localPosition.y + DeltaValue + WidgetHeight));
			break;
		case ScreenEdges.Right:
				DeltaValue = RootWorldPos[2].x - SelfWorldPos[2].x;
			SelfPosTween.from = new Vector2 (Mathf.RoundToInt (transform.localPosition.x + DeltaValue + WidgetWidth), Mathf.RoundToInt (transform.localPosition.y));
			break;
		case ScreenEdges.Bottom:
				DeltaValue = RootWorldPos[3].y - SelfWorldPos[3].y;
			SelfPosTween.from = new Vector2 (Mathf.RoundToInt (transform.localPosition.x), Mathf.RoundToInt (transform.localPosition.y + DeltaValue - WidgetHeight));
			break;
		}
		// The end point is the local position at the time Init runs, and Init runs only once, so
		// later layout changes do not move the target.
		SelfPosTween.to = transform.localPosition;
		SelfPosTween.ResetToBeginning ();
		HasInitCompleted = true;
	}

	void Update ()
	{
	}

	public void PlayTween (bool PlayForward = true)
	{
		StartCoroutine (PlayTweenCoroutine (PlayForward));
	}

	public IEnumerator PlayTweenCoroutine (bool PlayForward = true)
	{
		if (!HasInitCompleted) {
			Init ();
			yield return new WaitForEndOfFrame (); //we wait until end of frame because I'm not sure if this calculation is frame sensitive
		}
		if (PlayForward)
			SelfPosTween.PlayForward ();
		else
			SelfPosTween.PlayReverse ();
		// Alpha is raised only after the tween starts, so the widget never flashes at its resting
		// position first.
		SelfWidget.alpha = 1;
	}
}
