/*
 * While in game, tracks the current plane's distance to FlightManager's target. The label shows
 * metres, or "LANDING" once the plane is within 500, or "FREE FLIGHT". Separate horizontal
 * distance checks latch NearLevelEnd and SuperNearLevelEnd. These flags have public setters, so
 * other code must clear them for a new level. RecalculateFuel sets the cockpit fuel gauge from the
 * same distance, the level's fuel value and the plane's fuel value.
 */
using UnityEngine;

public class DistanceFromDest : MonoBehaviour
{

    private UILabel SelfUILabel;
    public static DistanceFromDest Instance;

    public bool NearLevelEnd { get; set; }
    public bool SuperNearLevelEnd { get; set; }

    public float PlaneDistance { get; private set; }
    public float PlaneDistanceNoY { get; private set; }

    void Awake()
    {
        SelfUILabel = GetComponent<UILabel>();

        // Unlike DisplaySpeed, execution continues after Destroy, so Instance is still assigned.
        if (!SelfUILabel)
        {
            Debug.LogWarning("Missing UILabel for distance from destination display!", gameObject);
            Destroy(gameObject);
        }

        Instance = this;
        NearLevelEnd = false;
        SuperNearLevelEnd = false;
    }

    public void RecalculateFuel()
    {
        // A negative level ID or a free-flight level gets a full gauge (1), and no distance is
        // used.
        if (LevelManager.Instance.ActiveLevelID < 0 || LevelManager.Instance.IsLevelFreeFlight(LevelManager.Instance.ActiveLevelID))
        {
            CockpitManager.Instance.SetFuelLevel(1);

            return;
        }

        float LevelFuel = LevelManager.Instance.Levels[LevelManager.Instance.ActiveLevelID].FuelValue;
        float PlaneFuel = PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].Fuel;

        float Distance = (FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform.position - FlightManager.Instance.CurrentTargetDestination).magnitude;

        // Fuel grows with distance. For example, a 10000 distance, PlaneFuel 0.5 and LevelFuel 0.1
        // give 0.25 + 0.1 + 0.2 = 0.55.
        float FuelRemaining = (
                                (Distance / 20000) * PlaneFuel 
                                + LevelFuel 
                                + 0.2f);

        CockpitManager.Instance.SetFuelLevel(FuelRemaining);


    }



    void Update()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
            return;

        if (LevelManager.Instance.IsLevelFreeFlight(LevelManager.Instance.ActiveLevelID))
        {
            SelfUILabel.text = "FREE FLIGHT";
            return;
        }

        Vector3 PlanePos = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform.position;
        Vector3 TargetPos = FlightManager.Instance.CurrentTargetDestination;

        PlaneDistance = (PlanePos - TargetPos).magnitude;
        // Drops height from both points, so the near-end checks depend only on ground distance.
        PlaneDistanceNoY = (new Vector3(PlanePos.x, 0f, PlanePos.z) - new Vector3(TargetPos.x, 0f, TargetPos.z)).magnitude;

        if (PlaneDistance > 500)
            SelfUILabel.text = Mathf.RoundToInt(PlaneDistance).ToString() + " M";
        else
            SelfUILabel.text = "LANDING";

        // The checks only run when the active cockpit carries passengers. Each flag is set once,
        // so the announcement plays only once per reset.
        if (PlaneDistanceNoY <= 7500 && CockpitManager.Instance.Cockpits[CockpitManager.Instance.ActiveCockpitID].HasPassengers)
        {
            if (!NearLevelEnd)
            {
                NearLevelEnd = true;

                // Only planes with at least 50 seats play the landing-soon announcement.
                if (PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].Seats >= 50)
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.LandingSoonAnnouncement);
                
            }

            // The 4000 threshold sits inside the 7500 one, so this flag is only reached after
            // NearLevelEnd is set.
            if (PlaneDistanceNoY <= 4000 && !SuperNearLevelEnd)
            {
                SuperNearLevelEnd = true;

            }
        }

    }

}
