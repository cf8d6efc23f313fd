/*
 * Keeps the list of cockpits and which one is active, and routes warning lights, fuel readings and
 * the fire alarm to the active cockpit's handler. A cockpit is addressed by its index in Cockpits,
 * which ActiveCockpitID holds, or by a PlaneManager reference that GetCockpitByReference turns
 * into that index. Other scripts reach it through the static Instance that Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class CockpitManager : MonoBehaviour
{
    public static CockpitManager Instance;

    public GameObject AnnunicatorUIPanel;

    /// <summary>
    /// Order matters: each cockpit's position in this list is its ID for ActiveCockpitID and
    /// SetCockpitState.
    /// </summary>
    public List<CockpitData> Cockpits = new List<CockpitData>();

    public int ActiveCockpitID { get; set; }

    public enum CockpitActionRefs
    {
        ChatterToggle = 0,
        Coms = 1,
        Door = 2,
        BattTemp = 3,
        FireWarn = 4,
        HighAlt = 5,
        LowAlt = 6,
        Seatbelts = 7,
        EngineFire = 8,
        EngineToggle = 9,
        Pause = 10,
        Help = 11,
        SwitchCam1 = 12,
        SwitchCam2 = 13,
        SwitchCam3 = 14,
        Generic = 15,
        Electric = 16,
        Backlights = 17,
        DropCargo = 18,
        LandingGear = 19,
        DrivingGear = 20,
        Wipers = 21,
        NextCam = 22,
        PrevCam = 23
    }

    public enum FuelStates
    {
        Full = 0,
        Low = 1,
        Empty = 2
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Linear search that returns the index of the first matching CockpitRef, so a duplicate
    /// reference later in the list is never found; -1 means no match.
    /// </summary>
    public int GetCockpitByReference(PlaneManager.CockpitReferences CockpitRef)
    {
        for (int i = 0; i < Cockpits.Count; i++)
        {
            if (Cockpits[i].CockpitRef == CockpitRef)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Indexes the list directly, so ID must lie between 0 and Cockpits.Count - 1.
    /// </summary>
    public PlaneManager.CockpitReferences GetCockpitByID(int ID)
    {
        return Cockpits[ID].CockpitRef;
    }

    /// <summary>
    /// Returns null instead of throwing when ActiveCockpitID is outside the list, which lets
    /// SetFuelLevel and SetLightState do nothing.
    /// </summary>
    public CockpitHandler GetActiveCockpitHandler()
    {
        if (ActiveCockpitID < 0 || ActiveCockpitID >= Cockpits.Count) { return null; }

        return Cockpits[ActiveCockpitID].Handler;
    }

    public void SetFireState(bool State, bool IsEngineFire = false)
    {
        // Only a negative ID is screened here; with no active cockpit neither the lights nor the
        // alarm sound change.
        if (ActiveCockpitID < 0) { return; }

        if (State)
        {
            SetLightState(CockpitActionRefs.FireWarn, true, true, 0.2f);

            if (IsEngineFire)
            {
                SetLightState(CockpitActionRefs.EngineFire, true, true, 0.2f);
            }

            SoundManager.Instance.PlaySound(SoundManager.SoundList.FireAlarm, 1f, 1f, true);
        }
        else
        {
            // Switching off clears the engine-fire light too, whether or not the fire that lit it
            // was an engine fire.
            SetLightState(CockpitActionRefs.FireWarn, false, false, 1f);
            SetLightState(CockpitActionRefs.EngineFire, false, false, 1f);
            SoundManager.Instance.StopSound(SoundManager.SoundList.FireAlarm);
        }
    }

    public void SetFuelLevel(float Amount)
    {
        CockpitHandler ActiveHandler = GetActiveCockpitHandler();

        if (ActiveHandler != null)
        {
            ActiveHandler.FuelLevel = Amount;
        }
    }

    public void SetFuelState(FuelStates State)
    {
        if (ActiveCockpitID < 0) { return; }

        Cockpits[ActiveCockpitID].Handler.SetFuelState(State);
    }

    public void SetCockpitState(PlaneManager.CockpitReferences CockpitRef, bool State)
    {
        int CockpitID = GetCockpitByReference(CockpitRef);
        SetCockpitState(CockpitID, State);
    }

    public void SetCockpitState(int CockpitID, bool State)
    {
        if (CockpitID >= 0)
        {
            Cockpits[CockpitID].Object.SetActive(State);

            if (State)
            {
                // When a cockpit is shown, the annunciator panel is visible only for the Cessna
                // cockpit; hiding a cockpit leaves the panel as it was.
                if (CockpitID == GetCockpitByReference(PlaneManager.CockpitReferences.Cessna))
                {
                    AnnunicatorUIPanel.SetActive(true);
                }
                else
                {
                    AnnunicatorUIPanel.SetActive(false);
                }
            }
        }
        else
        {
            Debug.Log("Cockpit reference not found in CockpitManager list!");
        }
    }

    public void SetLightState(CockpitActionRefs LightRef, bool State = false, bool IsFlashing = false, float FlashInterval = 1f)
    {
        CockpitHandler ActiveHandler = GetActiveCockpitHandler();

        if (ActiveHandler != null)
        {
            ActiveHandler.SetLightState(LightRef, State, IsFlashing, FlashInterval);
        }
    }
}
