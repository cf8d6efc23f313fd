/*
 * Shows 1 / deltaTime of a single frame every 0.1 s; starting the timer at 0.1 makes the first
 * frame show a value.
 */
using UnityEngine;

public class DebugUpdateFPS : MonoBehaviour
{
    public UILabel SelfLabel;

    float TimeSinceLastUpdate = 0.1f;

    void Update ()
    {
        TimeSinceLastUpdate += Time.deltaTime;

        if (TimeSinceLastUpdate >= 0.1f)
        {
            SelfLabel.text = "fps: " + Mathf.RoundToInt(1f / Time.deltaTime);

            TimeSinceLastUpdate = 0f;
        }
	}
}
