/*
 * Cockpit toggle switch that flips on press and asks the active cockpit handler to accept each
 * change. When the change is accepted it rotates itself or its first child to the on or off angle.
 * Generic switches pick a random system name at start and show it with enabled or disabled after a
 * user flip.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchHandler : MonoBehaviour {

    public bool IsFlicked;

    public bool SwitchChild;

    public CockpitManager.CockpitActionRefs SwitchAction;

    public float OffStateAngle = 20f;
    public float OnStateAngle = -10f;

    string RandomGeneric = string.Empty;

    void Start()
    {
        // Applies the inspector state as a script change, so no message appears.
        SetSwitch(IsFlicked, true);

        if(SwitchAction == CockpitManager.CockpitActionRefs.Generic)
        {
            List<string> Generics = new List<string>();
            Generics.Add("Omnidirectional Range System");
            Generics.Add("Nondirectional Radio Beacon");
            Generics.Add("Electronic Flight Bag");
            Generics.Add("Cabin Overhead Lighting");
            Generics.Add("Cabin Console Lighting");
            Generics.Add("Cabin Floor Lighting");
            Generics.Add("Fire Alarm Test Mode");
            Generics.Add("Cockpit Heating");
            Generics.Add("Cockpit Air Conditioning");
            Generics.Add("Cabin Heating");
            Generics.Add("Cabin Air Conditioning");

            // Only Generic switches get a name; the others keep the empty string and never show a
            // message.
            RandomGeneric = Generics[Random.Range(0, Generics.Count)];
        }
    }

    void OnPress(bool PressDown)
    {
        if(PressDown)
        {
            SetSwitch(!IsFlicked);
        }
    }

    public void SetSwitch(bool State, bool WasChangedByScript = false)
    {
        // A false return vetoes the change, leaving the state and angle as they were.
        if (CockpitManager.Instance.GetActiveCockpitHandler().NotifySwitchChange(SwitchAction, State, WasChangedByScript))
        {
            IsFlicked = State;

            // Both angles are rotations about local y.
            Quaternion NewAngle = Quaternion.Euler(new Vector3(0, (IsFlicked ? OnStateAngle : OffStateAngle), 0));

            if (!SwitchChild)
            {
                this.transform.localRotation = NewAngle;
            }
            else
            {
                this.transform.GetChild(0).localRotation = NewAngle;
            }

            if(!WasChangedByScript && RandomGeneric != string.Empty)
            {
                IngameNotificationsManager.Instance.DisplayMessage(RandomGeneric + " " + (State ? "enabled" : "disabled"), IngameNotificationsManager.MessagePosition.Bottom, 3f, 5, false);
            }
        }
    }
}
