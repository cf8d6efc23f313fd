/*
 * Runs a screen's position tweens as one group and reacts only when the last one finishes. TweenIn
 * and TweenOut freeze the listed panels' widgets as static, play every enabled tween forward or
 * backward, and hang one shared callback on each. OnTweenFinished counts the tweens down and
 * detaches itself from the tween that just finished. At zero it unfreezes the panels and, for
 * TweenOut, tells MenuScreenManager the screen has closed. Each call replaces TweenFinishCallback,
 * so one group runs at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenTweenHandler : MonoBehaviour {

    public int TotalActiveTweens { get; private set; }
    public List<UIAnchorAdjustPositionTween> TweenObjects = new List<UIAnchorAdjustPositionTween>();

    EventDelegate TweenFinishCallback;

    public List<UIPanel> TempStaticPanels = new List<UIPanel>();

    public void TweenIn() {
        foreach (UIPanel Panel in TempStaticPanels) {
            Panel.widgetsAreStatic = true;
        }

        TotalActiveTweens = TweenObjects.Count;

        TweenFinishCallback = new EventDelegate(() => {
            OnTweenFinished();
        });

        foreach (UIAnchorAdjustPositionTween Obj in TweenObjects) {
            if (Obj.isActiveAndEnabled) {
                Obj.PlayTween(true);
                Obj.SelfPosTween.AddOnFinished(TweenFinishCallback);
            }
            else {
                TotalActiveTweens--;
            }
        }

        // With nothing to play, TweenIn finishes at once, so the panels are unfrozen within the
        // same call.
        if (TotalActiveTweens <= 0) {
            OnTweenFinished();
        }
    }

    public void TweenOut(GameObject CallbackScreen) {
        foreach (UIPanel Panel in TempStaticPanels) {
            Panel.widgetsAreStatic = true;
        }

        TotalActiveTweens = TweenObjects.Count;

        TweenFinishCallback = new EventDelegate(() => {
            OnTweenFinished(CallbackScreen);
        });

        foreach (UIAnchorAdjustPositionTween Obj in TweenObjects) {
            if (Obj.isActiveAndEnabled) {
                Obj.PlayTween(false);
                Obj.SelfPosTween.AddOnFinished(TweenFinishCallback);
            }
            else {
                TotalActiveTweens--;
            }
        }

        // With no tween to wait for, the screen closes on the next frame, after its caller has counted it.
        if (TotalActiveTweens <= 0) {
            // Set to 1 so the deferred finish brings the count to exactly zero.
            TotalActiveTweens = 1;
            StartCoroutine(FinishWithoutTweens(CallbackScreen));
        }
    }

    IEnumerator FinishWithoutTweens(GameObject CallbackScreen) {
        yield return null;
        OnTweenFinished(CallbackScreen);
    }

    void OnTweenFinished(GameObject CallbackScreen = null) {
        TotalActiveTweens--;

        // UITweener.current is the tween whose finish is being reported.
        if (UITweener.current != null && UITweener.current.onFinished.Count >= 0)
            UITweener.current.RemoveOnFinished(TweenFinishCallback);

        if (TotalActiveTweens <= 0) {
            if (TempStaticPanels.Count > 0) {
                foreach (UIPanel Panel in TempStaticPanels) {
                    Panel.widgetsAreStatic = false;
                }
            }

            if (CallbackScreen != null) {
                MenuScreenManager.Instance.TweenCloseScreenFinish(CallbackScreen);
            }
        }
    }
}
