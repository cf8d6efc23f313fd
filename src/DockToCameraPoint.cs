/*
 * Moves this transform onto one of a list of dock point transforms, copying local position and
 * rotation. It records which point is active through a one-based camera number.
 */
using UnityEngine;
using System.Collections.Generic;

public class DockToCameraPoint : MonoBehaviour
{

    public static DockToCameraPoint Instance;

    public List<Transform> CameraDockPoints = new List<Transform>();
    /// <summary>
    /// CurActiveCam is one-based: dock index 0 is reported as camera 1.
    /// </summary>
    private int _CurActiveCam = 1;
    public int CurActiveCam
    {
        get
        {
            return _CurActiveCam;
        }
        private set
        {
            _CurActiveCam = value;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    public void SwitchToDockPoint(int DockID)
    {
        // An index at or past the list end is logged and ignored, and the current camera number
        // stays unchanged.
        if (CameraDockPoints.Count <= DockID)
        {
            Debug.LogError("Dock ID not found! Could not dock camera to dock point!", gameObject);
            return;
        }

        CurActiveCam = DockID + 1;

        transform.localPosition = CameraDockPoints[DockID].localPosition;
        transform.localRotation = CameraDockPoints[DockID].localRotation;
    }
}
