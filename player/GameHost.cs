// The player's host API: starts the game at its loading scene and runs the typed commands (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Drives the game from typed text commands. Start resets the engine, registers scenes and
    /// level prefabs, and loads the loading scene. Execute then turns each line into UI events sent
    /// through UICamera.Notify, input changes or engine steps. Held and Dragged keep touches across
    /// commands, so a press, drags and a later release act as one gesture. Find resolves targets
    /// and needs exactly one active match by name, parent path or icon alias. Look prints the open
    /// screens and the visible texts.
    /// </summary>
    public static class GameHost
    {
        private const int DragFrames = 10;

        public static void Start()
        {
            // Clearing the gesture sets keeps objects from an earlier run out of later release and
            // drag commands; scenes and levels are registered before the first scene load.
            Engine.Reset();
            Held.Clear();
            Dragged.Clear();
            Scenes.Register();
            Flights.RegisterLevels();
            UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.LoadingScene);
        }

        /// <summary> Runs one typed command; returns false once the game has quit. </summary>
        public static bool Execute(string Line)
        {
            // A null separator splits on any whitespace and empty entries are dropped, so "tap
            // Play  Button" yields three parts; only the command word is lower-cased, and object
            // names keep their case.
            string[] Parts = (Line ?? string.Empty).Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (Parts.Length == 0)
            {
                // A blank line does nothing but still reports whether the game has quit.
                return !Engine.QuitRequested;
            }
            string Command = Parts[0].ToLowerInvariant();
            try
            {
                switch (Command)
                {
                    case "wait":
                        // A missing or malformed count reaches the FormatException handler below.
                        Engine.Run(Number(Parts, 1));
                        break;
                    case "tap":
                    {
                        GameObject Target = Find(Rest(Parts, 1));
                        if (Target != null)
                        {
                            // A tap is a full press, release and click on one object, followed by
                            // a single engine step.
                            UICamera.Notify(Target, "OnPress", true);
                            UICamera.Notify(Target, "OnPress", false);
                            UICamera.Notify(Target, "OnClick", null);
                            Engine.Step();
                        }
                        break;
                    }
                    case "press":
                    case "release":
                    {
                        GameObject Target = Find(Rest(Parts, 1));
                        if (Target != null)
                        {
                            // A release after a held drag first ends the drag, so the object sees
                            // OnDragEnd before OnPress false.
                            if (Command == "release" && Dragged.Remove(Target))
                            {
                                UICamera.Notify(Target, "OnDragEnd", null);
                            }
                            UICamera.Notify(Target, "OnPress", Command == "press");
                            if (Command == "press")
                            {
                                // Pressed objects are remembered so a later drag keeps the touch
                                // down instead of pressing and releasing by itself.
                                Held.Add(Target);
                            }
                            else
                            {
                                Held.Remove(Target);
                            }
                            Engine.Step();
                        }
                        break;
                    }
                    case "drag":
                        Drag(Parts);
                        break;
                    case "tilt":
                        // All three numbers are required; a missing one throws FormatException
                        // before the tilt changes.
                        Input.acceleration = new Vector3(Number(Parts, 1), Number(Parts, 2), Number(Parts, 3));
                        Engine.Step();
                        break;
                    case "key":
                    {
                        KeyCode Key;
                        // Key names match KeyCode members ignoring case; an unknown name prints a
                        // message and sends nothing.
                        if (Parts.Length < 2 || !Enum.TryParse(Parts[1], true, out Key))
                        {
                            Console.Out.WriteLine("Unknown key: " + Rest(Parts, 1));
                            break;
                        }
                        // The key stays down for one engine step and is released in the next.
                        Input.PressKey(Key);
                        Engine.Step();
                        Input.ReleaseKey(Key);
                        Engine.Step();
                        break;
                    }
                    case "notify":
                    {
                        Dictionary<string, object> Data = new Dictionary<string, object>();
                        // "notify Text key value" adds one data entry; fewer words send an empty
                        // dictionary, and words past the fourth are ignored.
                        if (Parts.Length >= 4)
                        {
                            Data[Parts[2]] = Parts[3];
                        }
                        OneSignal.Deliver(Parts.Length >= 2 ? Parts[1] : string.Empty, Data, true);
                        Engine.Step();
                        break;
                    }
                    case "look":
                        Console.Out.Write(Look());
                        break;
                    case "quit":
                        Application.Quit();
                        return false;
                    default:
                        Console.Out.WriteLine("Unknown command: " + Command);
                        break;
                }
            }
            catch (FormatException)
            {
                // Line is non-null here, since a null line leaves no parts and has already
                // returned.
                Console.Out.WriteLine("Bad number in: " + Line.Trim());
            }
            return !Engine.QuitRequested;
        }

        /// <summary>
        /// Parses with the invariant culture, so "0.5" reads the same on every locale; a missing
        /// argument throws the same FormatException as a malformed one.
        /// </summary>
        private static float Number(string[] Parts, int Index)
        {
            if (Index >= Parts.Length)
            {
                throw new FormatException();
            }
            return float.Parse(Parts[Index], NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string Rest(string[] Parts, int From)
        {
            // Rejoins the remaining words with single spaces so object names may contain spaces,
            // e.g. "tap Play Button" looks for "Play Button".
            return From < Parts.Length ? string.Join(" ", Parts, From, Parts.Length - From) : string.Empty;
        }

        private static void Drag(string[] Parts)
        {
            // Syntax is drag Name dx dy, so the name here is a single word.
            if (Parts.Length < 4)
            {
                throw new FormatException();
            }
            // Numbers are parsed only after the target is found, so an unknown name is reported
            // instead of a bad number.
            GameObject Target = Find(Parts[1]);
            if (Target == null)
            {
                return;
            }
            // The total movement is split over ten frames, e.g. dx 100 and dy -50 send (10, -5)
            // each frame.
            Vector2 Step = new Vector2(Number(Parts, 2), Number(Parts, 3)) / DragFrames;
            bool Holding = Held.Contains(Target);
            if (!Holding)
            {
                UICamera.Notify(Target, "OnPress", true);
            }
            for (int i = 0; i < DragFrames; i++)
            {
                UICamera.Notify(Target, "OnDrag", Step);
                Engine.Step();
            }
            // A held object keeps its touch down and is marked dragged for its later release;
            // otherwise the drag presses and releases by itself, taking eleven steps in all.
            if (Holding)
            {
                Dragged.Add(Target);
                return;
            }
            UICamera.Notify(Target, "OnDragEnd", null);
            UICamera.Notify(Target, "OnPress", false);
            Engine.Step();
        }

        // Objects pressed and not yet released: a drag on one keeps the touch down until its release.
        private static readonly HashSet<GameObject> Held = new HashSet<GameObject>();
        /// <summary>
        /// Holds objects dragged while held; a release removes one and sends its OnDragEnd.
        /// </summary>
        private static readonly HashSet<GameObject> Dragged = new HashSet<GameObject>();

        /// <summary>
        /// An object by unique name among the active ones, or a path Parent/Child. A level or plane icon
        /// made from a template is also found as LevelN or PlaneN.
        /// </summary>
        public static GameObject Find(string Name)
        {
            if (string.IsNullOrEmpty(Name))
            {
                Console.Out.WriteLine("No object named.");
                return null;
            }
            // "Menu/Play" matches an active object named Play whose parent is named Menu;
            // ancestors above the path are not checked.
            string[] Path = Name.Split('/');
            List<GameObject> Found = new List<GameObject>();
            foreach (GameObject Go in Engine.AllGameObjects)
            {
                if (Go.activeInHierarchy && Matches(Go, Path))
                {
                    Found.Add(Go);
                }
            }
            // Aliases are tried only for a single name with no direct match, so a real object with
            // that name takes precedence.
            if (Found.Count == 0 && Path.Length == 1)
            {
                Found = Aliases(Name);
            }
            // Exactly one match is needed; with several, a hint to use a path is printed and null
            // is returned, so the command does nothing.
            if (Found.Count == 1)
            {
                return Found[0];
            }
            Console.Out.WriteLine(Found.Count == 0 ? "No object named " + Name + " on screen." : "More than one object named " + Name + "; use a path Parent/Child.");
            return null;
        }

        private static bool Matches(GameObject Go, string[] Path)
        {
            Transform T = Go.transform;
            // Compares the path from its last segment backwards while walking up the parents;
            // running out of parents fails the match.
            for (int i = Path.Length - 1; i >= 0; i--)
            {
                if (T == null || T.name != Path[i])
                {
                    return false;
                }
                T = T.parent;
            }
            return true;
        }

        private static List<GameObject> Aliases(string Name)
        {
            List<GameObject> Found = new List<GameObject>();
            int Id;
            // "Level12" matches the level icon with LevelID 12; "LevelSelect" fails the number
            // parse and falls through to the button suffix search.
            if (Name.StartsWith("Level", StringComparison.Ordinal) && int.TryParse(Name.Substring(5), out Id))
            {
                foreach (MenuLevelButtonHandler Icon in UnityEngine.Object.FindObjectsOfType<MenuLevelButtonHandler>())
                {
                    if (Icon.LevelID == Id)
                    {
                        Found.Add(Icon.gameObject);
                    }
                }
            }
            else if (Name.StartsWith("Plane", StringComparison.Ordinal) && int.TryParse(Name.Substring(5), out Id))
            {
                foreach (PlaneSelectIconDataHandler Icon in UnityEngine.Object.FindObjectsOfType<PlaneSelectIconDataHandler>())
                {
                    if (Icon.PlaneID == Id)
                    {
                        Found.Add(Icon.gameObject);
                    }
                }
            }
            else
            {
                // Any menu button whose object name ends with the text matches, so "Play" finds
                // both "BtnPlay" and "Play" and then counts as ambiguous.
                foreach (MenuButtonHandler Button in UnityEngine.Object.FindObjectsOfType<MenuButtonHandler>())
                {
                    if (Button.name.EndsWith(Name, StringComparison.Ordinal))
                    {
                        Found.Add(Button.gameObject);
                    }
                }
            }
            return Found;
        }

        /// <summary> The open screens and popups, then every visible label's text and the telling sprites. </summary>
        public static string Look()
        {
            StringBuilder Text = new StringBuilder();
            List<string> Open = new List<string>();
            if (MenuScreenManager.Instance != null)
            {
                foreach (MenuScreenManager.ScreenNames Name in Enum.GetValues(typeof(MenuScreenManager.ScreenNames)))
                {
                    if (Name != MenuScreenManager.ScreenNames.Unknown && MenuScreenManager.Instance.IsScreenOpen(Name))
                    {
                        Open.Add(Name.ToString());
                    }
                }
            }
            // A popup counts as open when its manager exists and its container is active in the
            // hierarchy.
            Popup(Open, "MessagePopup", MessagePopupHandler.Instance != null ? MessagePopupHandler.Instance.MessageContainer : null);
            Popup(Open, "QuestionPopup", QuestionPopupManager.Instance != null ? QuestionPopupManager.Instance.MessageContainer : null);
            Popup(Open, "RewardPopup", RewardNotifyManager.Instance != null ? RewardNotifyManager.Instance.RewardNotificationContainer : null);
            Popup(Open, "PlaneUnlockedPopup", PlaneUnlockedPopupManager.Instance != null ? PlaneUnlockedPopupManager.Instance.Container : null);
            Popup(Open, "RingPopup", RingPopupHandler.Instance != null ? RingPopupHandler.Instance.MessageContainer : null);
            Popup(Open, "FeedbackPopup", FeedbackPopupHandler.Instance != null ? FeedbackPopupHandler.Instance.MessageContainer : null);
            Popup(Open, "InvalidSaveScreen", GameManager.Instance != null ? GameManager.Instance.InvalidSaveScreen : null);
            // The first line reads "screens: " with the names joined by commas, or "none".
            Text.Append("screens: ").Append(Open.Count > 0 ? string.Join(", ", Open) : "none").Append('\n');

            // Later lines follow Engine.AllGameObjects order: one per label text and one "(Name:
            // sprite)" per star or toggle sprite.
            foreach (GameObject Go in Engine.AllGameObjects)
            {
                if (!Go.activeInHierarchy)
                {
                    continue;
                }
                UILabel Label = Go.GetComponent<UILabel>();
                if (Label != null && Shown(Label) && !string.IsNullOrEmpty(Label.text))
                {
                    Text.Append(Label.text).Append('\n');
                }
                UISprite Sprite = Go.GetComponent<UISprite>();
                if (Sprite != null && Shown(Sprite) && Telling(Sprite))
                {
                    Text.Append('(').Append(Go.name).Append(": ").Append(Sprite.spriteName).Append(")\n");
                }
            }
            return Text.ToString();
        }

        private static void Popup(List<string> Open, string Name, GameObject Container)
        {
            if (Container != null && Container.activeInHierarchy)
            {
                Open.Add(Name);
            }
        }

        private static bool Shown(UIWidget Widget)
        {
            // Disabled widgets and those with alpha at or below 0.001 count as hidden.
            if (!Widget.enabled || Widget.finalAlpha <= 0.001f)
            {
                return false;
            }
            foreach (UIPanel Panel in Widget.GetComponentsInParent<UIPanel>())
            {
                // Only panels with a positive clip width and height clip. The widget's position,
                // not its bounds, must lie within half the size of the centre at clipOffset plus
                // the region origin. For example, a width of 400 centred on 0 hides a widget at
                // local x 250, since 250 exceeds 200.
                if (Panel.baseClipRegion.z > 0f && Panel.baseClipRegion.w > 0f)
                {
                    Vector3 Local = Panel.transform.InverseTransformPoint(Widget.transform.position);
                    Vector2 Center = Panel.clipOffset + new Vector2(Panel.baseClipRegion.x, Panel.baseClipRegion.y);
                    if (Mathf.Abs(Local.x - Center.x) > Panel.baseClipRegion.z * 0.5f || Mathf.Abs(Local.y - Center.y) > Panel.baseClipRegion.w * 0.5f)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static bool Telling(UISprite Sprite)
        {
            // Tests the object's name, not the sprite name, and also needs a sprite to be set.
            return !string.IsNullOrEmpty(Sprite.spriteName) && (Sprite.name.StartsWith("Star", StringComparison.Ordinal) || Sprite.name.EndsWith("Toggle", StringComparison.Ordinal));
        }
    }
}
