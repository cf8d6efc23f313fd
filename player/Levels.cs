// The flying objects of the menu scene (planes, cockpits) and the level prefabs lev_0 ... lev_39 and lev_TRAINING, built in code.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Player.SceneWiring;

namespace Player
{
    public static class Flights
    {
        public const int PlaneLayer = 12;
        public const int GroundLayer = 8;
        public const int TriggerLayer = 11;
        public const int GroundLayerMask = (1 << 0) | (1 << 4) | (1 << 8) | (1 << 9);

        /// <summary> A plane as the physics stand-in expects it: one body box, three sprung wheels. </summary>
        public static GameObject Plane(GameObject Parent, int Index)
        {
            GameObject Go = Obj("Plane" + Index, Parent);
            Go.layer = PlaneLayer;
            Go.SetActive(false);
            Rigidbody Body = Go.AddComponent<Rigidbody>();
            Body.mass = 1000f;
            BoxCollider Hull = Go.AddComponent<BoxCollider>();
            Hull.size = new Vector3(4f, 2f, 12f);
            FlightHandler Handler = Go.AddComponent<FlightHandler>();
            Handler.SelfRigidbody = Body;
            Handler.CenterOfMassTransform = Obj("CenterOfMass", Go).transform;
            Handler.WheelContainer = Obj("WheelContainer", Go);
            Vector3[] WheelSpots = { new Vector3(0f, -1f, 4f), new Vector3(-2f, -1f, -1f), new Vector3(2f, -1f, -1f) };
            for (int i = 0; i < WheelSpots.Length; i++)
            {
                WheelCollider Wheel = Child<WheelCollider>(Handler.WheelContainer, "Wheel" + i);
                Wheel.transform.localPosition = WheelSpots[i];
                Wheel.radius = 1.5f;
                Wheel.suspensionDistance = 0.6f;
                Wheel.suspensionSpring = new JointSpring { spring = 30000f, damper = 4000f };
                Handler.Wheels.Add(Wheel);
            }
            Handler.PlaneCameraLookAtPos = Obj("PlaneCameraLookAtPos", Go).transform;
            Vector3[] CameraSpots = { new Vector3(0f, 1f, 4f), new Vector3(0f, 6f, -25f), new Vector3(15f, 3f, 0f) };
            for (int i = 0; i < CameraSpots.Length; i++)
            {
                CameraAngles Angle = new CameraAngles();
                Angle.CamTransform = Obj("CameraAngle" + i, Go).transform;
                Angle.CamTransform.localPosition = CameraSpots[i];
                Angle.LookAtPlane = i > 0;
                Handler.CameraData.Add(Angle);
            }
            return Go;
        }

        // A ring or star that the plane flies through: a trigger on the trigger layer, as CollectableHandler expects.
        public static CollectableHandler Collectable(GameObject Go, CollectableHandler.CollectableType Type)
        {
            Go.tag = "Collectable";
            Go.layer = TriggerLayer;
            BoxCollider Box = Go.AddComponent<BoxCollider>();
            Box.isTrigger = true;
            Box.size = new Vector3(40f, 40f, 8f);
            Rigidbody Body = Go.AddComponent<Rigidbody>();
            Body.isKinematic = true;
            Body.useGravity = false;
            CollectableHandler Handler = Go.AddComponent<CollectableHandler>();
            Handler.Type = Type;
            Handler.StarRigidbody = Body;
            Handler.SelfRenderer = Go.AddComponent<MeshRenderer>();
            return Handler;
        }

