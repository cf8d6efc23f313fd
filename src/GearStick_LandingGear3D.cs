using UnityEngine;

public class GearStick_LandingGear3D : GearStick_DrivingGear3D {

    public static new GearStick_LandingGear3D Instance;

	void OnEnable () 
    { 
        Instance = this;
        ResetPosition(); // Set default position
    }

    void OnDisable()
    {
        Instance = null;
        ResetPosition();
    }

    protected override void NotifyGearChange()
    {
        FlightManager.Instance.SetLandingGearState(MovementDirection == GameManager.LeverDirection.Horizontally ? PercentMovement.x < 1f : PercentMovement.y >= 1f, true);
    }

    protected override void OnPress(bool state)
    {
    }

    protected override bool CanMove()
    {
        return true; // The landing gear moves in the air and on the ground
    }
}
