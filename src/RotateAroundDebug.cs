/*
 * Orbits this object around a target while a plane is selected. The orbit advances on its own
 * unless manual input arrived within the last WaitTimeForAutoControl seconds.
 */
using UnityEngine;

public class RotateAroundDebug : MonoBehaviour
{
    public Transform RotateAround;

    private float ManualControlTimer;
    public float WaitTimeForAutoControl = 5f;

    public float LerpSpeed = 10f;

    private float Angle = 900f;

    public void MoveAngleDelta(float Delta)
    {
        Angle += Delta;
        ManualControlTimer = WaitTimeForAutoControl;
    }

    void Update()
    {
        if (PlaneManager.Instance.SelectedPlaneID < 0)
            return;

        if (this.ManualControlTimer <= 0)
        {
            // Angle is in radians, so automatic rotation turns 0.1 radians per second.
            this.Angle += Time.deltaTime / 10;
        }
        else
        {
            this.ManualControlTimer -= Time.deltaTime;
        }
        
        // The orbit radius is the selected plane's ZoomDistance, in the target's right–forward
        // plane, with the height scaled from the same distance. The position eases toward that
        // point at LerpSpeed.
        float XPos = Mathf.Cos(Angle) * PlaneManager.Instance.Planes[PlaneManager.Instance.SelectedPlaneID].ZoomDistance;
        float YPos = Mathf.Sin(Angle) * PlaneManager.Instance.Planes[PlaneManager.Instance.SelectedPlaneID].ZoomDistance;
        Vector3 WantedPos = RotateAround.position;

        WantedPos += RotateAround.right * XPos;
        WantedPos += RotateAround.forward * YPos;
        WantedPos += Vector3.up * (PlaneManager.Instance.Planes[PlaneManager.Instance.SelectedPlaneID].ZoomDistance / 2.33f);

        this.transform.position = Vector3.Lerp(this.transform.position, WantedPos, LerpSpeed * Time.deltaTime);
        this.transform.LookAt(RotateAround);
    }
}