        public static CockpitData Cockpit(GameObject Parent, PlaneManager.CockpitReferences Ref, Camera CockpitCamera)
        {
            GameObject Go = Obj(Ref + "Cockpit", Parent);
            Go.SetActive(false);
            CockpitHandler Handler = Go.AddComponent<CockpitHandler>();
            Handler.CockpitCamera = CockpitCamera;
            Handler.BacklightMaterials.Add(new Material());
            Handler.ElectricalEquipment.Add(new Material());
            GameObject Panel = Obj("Panel", Go);
            Handler.LowFuelIndicator = Gauge(Panel, "LowFuelIndicator");
            Handler.PrimaryFlightDisplayInnerCircle = Gauge(Panel, "PrimaryFlightDisplayInnerCircle");
            foreach (CockpitManager.CockpitActionRefs Action in Enum.GetValues(typeof(CockpitManager.CockpitActionRefs)))
            {
                LightStorage Light = new LightStorage();
                Light.LightReference = Action;
                Light.LightRenderer = Child<MeshRenderer>(Panel, Action + "Light");
                Handler.Lights.Add(Light);
                GameObject Press = Obj(Action.ToString(), Panel);
                Press.AddComponent<BoxCollider>();
                ButtonHandler Button = Press.AddComponent<ButtonHandler>();
                Button.ButtonName = Action.ToString();
                Button.ButtonAction = Action;
                Handler.Buttons.Add(Button);
            }
            CockpitManager.CockpitActionRefs[] SwitchActions =
            {
                CockpitManager.CockpitActionRefs.EngineToggle, CockpitManager.CockpitActionRefs.Door, CockpitManager.CockpitActionRefs.Seatbelts,
                CockpitManager.CockpitActionRefs.Coms, CockpitManager.CockpitActionRefs.ChatterToggle, CockpitManager.CockpitActionRefs.Electric,
                CockpitManager.CockpitActionRefs.Backlights, CockpitManager.CockpitActionRefs.Generic
            };
            foreach (CockpitManager.CockpitActionRefs Action in SwitchActions)
            {
                GameObject Flick = Obj(Action + "Switch", Panel);
                Flick.AddComponent<BoxCollider>();
                SwitchHandler Switch = Flick.AddComponent<SwitchHandler>();
                Switch.SwitchAction = Action;
                Switch.IsFlicked = Action == CockpitManager.CockpitActionRefs.Electric;
                Handler.Switches.Add(Switch);
            }
            Lever_3DNGUI Throttle = Lever(Go, "Throttle").AddComponent<Lever_3DNGUI>();
            Throttle.UICamera = CockpitCamera;
            Throttle.DragSpeed = 1f;
            Camera LeverCamera = Child<Camera>(Go, "LeverCamera");
            LeverCamera.transform.localPosition = new Vector3(0f, 0f, -10f);
            LeverCamera.orthographic = true;
            LeverCamera.orthographicSize = 0.6f;
            Lever(Go, "DrivingGearLever").AddComponent<GearStick_DrivingGear3D>().UI3DCamera = LeverCamera;
            Lever(Go, "LandingGearLever").AddComponent<GearStick_LandingGear3D>().UI3DCamera = LeverCamera;
            if (Ref == PlaneManager.CockpitReferences.SeaPlane)
            {
                WaterLever3D Water = Lever(Go, "WaterLever").AddComponent<WaterLever3D>();
                Water.UI3DCamera = CockpitCamera;
                Water.LeverObject = Obj("LeverHandle", Water.gameObject);
                UILabel Tank = Child<UILabel>(Panel, "WaterLevel");
                Tank.gameObject.AddComponent<WaterLabelAdjust>().SelfLabel = Tank;
                UISprite Bar = Child<UISprite>(Panel, "WaterBar");
                Bar.gameObject.AddComponent<WaterBarAdjust>().SelfWidget = Bar;
            }

            CockpitData Data = new CockpitData();
            Data.CockpitRef = Ref;
            Data.Object = Go;
            Data.Handler = Handler;
            Data.HasSeatbeltSwitch = true;
            Data.HasDoorSwitch = true;
            Data.HasComsSwitch = true;
            Data.HasPassengers = Ref != PlaneManager.CockpitReferences.Beluga;
            return Data;
        }

        private static GameObject Gauge(GameObject Parent, string Name)
        {
            MeshRenderer Face = Child<MeshRenderer>(Parent, Name);
            Face.material = new Material();
            return Face.gameObject;
        }

        private static GameObject Lever(GameObject Cockpit, string Name)
        {
            GameObject Go = Obj(Name, Cockpit);
            Go.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.3f, 0.1f);
            return Go;
        }

