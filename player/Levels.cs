// The flying objects of the menu scene (planes, cockpits) and the level prefabs lev_0 ... lev_39 and lev_TRAINING, built in code.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Player.SceneWiring;

namespace Player
{
    public static class Flights
    {
        public const int PlaneLayer = 10;
        public const int GroundLayer = 0;

        public static GameObject Plane(GameObject Parent, int Index)
        {
            GameObject Go = Obj("Plane" + Index, Parent);
            Go.layer = PlaneLayer;
            Go.SetActive(false);
            Rigidbody Body = Go.AddComponent<Rigidbody>();
            Body.mass = 1000f;
            BoxCollider Hull = Go.AddComponent<BoxCollider>();
            Hull.size = new Vector3(10f, 3f, 12f);
            FlightHandler Handler = Go.AddComponent<FlightHandler>();
            Handler.SelfRigidbody = Body;
            Handler.WheelContainer = Obj("WheelContainer", Go);
            Vector3[] WheelSpots = { new Vector3(0f, -1.5f, 4f), new Vector3(-3f, -1.5f, -1f), new Vector3(3f, -1.5f, -1f) };
            for (int i = 0; i < WheelSpots.Length; i++)
            {
                WheelCollider Wheel = Child<WheelCollider>(Handler.WheelContainer, "Wheel" + i);
                Wheel.transform.localPosition = WheelSpots[i];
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
            Lever(Go, "Throttle").AddComponent<Lever_3DNGUI>().UICamera = CockpitCamera;
            Lever(Go, "DrivingGear").AddComponent<GearStick_DrivingGear3D>();
            Lever(Go, "LandingGear").AddComponent<GearStick_LandingGear3D>();
            if (Ref == PlaneManager.CockpitReferences.SeaPlane)
            {
                Lever(Go, "WaterLever").AddComponent<WaterLever3D>();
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

            Block(Root, "Ground", "Ground", new Vector3(0f, -5f, 0f), new Vector3(40000f, 10f, 40000f));
            Block(Root, "Runway", "Runway", new Vector3(0f, 0.5f, 0f), new Vector3(60f, 1f, 3000f));

            GameObject Start = Obj("Start", Root);
            Transform Spawn = Obj("SpawnPoint", Start).transform;
            Spawn.localPosition = new Vector3(0f, 3f, -1300f);
            Data.SpawnPoints.Add(Spawn);

            float GoalDistance = Id < 0 ? 6000f : 8000f + 500f * (Id % 5);
            Data.GoalPositions.Add(Goal(Root, "Goal", new Vector3(0f, 0f, GoalDistance)));
            if (Id == 9 || Id == 12 || Id == 39)
            {
                Transform Second = Goal(Root, "Goal2", new Vector3(4000f, 0f, GoalDistance + 4000f));
                Data.GoalPositions.Add(Second);
                if (Id == 12)
                {
                    Second.gameObject.SetActive(false);
                }
            }
            if (Id == 19)
            {
                for (int i = 0; i < 4; i++)
                {
                    GameObject Point = Obj("Waypoint" + i, Root);
                    Point.tag = "Waypoint";
                    Point.transform.localPosition = new Vector3(0f, 300f, 1500f + 1500f * i);
                    Point.AddComponent<MeshRenderer>();
                    BoxCollider Ring = Point.AddComponent<BoxCollider>();
                    Ring.isTrigger = true;
                    Ring.size = new Vector3(200f, 200f, 20f);
                    Data.Waypoints.Add(Point.AddComponent<WaypointHandler>());
                }
            }
            if (Id == 4)
            {
                GameObject Fires = Obj("Fires", Root);
                for (int i = 0; i < 3; i++)
                {
                    Block(Fires, "Fire" + i, "Fire", new Vector3(-200f + 200f * i, 5f, 4000f), new Vector3(50f, 20f, 50f));
                }
            }
            if (Id == 14)
            {
                GameObject Cargo = Obj("CargoGoals", Root);
                for (int i = 0; i < 3; i++)
                {
                    GameObject Target = Block(Cargo, "CargoGoal" + i, "CargoGoal", new Vector3(0f, 1f, 3000f + 1500f * i), new Vector3(200f, 2f, 200f));
                    Target.GetComponent<BoxCollider>().isTrigger = true;
                }
            }
            FillTree(Root);
            Resources.Register(Name, Root);
            return Root;
        }

        private static Transform Goal(GameObject Root, string Name, Vector3 Position)
        {
            GameObject Airport = Obj(Name + "Airport", Root);
            Block(Airport, Name + "Runway", "Runway", Position + new Vector3(0f, 0.5f, 0f), new Vector3(60f, 1f, 3000f));
            GameObject Goal = Obj(Name, Airport);
            Goal.transform.localPosition = Position;
            GameObject Zone = Block(Goal, "LandingZone", "Landing Zone", Vector3.zero, new Vector3(80f, 20f, 1500f));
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
