/*
 * While in game on level 34, jitters this renderer's shared material vertically by easing its
 * texture offset toward a fresh random target each frame. On other levels it restores a zero
 * offset, and every renderer sharing that material sees the change.
 */
using UnityEngine;

public class ScreenJumpAround : MonoBehaviour {

    Material SelfMaterial;
    float DistortionPos;
	
    void Awake () {
        SelfMaterial = GetComponent<Renderer>().sharedMaterial;
    }

	// Update is called once per frame
	void Update () {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
            return;

        if (LevelManager.Instance.ActiveLevelID == 34) {
            DistortionPos = Mathf.Lerp(DistortionPos, Random.Range(-2f, 2f), 0.5f * Time.deltaTime);
            SelfMaterial.mainTextureOffset = new Vector2(0, DistortionPos);
        }
        else if (SelfMaterial.mainTextureOffset != Vector2.zero) {
            SelfMaterial.mainTextureOffset = Vector2.zero;
        }
	}
}