        /// <summary> The special missions' parts in the menu scene: each sea-cockpit plane's water spray and fire finder, and the cargo jeep. </summary>
        public static void MissionGear(GameObject Managers, List<PlaneInternalData> Planes)
        {
            WaterSprayerManager Water = Managers.GetComponent<WaterSprayerManager>();
            for (int i = 0; i < Planes.Count; i++)
            {
                if (Planes[i].CockpitRef == PlaneManager.CockpitReferences.SeaPlane)
                {
                    GameObject Spray = Obj("WaterSpray", Planes[i].PlaneSelectModel);
                    Spray.transform.localPosition = new Vector3(0f, -2f, 0f);
                    WaterParticleData Data = new WaterParticleData();
                    Data.PlaneID = i;
                    Data.WaterSprayParticles = Spray.AddComponent<ParticleSystem>();
                    Water.WaterData.Add(Data);
                    Spray.AddComponent<WaterSprayHandler>().AllowsLayers = 1 << TriggerLayer;
                }
            }
            // The jeep falls from under the cargo plane that flies the cargo level (plane 9).
            JeepDropManager Jeeps = Managers.GetComponent<JeepDropManager>();
            Jeeps.JeepSpawnPos = Obj("JeepSpawnPos", Planes[9].PlaneSelectModel).transform;
            Jeeps.JeepSpawnPos.localPosition = new Vector3(0f, -6f, 0f);
            GameObject Jeep = Prefab("Jeep");
            Jeep.layer = 10;
            Jeep.AddComponent<Rigidbody>().mass = 1000f;
            Jeep.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 4f);
            Jeep.AddComponent<JeepDropHandler>();
            Jeeps.JeepObject = Seal(Jeep);
        }

        /// <summary> Registers lev_0 ... lev_39 and lev_TRAINING under the path LevelManager loads them by. </summary>
        public static void RegisterLevels()
        {
            for (int i = 0; i < 40; i++)
            {
                Seal(Level("lev_" + i, i));
            }
            Seal(Level("lev_TRAINING", -1));
        }

        private static GameObject Level(string Name, int Id)
        {
            GameObject Root = Prefab(Name);
            LevelDataHandler Data = Root.AddComponent<LevelDataHandler>();

            // Straight ahead from the spawn point: the home runway, which ends at a strait of water, then
            // the destination runway with its landing zone; a ridge runs along the route on the right.
            Block(Root, "Ground", "Ground", new Vector3(0f, -50f, 0f), new Vector3(100000f, 100f, 100000f));
            Block(Root, "Runway", "Untagged", new Vector3(0f, 0.1f, 900f), new Vector3(40f, 0.2f, 2000f));
            Block(Root, "Water", "Water", new Vector3(0f, -0.25f, 2300f), new Vector3(4000f, 1.5f, 600f)).layer = 4;
            Block(Root, "Ridge", "Ground", new Vector3(700f, 40f, 14000f), new Vector3(200f, 80f, 32000f));

            GameObject Start = Obj("Start", Root);
            Transform Spawn = Obj("SpawnPoint", Start).transform;
            Spawn.localPosition = new Vector3(0f, 10f, 0f);
            Data.SpawnPoints.Add(Spawn);

            float GoalDistance = Id < 0 ? 14000f : 5500f + 500f * (Id % 5);
            if (Id == 34)
            {
                // The smoke level starts in the air: higher than the spawn ray reaches, so the plane is not put on the ground.
                Spawn.localPosition = new Vector3(0f, 1200f, 0f);
            }
            if (Id == 24)
            {
                // The radar sweeps while the plane is over 5000 from its destination: a long way out gives it room.
                GoalDistance = 20000f;
            }
            if (Id == 19 || Id == 9 || Id == 39)
            {
                // The waypoint level ends where a plain take-off, climb and descent comes down (9 and 39: their first airport).
                GoalDistance = 5000f;
            }
            if (Id == 14)
            {
                // The cargo drop zones are the level's goals, one after another straight ahead; no landing ends it.
                for (int i = 0; i < 3; i++)
                {
                    GameObject Zone = Obj("CargoZone" + i, Root);
                    Zone.transform.localPosition = new Vector3(0f, 0f, 1500f + 800f * i);
                    Zone.AddComponent<MeshRenderer>();
                    Data.GoalPositions.Add(Zone.transform);
                }
            }
            else
            {
                Data.GoalPositions.Add(Goal(Root, "Goal", new Vector3(0f, 0f, GoalDistance), Id < 0 ? 5000f : 3000f));
            }
            if (Id == 9 || Id == 39)
            {
                // The second destination lies further on along the same line (in 39, more than 6000 past the wrong airport).
                Data.GoalPositions.Add(Goal(Root, "Goal2", new Vector3(0f, 0f, GoalDistance + (Id == 9 ? 4000f : 7500f))));
            }
            if (Id == 12)
            {
                // Turning back in bad weather: the second goal is the home runway, shown only once the plane is sent back.
                Transform Home = Goal(Root, "Goal2", new Vector3(0f, 0f, 900f));
                Home.gameObject.SetActive(false);
                Data.GoalPositions.Add(Home);
            }
            if (Id == 19)
            {
                // Four waypoints in a row straight ahead, at the height a plain climb after take-off passes through.
                for (int i = 0; i < 4; i++)
                {
                    GameObject Point = Obj("Waypoint" + i, Root);
                    Point.tag = "Waypoint";
                    Point.layer = TriggerLayer;
                    Point.transform.localPosition = new Vector3(0f, 140f, 1500f + 500f * i);
                    Point.AddComponent<MeshRenderer>();
                    BoxCollider Ring = Point.AddComponent<BoxCollider>();
                    Ring.isTrigger = true;
                    Ring.size = new Vector3(200f, 200f, 20f);
                    Data.Waypoints.Add(Point.AddComponent<WaypointHandler>());
                }
            }
            if (Id == 4)
            {
                // Three fires in a row straight ahead on the ground, found by the water spray's downward cast.
                FireManager Fires = Root.AddComponent<FireManager>();
                for (int i = 0; i < 3; i++)
                {
                    GameObject Fire = Block(Root, "Fire" + i, "Untagged", new Vector3(0f, 10f, 1600f + 250f * i), new Vector3(60f, 20f, 60f));
                    Fire.layer = TriggerLayer;
                    Fire.GetComponent<BoxCollider>().isTrigger = true;
                    Fires.FireList.Add(Fire);
                }
            }
            if (Id >= 0 && Id % 5 != 3)
            {
                // Every mission's bonus star, just above the top of a plain climb and descent (a level-0 flight passes under it).
                GameObject Star = Obj("BonusStar", Root);
                Star.transform.localPosition = new Vector3(0f, 222f, 2600f);
                Data.Collectables.Add(Collectable(Star, CollectableHandler.CollectableType.Star));
            }
            FillTree(Root);
            Resources.Register(Name, Root);
            return Root;
        }

        /// <summary> A destination: its runway centred on the goal and a landing zone a little shorter (the training island's is long). </summary>
        private static Transform Goal(GameObject Root, string Name, Vector3 Position, float RunwayLength = 3000f)
        {
            GameObject Airport = Obj(Name + "Airport", Root);
            Block(Airport, Name + "Runway", "Untagged", Position + new Vector3(0f, 0.1f, 0f), new Vector3(40f, 0.2f, RunwayLength));
            GameObject Goal = Obj(Name, Airport);
            Goal.transform.localPosition = Position;
            GameObject Zone = Block(Goal, "LandingZone", "Landing Zone", new Vector3(0f, 15f, 0f), new Vector3(60f, 30f, RunwayLength - 200f));
            Zone.layer = TriggerLayer;
            Zone.GetComponent<BoxCollider>().isTrigger = true;
            Zone.AddComponent<LandingZoneHandler>();
            return Goal.transform;
        }

        private static GameObject Block(GameObject Parent, string Name, string Tag, Vector3 Position, Vector3 Size)
        {
            GameObject Go = Obj(Name, Parent);
            Go.tag = Tag;
            Go.layer = GroundLayer;
            Go.transform.localPosition = Position;
            Go.AddComponent<BoxCollider>().size = Size;
            return Go;
        }
    }
}
