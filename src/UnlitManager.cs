/*
 * Writes one light level into the "_Lighting" float of every listed material and keeps that value
 * for other scripts to read. It runs in edit mode too, but sets the static instance only while
 * playing. Awake resets the level to full brightness.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UnlitManager : MonoBehaviour
{
	public static UnlitManager Instance;

	public float CurLightLevel
	{ //for scripts that wish to gain insight to the current light level
		get
		{
			return _CurLightLevel;
		}
		private set
		{
			_CurLightLevel = value;
		}
	}
	private float _CurLightLevel;

	//list of materials that use this dynamic lighting system
	public List<Material> UnlitFakeLightingMats = new List<Material> ();

	void Awake ()
	{
		if (Application.isPlaying)
			Instance = this;
		SetLightLevels (1.0f);
	}


	/// <summary>
	/// Adjusts the prefered day light shader values
	/// </summary>
	public void SetLightLevels (float Lighting)
	{
		// The level is stored even when no materials are listed, so CurLightLevel always holds the
		// last requested value.
		CurLightLevel = Lighting;
		if (UnlitFakeLightingMats.Count > 0) {
			//loop through and set each material's level of lighting
			foreach (Material MatRef in UnlitFakeLightingMats) {
				if (MatRef != null)
					MatRef.SetFloat ("_Lighting", Lighting);
			}
		} else {
			Debug.LogWarning ("Attempt to set light levels failed because no lighting materials are set!", gameObject);
		}
	}
}
