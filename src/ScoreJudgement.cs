/*
 * Scores one flight. While a level is in play, Update builds up per-frame timers and a
 * remaining-condition value from the flight, plane, level and game managers. GeneratePilotReport
 * later turns those totals into passenger feedback lines and a score between 0 and 1.
 * ResetAllValues must be called between flights, and only after Start has created the feedback
 * list, because it clears that list and sets the condition value back to 1. Other scripts read the
 * totals through read-only properties on the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreJudgement : MonoBehaviour {
    /// <summary>
    /// Unpaused in-game seconds since the last reset; hard ground hits cost no condition until this
    /// reaches 5.
    /// </summary>
    float TimeInLevel;
    public static ScoreJudgement Instance;
    public float TurnWithoutSeatbelt { get; private set; }
    public float NoTurnWithSeatbelt { get; private set; }
    public float TimeComUsed { get; private set; }
    public bool DidHitGroundNoWheels { get; private set; }
    public float TotalGroundScrapeTime { get; private set; }
    public float TotalLowFlightTime { get; private set; }
    public float TotalDangerousNearTerrain { get; private set; }
    public float HardestLandingPressure { get; private set; }
    /// <summary>
    /// Holds remaining condition rather than damage taken: ResetAllValues sets it to 1, and hard
    /// hits and gear-up sliding lower it, with no lower bound applied here.
    /// </summary>
    public float PlaneDamage { get; private set; }
    /// <summary>
    /// Filled by GeneratePilotReport and emptied by ResetAllValues, so calling the report twice
    /// without a reset appends a second set of lines.
    /// </summary>
    public List<string> PassengerFeedback { get; private set; }
    public float TimeWithLandingGearLoweredMaxSpeed { get; private set; }

    private void Awake () {
        // The last instance to wake becomes the one every other script reads through Instance.
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        // Must run before ResetAllValues or GeneratePilotReport, since both use this list.
        PassengerFeedback = new List<string>();
    }
	
    /// <summary>
    /// Zeroes every timer and flag for a new flight, sets condition back to full and empties the
    /// feedback list.
    /// </summary>
    public void ResetAllValues () {
        TurnWithoutSeatbelt = 0;
        NoTurnWithSeatbelt = 0;
        TimeComUsed = 0;
        DidHitGroundNoWheels = false;
        TotalGroundScrapeTime = 0;
        TotalLowFlightTime = 0;
        TotalDangerousNearTerrain = 0;
        HardestLandingPressure = 0;
        PlaneDamage = 1f;
        TimeInLevel = 0;
        TimeWithLandingGearLoweredMaxSpeed = 0;
        PassengerFeedback.Clear();
    }

    // Update is called once per frame
    void Update () {
        // Timers only advance in the Ingame state, so menus and other states leave the totals
        // untouched.
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
            return;

        float curHitForce = FlightManager.Instance.GroundHitForce;
        float maxHitForce = FlightManager.Instance.PlaneSettings.GroundHitForceForGroundCrash;

        // Every per-plane reading comes from the flight handler at the current plane index.
        float playerSpeed = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed;
        float maxSpeed = FlightManager.Instance.GetActivePlaneConfig().MaxSpeed;

        float pitchDegrees = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].GetPitchDegrees();
        float rollDegrees = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].GetRollDegrees();

        bool isLowAlt = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].IsLowAltitudeAlertActive;
        bool isNearTerrain = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].IsTerrainHitAlertActive;

        // Only the level clock, condition loss and gear-speed timer are held back by the pause
        // flag; the seatbelt, altitude, terrain and comms timers further down add Time.deltaTime
        // either way.
        if (!GameManager.Instance.IsPaused) {
            TimeInLevel += Time.deltaTime;
            // Example: a force of 10000 against a crash threshold of 20000, on the ground, removes
            // 0.5 × 0.005 = 0.0025 with gear down or 0.0125 with gear up. The loss is applied per
            // frame, not scaled by Time.deltaTime, and forces under 8500 cost nothing.
            if (curHitForce >= 8500 && TimeInLevel >= 5) {
                if (FlightManager.Instance.IsOnGround)
                    PlaneDamage -= (curHitForce / maxHitForce) * 0.005f * (FlightManager.Instance.IsLandingGearDown ? 1 : 5);
            }

            // Sliding on the ground with gear up costs condition in proportion to speed: at half
            // the plane's max speed that is 0.5 × 0.6 = 0.3 per second.
            if (!FlightManager.Instance.IsLandingGearDown && FlightManager.Instance.IsOnGround) {
                PlaneDamage -= (playerSpeed / maxSpeed) * 0.6f * Time.deltaTime;

                // The gear-up landing flag is only raised inside the landing zone; scraping
                // elsewhere costs condition but sets no flag.
                if (FlightManager.Instance.IsInLandingZone)
                    DidHitGroundNoWheels = true;
            }

            // Counts airborne seconds with gear down at 60% or more of max speed, for example 120
            // of 200.
            if (FlightManager.Instance.IsLandingGearDown && (playerSpeed / maxSpeed) >= 0.6f) {
                if (!FlightManager.Instance.IsOnGround)
                    TimeWithLandingGearLoweredMaxSpeed += Time.deltaTime;
            }
        }

        // With the seatbelt sign off, a roll beyond ±20 degrees or a pitch beyond ±10 counts as a
        // turn the passengers were not warned of.
        if (!FlightManager.Instance.IsSeatbeltActive) {
            if (rollDegrees >= 20 || rollDegrees <= -20)
                TurnWithoutSeatbelt += Time.deltaTime;
            else if (pitchDegrees >= 10 || pitchDegrees <= -10)
                TurnWithoutSeatbelt += Time.deltaTime;
        }
        else {
            // With the sign on, near-level flight (roll within ±5, pitch within ±2) counts as time
            // the sign was left on needlessly.
            if (rollDegrees <= 5 && rollDegrees >= -5 && pitchDegrees <= 2 && pitchDegrees >= -2)
                NoTurnWithSeatbelt += Time.deltaTime;
        }

        if (isLowAlt) {
            TotalLowFlightTime += Time.deltaTime;
        }

        if (isNearTerrain) {
            TotalDangerousNearTerrain += Time.deltaTime;
        }

        if (FlightManager.Instance.IsComsActive) {
            TimeComUsed += Time.deltaTime;
        }
    }

    /// <summary>
    /// Builds the feedback list from the accumulated totals and returns a score that starts at 1
    /// and loses a fixed amount for each poor result. It should run once per flight, after the
    /// totals are final. Sections with a cockpit check are skipped when the active cockpit lacks
    /// that switch.
    /// </summary>
    public float GeneratePilotReport () {
        float ScorePenalty = 1;

        //
        //  Check if the plane was landed without the gear lowered
        //

        int RandomFeedbackOption = 0;

        if (DidHitGroundNoWheels) {
            // Integer Random.Range excludes its maximum, so this picks one of the five lines; the
            // later Range(1, 4) calls pick one of three.
            RandomFeedbackOption = Random.Range(1, 6);

            switch (RandomFeedbackOption) {
                case 1:
                    PassengerFeedback.Add("[FF8800]What was the pilot thinking?!? Landed without lowering the landing gear![-]");
                    break;

                case 2:
                    PassengerFeedback.Add("[FF8800]Extremely dangerous! The pilot landed the plane without lowering the landing gear![-]");
                    break;

                case 3:
                    PassengerFeedback.Add("[FF8800]The pilot didn't lower the landing gear when landing![-]");
                    break;

                case 4:
                    PassengerFeedback.Add("[FF8800]Insane pilot! They landed the plane without lowering the landing gear!![-]");
                    break;

                case 5:
                    PassengerFeedback.Add("[FF8800]Why did the pilot land the plane without lowering the landing gear?!?[-]");
                    break;
            }

            // The single largest penalty in the report.
            ScorePenalty -= 0.3f;
        }

        //
        //  Check if the pilot used the seatbelt well during the level
        //

        if (CockpitManager.Instance.Cockpits[CockpitManager.Instance.ActiveCockpitID].HasSeatbeltSwitch) {
            RandomFeedbackOption = Random.Range(1, 4);

            // Whichever seatbelt timer is larger decides the grading: unwarned turning is graded
            // when it leads, otherwise needless sign time is. Example: 25 s turning against 8 s
            // level gives the third band and −0.1, while 5 s against 35 s gives −0.03.
            if (TurnWithoutSeatbelt > NoTurnWithSeatbelt) {
                // Up to 10 s of unwarned turning is praised and costs nothing.
                if (TurnWithoutSeatbelt <= 10) {
                    switch (RandomFeedbackOption) {
                        case 1:
                            PassengerFeedback.Add("[FFFFFF]Very comfortable flight, excellent piloting![-]");
                            break;
                        case 2:
                            PassengerFeedback.Add("[FFFFFF]Calm gentle flight, very good piloting![-]");
                            break;
                        case 3:
                            PassengerFeedback.Add("[FFFFFF]Perfect flight![-]");
                            break;
                    }
                }
                else if (TurnWithoutSeatbelt <= 20) {
                    switch (RandomFeedbackOption) {
                        case 1:
                            PassengerFeedback.Add("[FFFFFF]Seatbelt indicator should have been used more, it got a little bumpy but wasn't too bad.[-]");
                            break;
                        case 2:
                            PassengerFeedback.Add("[FFFFFF]Seatbelt light wasn't used enough, didn't expect some bumps.[-]");
                            break;
                        case 3:
                            PassengerFeedback.Add("[FFFFFF]Pilot needs to use the seatbelt light more, had some unexpected bumps.[-]");
                            break;
                    }

                    ScorePenalty -= 0.05f;
                }
                else if (TurnWithoutSeatbelt <= 30) {
                    switch (RandomFeedbackOption) {
                        case 1:
                            PassengerFeedback.Add("[FFFFFF]I wasn't given a chance to fasten my seatbelt at all before the pilot constantly pulled the plane around![-]");
                            break;
                        case 2:
                            PassengerFeedback.Add("[FFFFFF]Very bumpy flight and the seatbelt light wasn't used much at all![-]");
                            break;
                        case 3:
                            PassengerFeedback.Add("[FFFFFF]Passengers being thrown around the cabin, the pilot needs to use the seatbelt light when making sharp turns![-]");
                            break;
                    }

                    ScorePenalty -= 0.1f;
                }
                else {
                    switch (RandomFeedbackOption) {
                        case 1:
                            PassengerFeedback.Add("[FFFFFF]This flight was terrible! The pilot could barely fly the plane and didn't turn on the seatbelt light before deciding to almost roll the plane over!![-]");
                            break;
                        case 2:
                            PassengerFeedback.Add("[FFFFFF]Extremely bumpy flight, terrible experience. The seatbelt light wasn't used at all to warn us of the constant turns[-]");
                            break;
                        case 3:
                            PassengerFeedback.Add("[FFFFFF]Very unpleasant flight! No seatbelt light warning before sharp turns throwing passengers around the plane.[-]");
                            break;
                    }

                    ScorePenalty -= 0.15f;
                }
            }
            else if (NoTurnWithSeatbelt <= 30) {
                switch (RandomFeedbackOption) {
                    case 1:
                        PassengerFeedback.Add("[FFFFFF]Amazingly smooth flight with a brilliant pilot![-]");
                        break;
                    case 2:
                        PassengerFeedback.Add("[FFFFFF]Smooth flight with amazing piloting![-]");
                        break;
                    case 3:
                        PassengerFeedback.Add("[FFFFFF]Relaxing gentle flight![-]");
                        break;
                }
            }
            else if (NoTurnWithSeatbelt <= 40) {
                switch (RandomFeedbackOption) {
                    case 1:
                        PassengerFeedback.Add("[FFFFFF]Pilot decided to keep the seatbelt light on for too long![-]");
                        break;
                    case 2:
                        PassengerFeedback.Add("[FFFFFF]My feet fell asleep from sitting too long! The seatbelt light shouldn't be on if the plane is steady![-]");
                        break;
                    case 3:
                        PassengerFeedback.Add("[FFFFFF]Would have liked the seatbelt light to be off more when the plane was stable.[-]");
                        break;
                }

                ScorePenalty -= 0.03f;
            }
            else {
                switch (RandomFeedbackOption) {
                    case 1:
                        PassengerFeedback.Add("[FFFFFF]What was the pilot doing? The seatbelt light was kept on for way too long![-]");
                        break;
                    case 2:
                        PassengerFeedback.Add("[FFFFFF]The seatbelt light was on for most the flight![-]");
                        break;
                    case 3:
                        PassengerFeedback.Add("[FFFFFF]Couldn't use the toilets because the seatbelt light was on for most the flight for no reason..[-]");
                        break;
                }

                ScorePenalty -= 0.1f;
            }
        }

        //
        //  Check how low the plane flew over the course of the level
        //

        RandomFeedbackOption = Random.Range(1, 4);

        // Low-altitude alert time is graded in bands: up to 5 s is free, then up to 10 s, up to 20
        // s and beyond cost 0.05, 0.1 and 0.15.
        if (TotalLowFlightTime <= 5) {
            switch (RandomFeedbackOption) {
                case 1:
                    PassengerFeedback.Add("[FFFFFF]Great flight![-]");
                    break;

                case 2:
                    PassengerFeedback.Add("[FFFFFF]Nice flight[-]");
                    break;

                case 3:
                    PassengerFeedback.Add("[FFFFFF]Good piloting.[-]");
                    break;
            }
        }

        else if (TotalLowFlightTime <= 10) {
            switch (RandomFeedbackOption) {
                case 1:
                    PassengerFeedback.Add("[FFFFFF]The pilot needs to be careful of flying too low in future![-]");
                    break;

                case 2:
                    PassengerFeedback.Add("[FFFFFF]The plane dipped a little low, it got pretty scary.[-]");
                    break;

                case 3:
                    PassengerFeedback.Add("[FFFFFF]Pilot needs to be careful of their altitude, dipped a little too low.[-]");
                    break;
            }

            ScorePenalty -= 0.05f;
        }
        else if (TotalLowFlightTime <= 20) {
            switch (RandomFeedbackOption) {
                case 1:
                    PassengerFeedback.Add("[FFFFFF]The pilot flew way too low![-]");
                    break;

                case 2:
                    PassengerFeedback.Add("[FFFFFF]Pilot was flying too low for a lot of the flight![-]");
                    break;

                case 3:
                    PassengerFeedback.Add("[FFFFFF]Pilot was pretty dangerous flying at extremely low altitude.[-]");
                    break;
            }

            ScorePenalty -= 0.1f;
        }
        else {
            switch (RandomFeedbackOption) {
                case 1:
                    PassengerFeedback.Add("[FFFFFF]Constant low flying.. This pilot is not safe to fly a plane![-]");
                    break;

                case 2:
                    PassengerFeedback.Add("[FFFFFF]Very dangerous piloting! The plane was at a low altitude constantly![-]");
                    break;

                case 3:
                    PassengerFeedback.Add("[FFFFFF]Constant low altitude, the pilot should fly the plane a lot higher![-]");
                    break;
            }

            ScorePenalty -= 0.15f;
        }

        //
        //  Check how close to terrain the pilot flew over the course of the level
        //

        RandomFeedbackOption = Random.Range(1, 4);

        // Terrain alert time is penalised harder: up to 10 s is free, then up to 20 s, up to 40 s
        // and beyond cost 0.15, 0.2 and 0.25.
        if (TotalDangerousNearTerrain <= 10) {
            switch (RandomFeedbackOption) {
                case 1:
                    PassengerFeedback.Add("[FFFFFF]Enjoyable flight![-]");
                    break;

                case 2:
                    PassengerFeedback.Add("[FFFFFF]Took good care of keeping clear of terrain.[-]");
                    break;

                case 3:
                    PassengerFeedback.Add("[FFFFFF]Great piloting.[-]");
                    break;
            }
        }

        else if (TotalDangerousNearTerrain <= 20) {
            switch (RandomFeedbackOption) {
                case 1:
                    PassengerFeedback.Add("[FFFFFF]Pilot flew a little too close to the terrain a few times..[-]");
                    break;

                case 2:
                    PassengerFeedback.Add("[FFFFFF]Pilot flew the plane pretty close to the terrain.[-]");
                    break;

                case 3:
                    PassengerFeedback.Add("[FFFFFF]Pilot needs to keep the plane clear of terrain.[-]");
                    break;
            }

            ScorePenalty -= 0.15f;
        }
        else if (TotalDangerousNearTerrain <= 40) {
            switch (RandomFeedbackOption) {
                case 1:
                    PassengerFeedback.Add("[FFFFFF]The pilot is not fit to fly! Almost crashed the plane several times during the flight![-]");
                    break;

                case 2:
                    PassengerFeedback.Add("[FFFFFF]Dangerous pilot! Flew way too close to terrain risking a crash![-]");
                    break;

                case 3:
                    PassengerFeedback.Add("[FFFFFF]Flew extremely close to the ground![-]");
                    break;
            }

            ScorePenalty -= 0.2f;
        }
        else {
            switch (RandomFeedbackOption) {
                case 1:
                    PassengerFeedback.Add("[FFFFFF]Extremely unsafe piloting! Constantly flying us near or toward terrain throughout the flight![-]");
                    break;

                case 2:
                    PassengerFeedback.Add("[FFFFFF]Very dangerous piloting! Flew extremely close to terrain and almost crashed several times![-]");
                    break;

                case 3:
                    PassengerFeedback.Add("[FFFFFF]Not fit to pilot this plane, almost crashed several times![-]");
                    break;
            }

            ScorePenalty -= 0.25f;
        }

        //
        //  Check if the pilot chatted during the flight
        //

        if (CockpitManager.Instance.Cockpits[CockpitManager.Instance.ActiveCockpitID].HasComsSwitch) {
            // Comms time bands are checked from the top down. Exactly zero seconds gets the
            // largest comms penalty, 0.07, and any time at all, however short, lowers it to 0.05.
            if (TimeComUsed >= 6) {
                PassengerFeedback.Add("[FFFFFF]Extremely friendly pilot, gave frequent communication about the flight![-]");
            }
            else if (TimeComUsed >= 3) {
                PassengerFeedback.Add("[FFFFFF]Would have liked to know about the plane arrival time via comms.[-]");
                ScorePenalty -= 0.01f;
            }
            else if (TimeComUsed >= 1) {
                PassengerFeedback.Add("[FFFFFF]Wanted more feedback from the pilot about arrival time and weather.[-]");
                ScorePenalty -= 0.03f;
            }
            else if (TimeComUsed > 0) {
                PassengerFeedback.Add("[FFFFFF]Very little pilot interaction! Would have liked to know the arrival time.[-]");
                ScorePenalty -= 0.05f;
            }
            else {
                PassengerFeedback.Add("[FFFFFF]No pilot interaction! No information of arrival time or weather! (Use the Comms to talk with your passengers!)[-]");
                ScorePenalty -= 0.07f;
            }
        }

        //
        //  Check the remaining damage % of the aircraft after landing
        //

        if (PlaneDamage >= 0.9f) {
            // Condition of 0.9 or more counts as a smooth landing; the bands below cost 0.1, 0.14,
            // 0.18 and 0.2.
            PassengerFeedback.Add("[FFFFFF]The pilot did a great job of landing the plane smoothly![-]");
        }
        else if (PlaneDamage >= 0.7f) {
            PassengerFeedback.Add("[FFFFFF]The landing was a little bumpy, the pilot should be more careful not to damage the plane![-]");
            ScorePenalty -= 0.1f;
        }
        else if (PlaneDamage >= 0.5f) {
            PassengerFeedback.Add("[FFFFFF]The plane is pretty damaged, the pilot needs to gentle with landing the plane and remember to lower the landing gear..[-]");
            ScorePenalty -= 0.14f;
        }
        else if (PlaneDamage >= 0.25f) {
            PassengerFeedback.Add("[FFFFFF]The plane is in need of serious repair, the pilot damaged the plane while landing![-]");
            ScorePenalty -= 0.18f;
        }
        else {
            PassengerFeedback.Add("[FFFFFF]The pilot was insane! The plane was wrecked from the terrible landing![-]");
            ScorePenalty -= 0.2f;
        }

        //
        //  Check how long the landing gear was kept lowered while above a speed that could rip it off
        //

        if (TimeWithLandingGearLoweredMaxSpeed >= 5 && TimeWithLandingGearLoweredMaxSpeed < 10) {
            // Under 5 s of high-speed flight with gear down adds neither a line nor a penalty.
            PassengerFeedback.Add("[FFFFFF]Pilot was briefly flying at high speeds with the landing gear still lowered![-]");
            ScorePenalty -= 0.1f;
        }
        else if (TimeWithLandingGearLoweredMaxSpeed >= 10 && TimeWithLandingGearLoweredMaxSpeed < 20) {
            PassengerFeedback.Add("[FFFFFF]Landing gear should have been raised before reaching high speeds![-]");
            ScorePenalty -= 0.15f;
        }
        else if (TimeWithLandingGearLoweredMaxSpeed >= 20 && TimeWithLandingGearLoweredMaxSpeed < 30) {
            PassengerFeedback.Add("[FFFFFF]The landing gear was not raised before reaching high speeds![-]");
            ScorePenalty -= 0.2f;
        }
        else if (TimeWithLandingGearLoweredMaxSpeed >= 30) {
            PassengerFeedback.Add("[FFFFFF]The plane should never reach high speeds with the landing gear still lowered![-]");
            ScorePenalty -= 0.25f;
        }

        // Penalties can sum to 1.37, so the clamp keeps the score at 0 or above. Example: a
        // gear-up landing (0.3), 12 s of low flight (0.1), 15 s near terrain (0.15) and a
        // condition of 0.6 (0.14) give 1 − 0.69 = 0.31.
        return Mathf.Clamp(ScorePenalty, 0f, 1f);
    }
}
