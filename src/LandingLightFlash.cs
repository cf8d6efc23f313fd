/*
 * Runs chasing patterns along paired left and right flare lists, and both lists share each index.
 * Every 0.08 seconds index A steps forward one light, wrapping at the end. It clears
 * DisabledPlayMode on the light two behind and on its own light, and sets it on the lights just
 * behind and just ahead. An optional index B starts LightBDelay lights ahead and sets the flag on
 * three consecutive lights.
 */
using UnityEngine;
using System.Collections.Generic;

public class LandingLightFlash : MonoBehaviour {

	public static LandingLightFlash Instance;

	public List<ProFlare> LandingLightsLeft = new List<ProFlare>();
	public List<ProFlare> LandingLightsRight = new List<ProFlare>();

	int TotalLights;
	int CurLightA;
	int CurLightB;
	float NextLightWaitTime;

	public bool UseLightB = true;
	public int LightBDelay = 10;

	public int DistanceOverride = 7000;

	void Awake(){
		Instance = this;

		// Mismatched lists would index past the shorter one, so the component removes itself.
		if(LandingLightsLeft.Count != LandingLightsRight.Count){
			Debug.LogWarning("The left and right landing light count does not match!", gameObject);
			Destroy(this);
			return;
		}
		
		TotalLights = LandingLightsLeft.Count;
		// B starts LightBDelay lights ahead, so with UseLightB on the lists need more than
		// LightBDelay lights. The wrap rules also need at least two.
		CurLightB = LightBDelay;

		foreach(ProFlare ReturnLight in LandingLightsLeft){
			// Every flare gets the same GlobalMaxDistance, which is 7000 by default.
			ReturnLight.GlobalMaxDistance = DistanceOverride;
		}

		foreach(ProFlare ReturnLight in LandingLightsRight){
			ReturnLight.GlobalMaxDistance = DistanceOverride;
		}
	}

	void Update(){
		NextLightWaitTime += Time.deltaTime;

		if(NextLightWaitTime >= 0.08f){
			NextLightWaitTime = 0;

			//Set Light A
			//Light1 Prev
			if(CurLightA - 1 >= 0){
				// Wraps backward. With 8 lights, A at 1 clears light 7 and A at 0 clears light 6.
				if(CurLightA - 2 >= 0){
					LandingLightsLeft[CurLightA - 2].DisabledPlayMode = false;
					LandingLightsRight[CurLightA - 2].DisabledPlayMode = false;
				} else{
					LandingLightsLeft[TotalLights - 1].DisabledPlayMode = false;
					LandingLightsRight[TotalLights - 1].DisabledPlayMode = false;
				}
			} else{
				LandingLightsLeft[TotalLights - 2].DisabledPlayMode = false;
				LandingLightsRight[TotalLights - 2].DisabledPlayMode = false;
			}
			
			//Light1
			LandingLightsLeft[CurLightA > 0 ? CurLightA - 1 : TotalLights - 1].DisabledPlayMode = true;
			LandingLightsRight[CurLightA > 0 ? CurLightA - 1 : TotalLights - 1].DisabledPlayMode = true;

			//Light2 Cur
			LandingLightsLeft[CurLightA].DisabledPlayMode = false;
			// A's own light is cleared and the next light is flagged, and then A advances,
			// returning to 0 after the last light.
			LandingLightsRight[CurLightA].DisabledPlayMode = false;

			//Light2 Next
			LandingLightsLeft[CurLightA + 1 >= TotalLights ? 0 : CurLightA + 1].DisabledPlayMode = true;
			LandingLightsRight[CurLightA + 1 >= TotalLights ? 0 : CurLightA + 1].DisabledPlayMode = true;

			//Set Cur Light
			CurLightA = CurLightA + 1 >= TotalLights ? 0 : CurLightA + 1;

			//Set Light B
			if(UseLightB){
				//Light1 Prev
				if(CurLightB - 1 >= 0){
					if(CurLightB - 2 >= 0){
						// B runs after A in the same tick, so where their lights overlap B's flags
						// win.
						LandingLightsLeft[CurLightB - 2].DisabledPlayMode = false;
						LandingLightsRight[CurLightB - 2].DisabledPlayMode = false;
					} else{
						LandingLightsLeft[TotalLights - 1].DisabledPlayMode = false;
						LandingLightsRight[TotalLights - 1].DisabledPlayMode = false;
					}
				} else{
					LandingLightsLeft[TotalLights - 2].DisabledPlayMode = false;
					LandingLightsRight[TotalLights - 2].DisabledPlayMode = false;
				}
				
				//Light1
				LandingLightsLeft[CurLightB > 0 ? CurLightB - 1 : TotalLights - 1].DisabledPlayMode = true;
				LandingLightsRight[CurLightB > 0 ? CurLightB - 1 : TotalLights - 1].DisabledPlayMode = true;
				
				//Light2 Cur
				LandingLightsLeft[CurLightB].DisabledPlayMode = true;
				LandingLightsRight[CurLightB].DisabledPlayMode = true;
				
				//Light2 Next
				LandingLightsLeft[CurLightB + 1 >= TotalLights ? 0 : CurLightB + 1].DisabledPlayMode = true;
				LandingLightsRight[CurLightB + 1 >= TotalLights ? 0 : CurLightB + 1].DisabledPlayMode = true;

				//Set Cur Light
				CurLightB = CurLightB + 1 >= TotalLights ? 0 : CurLightB + 1;
			}
		}
	}
}
