/*
 * Chases one enabled flare around a list of tower lights, moving to the next every 0.25 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerLightFlash : MonoBehaviour {

    private int CurLight = 0;
    public List<ProFlare> TowerLights = new List<ProFlare>();

    private float TimeBetweenLightSwitch = 0.25f;
    private float NextLightWaitTime;

	// Update is called once per frame
	void Update ()
    {
        NextLightWaitTime += Time.deltaTime;

        if(NextLightWaitTime >= TimeBetweenLightSwitch)
        {
            NextLightWaitTime = 0f;

            TowerLights[CurLight].DisabledPlayMode = true;

            // Wraps from the last light back to the first; the previous flare is disabled and the
            // new current one enabled.
            CurLight = CurLight >= TowerLights.Count - 1 ? 0 : CurLight + 1;

            TowerLights[CurLight].DisabledPlayMode = false;
        }
	}
}
