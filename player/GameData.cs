// The game's inspector data (levels, pages, planes, cockpits, ring positions) in its plainest working form.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Builds the game's static content in code: nine page titles, 45 levels as nine pages of five,
    /// twelve planes sharing one flight-tuning preset, and free-flight ring spots. Levels() and
    /// Planes() build new objects on each call. They derive rewards, star needs and texts from a
    /// level's index and from a plane's row arguments. A level at index i sits on page i / 5 in
    /// slot i % 5, and slot 3 of each page is a free flight. The row order in PlaneRows is the
    /// plane index handed to the model callback, so reordering rows renumbers planes.
    /// </summary>
    public static class GameData
    {
        /// <summary>
        /// Row reads this list by a plane's minimum level to word its lock texts, and only when
        /// that level is above 0, so entry 0 is never read there.
        /// </summary>
        public static readonly string[] PageNames =
        {
            "Rookie", "Cadet", "Junior Pilot", "Co-Pilot", "Pilot", "Senior Pilot", "Captain", "Ace", "Coming Soon"
        };

        /// <summary>
        /// Holds five names per page in slot order; its length of 45 sets how many entries Levels()
        /// returns.
        /// </summary>
        private static readonly string[] LevelNames =
        {
            "Maple Field", "Cedar Valley", "Harbor Point", "Free Flight", "Bruntingthorpe",
            "Pine Ridge", "Stone Bay", "Elm Crossing", "Free Flight", "Pinal",
            "Oak Harbor", "Admin Zone", "Red Canyon", "Free Flight", "Hanford",
            "Silver Lake", "Birch Hill", "Iron Gate", "Free Flight", "Wofford",
            "Copper Creek", "Misty Peak", "Sand Dunes", "Free Flight", "Lake Simcoe",
            "North Cape", "Willow Bend", "Granite Falls", "Free Flight", "ATR Vs Airbus",
            "Storm Coast", "Frost Valley", "Eagle Pass", "Free Flight", "Moose Jaw",
            "Sunset Strip", "Blue Ridge", "Thunder Bay", "Free Flight", "Kenai Fires",
            "Coming Soon", "Coming Soon", "Coming Soon", "Coming Soon", "Coming Soon"
        };

        public static List<LevelData> Levels()
        {
            List<LevelData> Result = new List<LevelData>();
            for (int i = 0; i < LevelNames.Length; i++)
            {
                int Page = i / 5;
                int Slot = i % 5;
                LevelData Level = new LevelData();
                Level.LevelName = LevelNames[i];
                // Free flights share one icon; every other level's icon name carries its absolute
                // index, e.g. LevelIcon12.
                Level.Icon = Slot == 3 ? "FreeFlightIcon" : "LevelIcon" + i;
                // Free flights pay no base reward; slot 4 pays 1000 and the other slots pay 500,
                // times page + 1, so i = 14 gives 3000 and i = 7 gives 1000.
                Level.BaseReward = Slot == 3 ? 0 : (Slot == 4 ? 1000 : 500) * (Page + 1);
                Level.RewardPerStar = 250 * (Page + 1);
                // Only free flights need stars, nine more per page: 4 on page 0, 13 on page 1, up
                // to 76 on page 8.
                Level.FreeFlightReqStars = Slot == 3 ? 4 + Page * 9 : 0;
                Level.Destination = Slot == 3 ? "anywhere" : LevelNames[i] + " airport";
                // Departure time follows the slot, and weather cycles through seven values as 3i
                // mod 7, e.g. i = 5 gives 1; both are plain casts into the enums.
                Level.DepartureTime = (LevelManager.TimeOfDay)(i % 5);
                Level.Weather = (LevelManager.WeatherStates)((i * 3) % 7);
                // Fuel grows with the slot from 0.3 to 0.7 and repeats on each page.
                Level.FuelValue = 0.3f + 0.1f * (i % 5);
                Level.BriefMessage = Slot == 3
                    ? "Fly freely around the map and collect the rings. Land anywhere when you are done."
                    : "Take off, fly to " + LevelNames[i] + " and land safely in the landing zone with your passengers.";
                Level.BriefMessageNoPassengerOverride = Slot == 3 ? string.Empty
                    : "Take off, fly to " + LevelNames[i] + " and land safely in the landing zone.";
                Result.Add(Level);
            }
            return Result;
        }

        /// <summary>
        /// A non-null RewardLock marks the plane as reward-only and uses the given texts. Otherwise
        /// a MinLevel above 0 words the lock from that page: MinLevel 4 gives "Unlock the Pilot
        /// missions to buy the ..." and "pilot to unlock", while IsUnlockedViaRewardOnly stays
        /// false.
        /// </summary>
        private static PlaneInternalData Row(string Name, string Short, PlaneManager.CockpitReferences Cockpit, int Seats, int Price, int MinLevel,
            float Speed, float Handling, float Weight, float Fuel, bool Sea = false, string RewardLock = null, string ShortLock = null)
        {
            PlaneInternalData Plane = new PlaneInternalData();
            Plane.PlaneName = Name;
            Plane.PlaneShortName = Short;
            Plane.IconSpriteName = "Plane_" + Short.Replace(" ", string.Empty);
            Plane.CockpitRef = Cockpit;
            Plane.Seats = Seats;
            Plane.Price = Price;
            Plane.MinRequiredLevel = MinLevel;
            Plane.Speed = Speed;
            Plane.Handling = Handling;
            Plane.Weight = Weight;
            Plane.Fuel = Fuel;
            // Zoom scales with weight: 0.2 gives 14 and 1 gives 30.
            Plane.ZoomDistance = 10f + 20f * Weight;
            Plane.IsSeaPlane = Sea;
            Plane.IsUnlockedViaRewardOnly = RewardLock != null;
            Plane.UnlockViaRewardLockMessage = RewardLock ?? string.Empty;
            Plane.ShortRewardLockMessage = ShortLock ?? string.Empty;
            if (RewardLock == null && MinLevel > 0)
            {
                Plane.UnlockViaRewardLockMessage = "Unlock the " + PageNames[MinLevel] + " missions to buy the " + Name + "!";
                Plane.ShortRewardLockMessage = PageNames[MinLevel].ToLower() + " to unlock";
            }
            // Each plane gets its own PlaneConfig instance, so changing one plane's settings
            // leaves the others alone.
            Plane.PlaneSettings = Config();
            return Plane;
        }

        private static PlaneInternalData[] PlaneRows()
        {
            // Row order is the plane index, and Levels.cs hangs the cargo jeep under Planes[9],
            // the tenth row here.
            return new PlaneInternalData[]
            {
                Row("Trainer 152", "Trainer", PlaneManager.CockpitReferences.Cessna, 2, 0, 0, 0.3f, 0.9f, 0.2f, 0.4f),
                Row("SeaBird Amphibian", "SeaBird", PlaneManager.CockpitReferences.SeaPlane, 8, 40000, 4, 0.4f, 0.7f, 0.3f, 0.5f, true),
                Row("Cessna Skyhawk", "Cessna", PlaneManager.CockpitReferences.Cessna, 4, 1000, 0, 0.35f, 0.85f, 0.25f, 0.45f),
                Row("GlobalMaster Freighter", "GlobalMaster", PlaneManager.CockpitReferences.Default, 20, 80000, 6, 0.7f, 0.4f, 0.9f, 0.8f),
                Row("Boing 747", "Boing 747", PlaneManager.CockpitReferences.Airbus, 416, 0, 0, 0.9f, 0.3f, 1f, 1f, false,
                    "Earn 55 stars to unlock the Boing 747!", "55 stars to unlock"),
                Row("Boing 737", "Boing 737", PlaneManager.CockpitReferences.Airbus, 160, 0, 0, 0.8f, 0.45f, 0.7f, 0.8f, false,
                    "Collect all 100 free flight rings to unlock the Boing 737!", "100 rings to unlock"),
                Row("Beluga Transporter", "Beluga", PlaneManager.CockpitReferences.Beluga, 4, 60000, 5, 0.75f, 0.35f, 0.95f, 0.9f),
                Row("ATR 72 Water Bomber", "ATR72", PlaneManager.CockpitReferences.SeaPlane, 70, 2500, 0, 0.5f, 0.6f, 0.5f, 0.6f, true),
                Row("FireFighter", "FireFighter", PlaneManager.CockpitReferences.SeaPlane, 2, 50000, 3, 0.5f, 0.6f, 0.6f, 0.6f),
                Row("ATR 42 Cargo", "ATR42", PlaneManager.CockpitReferences.Beluga, 48, 15000, 2, 0.5f, 0.6f, 0.5f, 0.55f),
                Row("FireBird", "FireBird", PlaneManager.CockpitReferences.Default, 6, 120000, 7, 0.6f, 0.55f, 0.6f, 0.7f),
                Row("NP 50", "NP50", PlaneManager.CockpitReferences.Airbus, 50, 25000, 3, 0.6f, 0.55f, 0.55f, 0.65f)
            };
        }

        /// <summary> Planes with their select-screen models; the model objects are made by the caller. </summary>
        public static List<PlaneInternalData> Planes(System.Func<int, GameObject> MakeModel)
        {
            List<PlaneInternalData> Result = new List<PlaneInternalData>();
            PlaneInternalData[] Rows = PlaneRows();
            for (int i = 0; i < Rows.Length; i++)
            {
                PlaneInternalData Plane = Rows[i];
                // The callback receives the row index, so the model it returns must fit the plane
                // at that position.
                Plane.PlaneSelectModel = MakeModel(i);
                Result.Add(Plane);
            }
            return Result;
        }

        /// <summary> Values that fly with the physics stand-in (tuned to its box bodies and sprung wheels). </summary>
        private static PlaneConfig Config()
        {
            // All twelve planes use these values, so a change here retunes every plane.
            PlaneConfig Config = new PlaneConfig();
            Config.GroundVeloControlDecay = 0.99f;
            Config.FlightVeloControlDecay = 0.995f;
            Config.MaxSpeed = 60f;
            Config.UpliftFactor = 0.4f;
            Config.AccelerationSpeed = 0.15f;
            return Config;
        }

        /// <summary>
        /// Free flight rings: 120 spots above the ground. The first 12 stand in a line straight ahead of the
        /// spawn point, along a plain climb after take-off; the rest are spread over the map.
        /// </summary>
        public static List<Vector3> RingPositions()
        {
            List<Vector3> Result = new List<Vector3>();
            for (int i = 0; i < 12; i++)
            {
                // The first twelve rings rise 8 and advance 100 each, from (0, 60, 1100) to (0,
                // 148, 2200).
                Result.Add(new Vector3(0f, 60f + 8f * i, 1100f + 100f * i));
            }
            for (int i = 12; i < 120; i++)
            {
                // The other 108 fill a grid of 12 columns spaced 1500 apart and 9 rows spaced 1400
                // apart. Because i starts at 12, the rows begin at row 1, so X runs from -8000 to
                // 8500 and Z from -4600 to 6600.
                float X = -8000f + (i % 12) * 1500f;
                float Z = -6000f + (i / 12) * 1400f;
                // Height is 150 plus 37i mod 900, e.g. i = 12 gives 594 and i = 25 gives 175.
                Result.Add(new Vector3(X, 150f + (i * 37) % 900, Z));
            }
            return Result;
        }

        /// <summary> The starting rings of a first free flight: on the home runway's take-off run, then climbing ahead. </summary>
        public static List<Vector3> RunwayRingPositions()
        {
            return new List<Vector3> { new Vector3(0f, 5f, 250f), new Vector3(0f, 30f, 2200f), new Vector3(0f, 60f, 2400f) };
        }
    }
}
