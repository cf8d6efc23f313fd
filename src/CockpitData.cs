/*
 * Serializable record that pairs one cockpit's reference, scene object and handler with flags for
 * its switches and passengers.
 */
using UnityEngine;

// Holds informations about a specific cockpit
[System.Serializable]
public class CockpitData
{
    public PlaneManager.CockpitReferences CockpitRef;

    public GameObject Object;

    public CockpitHandler Handler;

    public bool HasSeatbeltSwitch;
    
    public bool HasDoorSwitch;

    public bool HasComsSwitch;

    public bool HasPassengers;
}
