/*
 * Drives a 3D lever seen through a UI camera that switches the driving gear while the plane is on
 * the ground. The lever keeps a local offset from 0 to MoveDistance on one axis, with
 * PercentMovement holding the same value as a 0 to 1 fraction. Dragging turns screen movement into
 * lever units, and releasing snaps the lever to the far end or back to zero. A click flips it
 * between the two ends. Release and click both report the new gear to FlightManager. A click also
 * starts a short cooldown that blocks dragging.
 */
using UnityEngine;

public class GearStick_DrivingGear3D : MonoBehaviour {

    public static GearStick_DrivingGear3D Instance;

    public Camera UI3DCamera;
    public GameObject LeverObject;
    public GameManager.LeverDirection MovementDirection;
    private Vector2 CurPos = Vector2.zero;
    /// <summary>
    /// Its inspector value at Awake becomes the default position used by ResetPosition.
    /// </summary>
    public Vector2 PercentMovement = Vector2.zero;
    public float MoveDistance = 0.15f; // Depending on vertical or horizontal
    private Vector2 DefaultPercent = Vector2.zero;
    
    /// <summary>
    /// Counts down in unscaled time, so the cooldown still runs out while the game is paused.
    /// </summary>
    private float TouchCooldown = 0f;

    void Awake() 
    { 
        // Captured before ResetPosition changes PercentMovement, so the inspector value is kept as
        // the default.
        DefaultPercent = PercentMovement;
        ResetPosition(); // Set default position
    }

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

    /// <summary>
    /// The axes map in opposite directions: a horizontal lever fully moved (1) sets the gear state
    /// false, while a vertical lever fully moved sets it true.
    /// </summary>
    protected virtual void NotifyGearChange()
    {
        switch (MovementDirection)
        {
            case GameManager.LeverDirection.Horizontally:
                FlightManager.Instance.SetDrivingGearState(PercentMovement.x >= 1f ? false : true);
                break;
            case GameManager.LeverDirection.Vertically:
                FlightManager.Instance.SetDrivingGearState(PercentMovement.y >= 1f ? true : false);
                break;
        }
    }

    /// <summary>
    /// Does nothing while on the ground; only a press-down in the air shows the locked-gear warning
    /// and plays its tween group.
    /// </summary>
    protected virtual void OnPress(bool state)
    {
        if (FlightManager.Instance.IsOnGround || LeverObject == null)
            return;

        if (state) // Display reminder message if it's locked
        {
            // Display warning message
            IngameNotificationsManager.Instance.DisplayMessage("[FF0000]You can't change driving gear while not on the ground![-]", 
                IngameNotificationsManager.MessagePosition.Bottom, 2f, 5, false);

            // Play animations & speaker
            IngameNotificationsManager.Instance.PlayTweenGroup(
            IngameNotificationsManager.Instance.GetTweenGroupName(IngameNotificationsManager.TweenActions.DrivingGearLocked), false);
        }
    }

    void OnClick()
    {
        if (!CanMove() || LeverObject == null || TouchCooldown > 0f)
            return;
        
        // Toggle it
        TogglePosition();
        TouchCooldown = 0.2f; // Stop Draggin
    }


    void Update()
    { // Need for cooldown on touch
        if (TouchCooldown <= 0f || LeverObject == null) 
            return;

        TouchCooldown -= Time.unscaledDeltaTime;
    }

    /// <summary>
    /// Measures the collider's width or height in screen pixels to turn drag pixels into lever
    /// units. For example, if the span is 300 px and MoveDistance is 0.15, a 100 px drag adds 0.05.
    /// CurPos keeps the unclamped sum; SetPosition clamps only what is displayed.
    /// </summary>
    void OnDrag(Vector2 Movement)
    {
        if (!CanMove() || LeverObject == null || TouchCooldown > 0f) 
            return;
        
        switch (MovementDirection)
        {
            case GameManager.LeverDirection.Horizontally:
                Vector3 MaxBounds = UI3DCamera.WorldToScreenPoint(new Vector3(GetComponent<Collider>().bounds.max.x, 0f, 0f));
                Vector3 MinBounds = UI3DCamera.WorldToScreenPoint(new Vector3(GetComponent<Collider>().bounds.min.x, 0f, 0f));
               
                CurPos += new Vector2(Movement.x * (MoveDistance / (MaxBounds.x - MinBounds.x)), 0f);
               
                break;
            case GameManager.LeverDirection.Vertically:
                MaxBounds = UI3DCamera.WorldToScreenPoint(new Vector3(0f, GetComponent<Collider>().bounds.max.y, 0f));
                MinBounds = UI3DCamera.WorldToScreenPoint(new Vector3(0f, GetComponent<Collider>().bounds.min.y, 0f));
               
                CurPos += new Vector2(0f, Movement.y * (MoveDistance / (MaxBounds.y - MinBounds.y)));

                break;
        }
        
        SetPosition(CurPos);
    }

