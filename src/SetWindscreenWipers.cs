/*
 * Drives a two-position wiper switch: each click toggles CurMode between 0 and 1, plays a switch
 * sound, turns the dial 90 degrees per mode and sends that mode's speed and offset to
 * WindscreenWiperManager. Disabling clears Instance and pushes mode 0.
 */
using UnityEngine;

public class SetWindscreenWipers : MonoBehaviour {

    public static SetWindscreenWipers Instance;
    public GameObject WiperDial;
    public int CurMode { get; private set; }

    void OnEnable () {
        Instance = this;
    }

    void OnDisable () {
        Instance = null;
        CurMode = 0;
        UpdateKnobPos();
        UpdateWiperSpeed();
    }

    void OnClick () {
        ToggleWindscreenWipers();
    }

    public void ToggleWindscreenWipers () {
        CurMode = (CurMode < 1 ? CurMode + 1 : 0);
        SoundManager.Instance.PlaySound(SoundManager.SoundList.Switch, 1f, 1f, false);
        UpdateKnobPos();
        UpdateWiperSpeed();
    }

    /// <summary>
    /// A non-negative ForceSetMode sets the mode without playing the sound or updating the wipers.
    /// </summary>
    public void UpdateKnobPos (int ForceSetMode = -1) {
        if (ForceSetMode >= 0)
            CurMode = ForceSetMode;

        if (WiperDial != null) {
            WiperDial.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, CurMode * 90));
        }
    }

    void UpdateWiperSpeed () {
        float WipeSpeed = 0f;
        float WiperOffset = 0f;

        // Both modes wipe at 1.5 and differ only in offset; any other mode leaves both values at
        // 0.
        switch (CurMode) {
            case 0:
                WipeSpeed = 1.5f;
                WiperOffset = 0f;
                break;
            case 1:
                WipeSpeed = 1.5f;
                WiperOffset = 3f;
                break;
        }

        if (WindscreenWiperManager.Instance != null) {
            WindscreenWiperManager.Instance.SetWiperSpeed(WipeSpeed, WiperOffset);
        }
    }
}
