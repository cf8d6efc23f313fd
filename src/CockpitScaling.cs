/*
 * Scales the cockpit model to the screen's aspect ratio, can nudge it, then has the notification
 * manager realign cockpit UI; OnEnable aligns only once.
 */
using UnityEngine;

public class CockpitScaling : MonoBehaviour
{
    float screenRatio;
    float wideScreenRatio = 2f;
    float squareScreenRatio = 1f;
    public float niceSquareScale=0.6f;
    public float niceWideScale=1.15f;
    float ratioFraction,scaleRange,scaleFraction;
    public bool ApplyMovement=false;
    bool HasAligned=false;
    Vector3 OrigPosition;
    Quaternion OrigRotation;

    void Awake()
    {
        OrigPosition = transform.localPosition;
        OrigRotation = transform.localRotation;
    }

    void OnEnable()
    {
        if (HasAligned == true) { return; }


        Align();
    }

    public void Align()
    {
        // Restoring the stored pose first keeps repeated Align calls from stacking the position
        // offset.
        transform.localPosition = OrigPosition;
        transform.localRotation = OrigRotation;


        HasAligned = true;
        screenRatio = (float)Screen.width / (float)Screen.height;


        // Linear map from ratio 1 to 2 onto niceSquareScale to niceWideScale, not clamped: at 16:9
        // (1.778) the fraction is 0.778 and the scale 0.778 * 0.55 + 0.6 = 1.028.
        ratioFraction = (screenRatio - squareScreenRatio) / (wideScreenRatio - squareScreenRatio);
        scaleRange = niceWideScale - niceSquareScale;
        scaleFraction = (ratioFraction * scaleRange) + niceSquareScale;
        transform.localScale = (Vector3.one) * scaleFraction;


        if (ApplyMovement == true)
        {
            Vector3 OrigLPos = transform.localPosition;
            transform.localPosition = new Vector3(OrigLPos.x, OrigLPos.y + (1.75f - screenRatio) / 8f, OrigLPos.z + (1.75f - screenRatio) / 8f);
        }

        IngameNotificationsManager.Instance.UpdateCockpitUIAlignments();
    }
}
