using UnityEngine;

public class ScreenshotSpinPropeller : MonoBehaviour {

    public float Speed = 50f;
    
    // Update is called once per frame
    void Update () {
        transform.Rotate(new Vector3(0, 0, Time.deltaTime * Speed));
    }
}
