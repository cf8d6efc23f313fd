/*
 * Shows the active camera ID of the cockpit camera's follow script during play.
 */
using UnityEngine;

public class DisplayCurCamera : MonoBehaviour
{
    UILabel SelfUILabel;

    void Awake()
    {
        SelfUILabel = GetComponent<UILabel >();

        if (!SelfUILabel)
        {
            Debug.LogWarning("Missing UILabel for altitude display!", gameObject);
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame) { return; }

        // The CameraFollow lookup runs every frame, and the cockpit camera must carry that
        // component.
        SelfUILabel.text = FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().ActiveCameraID.ToString();
    }
}