    /// <summary>
    /// Snaps at the halfway point: with MoveDistance 0.15, a position of 0.075 or more goes to the
    /// far end and anything less goes back to 0. The gear is reported afterwards either way.
    /// </summary>
    void OnDragEnd()
    {
        if (!CanMove() || LeverObject == null || TouchCooldown > 0f) 
            return;

        switch (MovementDirection)
        {
             case GameManager.LeverDirection.Horizontally:
             if (CurPos.x >= MoveDistance / 2f) // Half way past for an auto flick
             {
                 CurPos = new Vector2(MoveDistance, 0f);
                 SetPosition(CurPos);
             }
             else // Reset the position
             {
                 CurPos = Vector2.zero;
                 SetPosition(CurPos);
             }
             break;

             case GameManager.LeverDirection.Vertically:
             if (CurPos.y >= MoveDistance / 2f) // Half way past for an auto flick
             {
                 CurPos = new Vector2(0f, MoveDistance);
                 SetPosition(CurPos);
             }
             else // Reset the position
             {
                 CurPos = Vector2.zero;
                 SetPosition(CurPos);
             }
            break;
        }
        
        // Lever changed - Notify it
        NotifyGearChange();
    }

    protected virtual bool CanMove()
    {
        return FlightManager.Instance.IsOnGround;
    }

    /// <summary>
    /// The default fraction is scaled to units; for example, a default of (1,0) gives a CurPos of
    /// 0.15.
    /// </summary>
    public void ResetPosition()
    {
        CurPos = DefaultPercent * MoveDistance;
        SetPosition(CurPos);
    }

    /// <summary>
    /// Flips between the two ends using percentages, then syncs CurPos back to units so the next
    /// drag starts from the new end.
    /// </summary>
    public void TogglePosition()
    {
        switch (MovementDirection)
        {
            case GameManager.LeverDirection.Horizontally:
                SetPosition(new Vector2(PercentMovement.x >= 1f ? 0f : 1f, 0f), true);
                break;
            case GameManager.LeverDirection.Vertically:
                SetPosition(new Vector2(0f, PercentMovement.y >= 1f ? 0f : 1f), true);
                break;
        }
        CurPos = PercentMovement * MoveDistance;

        // Lever changed - Notify it
        NotifyGearChange();
    }

    /// <summary>
    /// Percent input is scaled to units first, then clamped to the 0 to MoveDistance range, and
    /// PercentMovement is recomputed from the clamped value. A horizontal lever is placed along
    /// negative local x, and a vertical one along positive local y.
    /// </summary>
    public void SetPosition(Vector2 Position, bool IsPercentage = false)
    {
        switch (MovementDirection)
        {
            case GameManager.LeverDirection.Horizontally:
                if (IsPercentage) Position = new Vector2(Position.x * MoveDistance, 0f);
                Position = new Vector2(Mathf.Clamp(Position.x, 0f, MoveDistance), 0f);
                PercentMovement = new Vector2(Position.x / MoveDistance, 0f);
        
                if (LeverObject != null)
                    LeverObject.transform.localPosition = new Vector3(-Position.x, 0f, 0f);
                break;

            case GameManager.LeverDirection.Vertically:
                if (IsPercentage) Position = new Vector2(0f, Position.y * MoveDistance);
                Position = new Vector2(0f, Mathf.Clamp(Position.y, 0f, MoveDistance));
                PercentMovement = new Vector2(0f, Position.y / MoveDistance);
        
                if (LeverObject != null)
                LeverObject.transform.localPosition = new Vector3(0f, Position.y, 0f);
                break;
        }
    }
}
