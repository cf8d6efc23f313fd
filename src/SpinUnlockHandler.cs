/*
 * Spins an unlock widget up and then reveals it: speed grows until it reaches 30, then the lock
 * overlay hides, the rotation resets and a scale tween plays while the spin slows back to 0.
 */
using UnityEngine;

public class SpinUnlockHandler : MonoBehaviour {

    public UIWidget SelfWidget;
    public GameObject LockOverlay;
    public TweenScale SelfTweenScale;

    private float CurrentSpeed;
    private float CurrentRotation;
    private bool IsRunning = true;

	void Update()
    {
        // Speed changes by 9 per second, so reaching 30 takes about 3.3 s; FixedUpdate turns the
        // widget that many degrees each physics step.
        CurrentSpeed += (IsRunning ? 1f : -1f) * (Time.deltaTime * 9f);

        if (!IsRunning)
        {
            CurrentSpeed = Mathf.Clamp(CurrentSpeed, 0f, float.MaxValue);
        }

        CurrentRotation += CurrentSpeed;
        if(CurrentRotation > 360f)
        {
            CurrentRotation -= Mathf.RoundToInt(CurrentRotation / 360f) * 360f;
        }

        if(CurrentSpeed >= 30f)
        {
            IsRunning = false;

            LockOverlay.SetActive(false);
            SelfWidget.cachedTransform.localRotation = Quaternion.identity;

            SelfTweenScale.PlayForward();
        }
    }

    void FixedUpdate()
    {
        SelfWidget.cachedTransform.Rotate(Vector3.up, CurrentSpeed);
    }
}
