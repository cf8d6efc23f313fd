/*
 * Scrolls the compass label sideways with the current plane's heading during play.
 */
using UnityEngine;

public class DigitalCompassHandler : MonoBehaviour
{
    UILabel SelfUILabel;

    void Awake()
    {
        SelfUILabel = GetComponent<UILabel>();
    }
    
    void Update()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame) { return; }

        float Yaw = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform.eulerAngles.y;

        // Yaw 0..360 maps to -747..747 and the label moves the other way: yaw 90 gives 0.25, then
        // -0.5, so x = 373.5.
        float YawPosition = (Mathf.InverseLerp(0, 360, Yaw)*2-1) * 747;
        SelfUILabel.transform.localPosition = new Vector3(-YawPosition, SelfUILabel.cachedTransform.localPosition.y, SelfUILabel.cachedTransform.localPosition.z);
    }
}
