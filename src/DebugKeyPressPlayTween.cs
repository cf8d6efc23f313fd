/*
 * Debug keys for a position tween: U plays it forward with the in curve, Y plays it back with the
 * out curve; the curve is set before each play.
 */
using UnityEngine;

public class DebugKeyPressPlayTween : MonoBehaviour {

    public TweenPosition SelfTween;

    public AnimationCurve InAnimationCurve, OutAnimationCurve;

	void Update () {
        if (Input.GetKeyDown(KeyCode.U))
        {
            SelfTween.animationCurve = InAnimationCurve;
            SelfTween.PlayForward();
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            SelfTween.animationCurve = OutAnimationCurve;
            SelfTween.PlayReverse();
        }
	}
}
