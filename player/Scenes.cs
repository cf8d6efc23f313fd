// The two scenes of the game, built in code as the Unity player would load them: the loading scene and the menu scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Player.SceneWiring;

namespace Player
{
    public static class Scenes
    {
        public const string LoadingScene = "scene_loading";
        public const string MenuScene = "scene_menu";

        public static void Register()
        {
            // Each scene name maps to the method that builds its objects when the scene manager
            // loads that name.
            UnityEngine.SceneManagement.SceneManager.Register(LoadingScene, BuildLoading);
            UnityEngine.SceneManagement.SceneManager.Register(MenuScene, BuildMenu);
        }

        public static void BuildLoading()
        {
            GameObject Services = new GameObject("Services");
            Services.SetActive(false);
            Services.AddComponent<DontDestroyOnLoad>();
            Services.AddComponent<GoogleAnalytics>();
            Services.AddComponent<AdMob_Manager>();
            Services.AddComponent<IAS_Manager>();
            Services.AddComponent<IAB_Manager>();
            Services.SetActive(true);

            GameObject Root = UiRoot("Loading UI");
            // The root stays inactive until LoadingScript has its ProgressPercent label, so the
            // script never wakes with that reference empty.
            Root.SetActive(false);
            LoadingScript Loading = Root.AddComponent<LoadingScript>();
            Loading.ProgressPercent = Label(Root, "ProgressPercent");
            Root.SetActive(true);
        }

        private static GameObject UiRoot(string Name)
        {
            GameObject Root = new GameObject(Name);
            Root.AddComponent<UIRoot>();
            Root.AddComponent<UIPanel>();
            return Root;
        }

        /// <summary>
        /// Maps each screen to the object its content is built into. It is static and cleared at
        /// the start of each BuildMenu, and BuildScreens fills it. Panel throws for any name
        /// BuildScreens skipped, such as Unknown.
        /// </summary>
        private static readonly Dictionary<MenuScreenManager.ScreenNames, GameObject> Panels = new Dictionary<MenuScreenManager.ScreenNames, GameObject>();

        public static void BuildMenu()
        {
            Panels.Clear();
            GameObject Scene = new GameObject("Menu Scene");
            Scene.SetActive(false);

            GameObject Managers = Obj("Managers", Scene);
            SaveDataManager Save = Managers.AddComponent<SaveDataManager>();
            SoundManager Sound = Managers.AddComponent<SoundManager>();
            CockpitManager Cockpits = Managers.AddComponent<CockpitManager>();
            GameManager Game = Managers.AddComponent<GameManager>();
            CoinsManager Coins = Managers.AddComponent<CoinsManager>();
            LevelManager Levels = Managers.AddComponent<LevelManager>();
            PlaneManager Planes = Managers.AddComponent<PlaneManager>();
            MenuScreenManager Screens = Managers.AddComponent<MenuScreenManager>();
            OptionsButtonManager Options = Managers.AddComponent<OptionsButtonManager>();
            FlightManager Flight = Managers.AddComponent<FlightManager>();
            IngameNotificationsManager Notes = Managers.AddComponent<IngameNotificationsManager>();
            TutorialManager Tutorial = Managers.AddComponent<TutorialManager>();
            Managers.AddComponent<ScoreJudgement>();
            Managers.AddComponent<AccelerometerManager>();
            Managers.AddComponent<InputManager>();
            Managers.AddComponent<UnlitManager>();
            Managers.AddComponent<WeatherManager>();
            Managers.AddComponent<JeepDropManager>();
            Managers.AddComponent<WaterSprayerManager>();
            Managers.AddComponent<FireManager>();
            Managers.AddComponent<VirtualBannerManager>();
            Managers.AddComponent<WindscreenWiperManager>();

            Game.MoreGamesURL = "https://play.google.com/store/apps/developer?id=example";
            Sound.MainAudioMixer = new UnityEngine.Audio.AudioMixer();
            // SourceList gets one AudioSource child per SoundList name, in value order.
            PerValue(Sound.SourceList, typeof(SoundManager.SoundList), Name => Child<AudioSource>(Managers, Name));

            Levels.Levels = GameData.Levels();
            Levels.PageNames = new List<string>(GameData.PageNames);
            Levels.CollectableRingPositions = GameData.RingPositions();
            Levels.CollectableRingPositionsRunways = GameData.RunwayRingPositions();
            Levels.CollectableRing = RingPrefab();
            Options.EnabledSpriteName = "ToggleOn";
            Options.DisabledSpriteName = "ToggleOff";

            Managers.GetComponent<UnlitManager>().UnlitFakeLightingMats.Add(new Material());
            GameObject Sky = Obj("Skybox", Scene);
            Sky.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/TextureFakeLightingSkybox"));
            Sky.AddComponent<SkyboxManager>();

            GameObject World = Obj("World", Scene);
            Camera FollowCamera = Child<Camera>(World, "PlaneFollowCamera");
            // The rigidbody is kinematic, so physics never moves the camera; only its own scripts
            // do.
            FollowCamera.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            FollowCamera.gameObject.AddComponent<CameraFollow>();
            Camera CockpitCamera = Child<Camera>(World, "CockpitCamera");
            CockpitCamera.gameObject.AddComponent<CameraFollow>();
            Flight.PlaneFollowCamera = FollowCamera;
            Flight.GroundLayerMask = Flights.GroundLayerMask;
            Flight.CockpitCamera = CockpitCamera;
            Screens.MainMap = Obj("MainMap", World);
            Screens.MainMap.SetActive(false);
            Screens.PlaneSelectHangar = Obj("PlaneSelectHangar", World);
            Screens.PlaneSelectHangar.SetActive(false);

            GameObject PlaneHolder = Obj("Planes", World);
            // The planes stand in the select-screen hangar, a kilometre behind the levels' runways.
            Screens.PlaneSelectHangar.transform.position = PlaneHolder.transform.position = new Vector3(0f, 0f, -1000f);
            // GameData.Planes calls the factory with each plane's index, and each plane is built
            // under PlaneHolder, which sits at the hangar position.
            Planes.Planes = GameData.Planes(i => Flights.Plane(PlaneHolder, i));
            foreach (PlaneInternalData Plane in Planes.Planes)
            {
                // FlightHandlerList is appended in Planes order, so entry i is the flight handler
                // of plane i's select-screen model.
                Flight.FlightHandlerList.Add(Plane.PlaneSelectModel.GetComponent<FlightHandler>());
            }
            Flights.MissionGear(Managers, Planes.Planes);
            GameObject CockpitHolder = Obj("Cockpits", World);
            // One cockpit is built per CockpitReferences value, in ascending value order, all
            // viewed through the cockpit camera.
            foreach (PlaneManager.CockpitReferences Ref in Enum.GetValues(typeof(PlaneManager.CockpitReferences)))
            {
                Cockpits.Cockpits.Add(Flights.Cockpit(CockpitHolder, Ref, CockpitCamera));
            }

            GameObject Ui = UiRoot("UI Root");
            // The UI root is separate from Scene, so it too is kept inactive and gets its own
            // FillTree pass.
            Ui.SetActive(false);
            BuildScreens(Ui, Screens);
            BuildTopBar(Ui, Game, Coins, Screens);
            BuildPopups(Ui);
            BuildHud(Ui, Game, Tutorial, Screens);
            BuildIntro();
            BuildLevelSelect(Levels);
            BuildBrief();
            BuildPlaneSelect(Planes);
            BuildOptions(Options);
            BuildOtherScreens();
            BuildNotifications(Notes);

            Game.LoadingMenus = Obj("LoadingMenus", Ui);
            Game.PreparingLabel = Label(Game.LoadingMenus, "PreparingLabel");

            // Filling runs after all explicit wiring, so only fields still left unset receive
            // blank objects.
            FillTree(Scene);
            FillTree(Ui);
            // Activation comes last, scene first and then UI, so every component wakes with its
            // references in place.
            Scene.SetActive(true);
            Ui.SetActive(true);
        }

        private static GameObject RingPrefab()
        {
            GameObject Ring = Prefab("CollectableRing");
            // Filling the collectable before Seal means that copies made from the prefab carry the
            // blank children too.
            FillObject(Flights.Collectable(Ring, CollectableHandler.CollectableType.Ring), Ring);
            return Seal(Ring);
        }

        /// <summary>
        /// A screen is an object named after its ScreenNames value, holding a tweened panel where its content goes.
        /// The loading screen opens and closes at once (no tween), so the level's first screen can open behind it.
        /// </summary>
        private static void BuildScreens(GameObject Ui, MenuScreenManager Screens)
        {
            // Both lists are cleared and then appended in step, one entry per ScreenNames value in
            // value order with Unknown skipped. ScreenObjects[i] and ScreenTweens[i] therefore
            // always describe the same screen.
            Screens.ScreenObjects.Clear();
            Screens.ScreenTweens.Clear();
            foreach (MenuScreenManager.ScreenNames Name in Enum.GetValues(typeof(MenuScreenManager.ScreenNames)))
            {
                if (Name == MenuScreenManager.ScreenNames.Unknown)
                {
                    continue;
                }
                GameObject Screen = Obj(Name.ToString(), Ui);
                // The loading screen gets no panel, and a null tween so it switches instantly. Its
                // Panels entry is the screen object itself.
                if (Name == MenuScreenManager.ScreenNames.Loading)
                {
                    Screens.ScreenObjects.Add(Screen);
                    Screens.ScreenTweens.Add(null);
                    Panels[Name] = Screen;
                    continue;
                }
                // Every other screen holds a 1280 by 720 panel named after the screen plus
                // "Panel". Its content is added to that panel, not to the screen object.
                UIWidget PanelWidget = Child<UIWidget>(Screen, Name + "Panel");
                PanelWidget.width = 1280;
                PanelWidget.height = 720;
                UIAnchorAdjustPositionTween Slide = PanelWidget.gameObject.AddComponent<UIAnchorAdjustPositionTween>();
                Slide.SelfWidget = PanelWidget;
                // The panel slides in from the bottom edge over 0.2 seconds. The handler gets this
                // as its only tween object.
                Slide.SelfPosTween = Tween<TweenPosition>(PanelWidget.gameObject, 0.2f);
                Slide.TweenInEdge = UIAnchorAdjustPositionTween.ScreenEdges.Bottom;
                ScreenTweenHandler Handler = Screen.AddComponent<ScreenTweenHandler>();
                Handler.TweenObjects.Add(Slide);
                Screens.ScreenObjects.Add(Screen);
                Screens.ScreenTweens.Add(Handler);
                Panels[Name] = PanelWidget.gameObject;
            }
        }

        private static GameObject Panel(MenuScreenManager.ScreenNames Name)
        {
            return Panels[Name];
        }

        public static MenuButtonHandler Button(GameObject Parent, MenuButtonHandler.ButtonAction Action)
        {
            // The object is named after its action. The BoxCollider is what NGUI's event system
            // hits when the button is touched.
            GameObject Go = Obj(Action.ToString(), Parent);
            Go.AddComponent<BoxCollider>();
            MenuButtonHandler Handler = Go.AddComponent<MenuButtonHandler>();
            Handler.CurrentButtonAction = Action;
            return Handler;
        }

        private static void BuildTopBar(GameObject Ui, GameManager Game, CoinsManager Coins, MenuScreenManager Screens)
        {
            GameObject Bar = Obj("TopBar", Ui);
            Game.TopBarObject = Bar;
            // The top bar starts hidden; GameManager holds the reference to show it later.
            Bar.SetActive(false);
            Screens.BackButton = Button(Bar, MenuButtonHandler.ButtonAction.Back).gameObject;

            MenuButtonHandler CoinButton = Button(Bar, MenuButtonHandler.ButtonAction.IABMoreCoins);
            // Each total button gets a handler and a label child. The handler is then registered
            // with the manager that updates it.
            TotalCoinsHandler CoinTotal = CoinButton.gameObject.AddComponent<TotalCoinsHandler>();
            CoinTotal.SelfUILabel = Label(CoinButton.gameObject, "TotalCoins");
            Coins.TotalCoinsLabelHandler = CoinTotal;

            MenuButtonHandler StarButton = Button(Bar, MenuButtonHandler.ButtonAction.StarsTotalClicked);
            TotalStarsHandler StarTotal = StarButton.gameObject.AddComponent<TotalStarsHandler>();
            StarTotal.SelfUILabel = Label(StarButton.gameObject, "TotalStars");
            Game.TotalStarsHandler = StarTotal;

            MenuButtonHandler RingButton = Button(Bar, MenuButtonHandler.ButtonAction.RingTotalClicked);
            TotalRingsHandler RingTotal = RingButton.gameObject.AddComponent<TotalRingsHandler>();
            RingTotal.SelfUILabel = Label(RingButton.gameObject, "TotalRings");
            Game.TotalRingsHandler = RingTotal;
        }

        private static void BuildPopups(GameObject Ui)
        {
            GameObject Popups = Obj("Popups", Ui);

            MessagePopupHandler Message = Child<MessagePopupHandler>(Popups, "MessagePopup");
            Message.MessageContainer = Obj("MessageContainer", Message.gameObject);
            Message.MessageTitleLabel = Label(Message.MessageContainer, "MessageTitleLabel");
            Message.MessageBodyLabel = Label(Message.MessageContainer, "MessageBodyLabel");
            GameObject Continue = Button(Message.MessageContainer, MenuButtonHandler.ButtonAction.CloseMessagePopup).gameObject;
            Continue.AddComponent<UIWidget>();
            Message.ContinueMessageLabel = Label(Continue, "ContinueMessageLabel");
            // Each popup's content lives in one container that starts hidden, so showing the popup
            // means activating the container.
            Message.MessageContainer.SetActive(false);

            QuestionPopupManager Question = Child<QuestionPopupManager>(Popups, "QuestionPopup");
            Question.MessageContainer = Obj("MessageContainer", Question.gameObject);
            Question.MessageTitleLabel = Label(Question.MessageContainer, "MessageTitleLabel");
            Question.MessageBodyLabel = Label(Question.MessageContainer, "MessageBodyLabel");
            GameObject Yes = Button(Question.MessageContainer, MenuButtonHandler.ButtonAction.QuestionPopupYes).gameObject;
            Question.YesButtonWidget = Yes.AddComponent<UIWidget>();
            Question.YesLabel = Label(Yes, "YesLabel");
            Question.NoLabel = Label(Button(Question.MessageContainer, MenuButtonHandler.ButtonAction.QuestionPopupNo).gameObject, "NoLabel");
            Question.MessageContainer.SetActive(false);

            RewardNotifyManager Reward = Child<RewardNotifyManager>(Popups, "RewardPopup");
            Reward.RewardNotificationContainer = Obj("RewardNotificationContainer", Reward.gameObject);
            // Filling here, with the container as owner, makes blanks for the manager's unset
            // fields children of the container, so they hide and show with it. FillTree later
            // finds those fields already set.
            FillObject(Reward, Reward.RewardNotificationContainer);
            Button(Reward.RewardNotificationContainer, MenuButtonHandler.ButtonAction.CloseRewardsNotify);
            Reward.RewardNotificationContainer.SetActive(false);

            PlaneUnlockedPopupManager Unlocked = Child<PlaneUnlockedPopupManager>(Popups, "PlaneUnlockedPopup");
            Unlocked.Container = Obj("Container", Unlocked.gameObject);
            FillObject(Unlocked, Unlocked.Container);
            Label(Button(Unlocked.Container, MenuButtonHandler.ButtonAction.PlaneUnlockedPopupBox).gameObject, "PlayTrainingLabel", "play training");
            Label(Button(Unlocked.Container, MenuButtonHandler.ButtonAction.PlaneUnlockedPopupBoxSkip).gameObject, "SkipLabel", "skip");
            Unlocked.Container.SetActive(false);

            RingPopupHandler Rings = Child<RingPopupHandler>(Popups, "RingPopup");
            Rings.MessageContainer = Obj("MessageContainer", Rings.gameObject);
            Rings.ProgressBarTickSpriteName = "CheckpointTick";
            Rings.ProgressBarCrossSpriteName = "CheckpointCross";
            Rings.ProgressBarGreenColor = Color.green;
            Rings.ProgressBarRedColor = Color.red;
            FillObject(Rings, Rings.MessageContainer);
            // Four checkpoints are built. Index i in each of the five lists refers to the same
            // checkpoint, so the lists must stay the same length and order.
            for (int i = 0; i < 4; i++)
            {
                Rings.ProgressBarCheckpointOuter.Add(Child<UISprite>(Rings.MessageContainer, "CheckpointOuter" + i));
                Rings.ProgressBarCheckpointInner.Add(Child<UISprite>(Rings.MessageContainer, "CheckpointInner" + i));
                Rings.Checkmarks.Add(Child<UISprite>(Rings.MessageContainer, "Checkmark" + i));
                Rings.TotalRingLabels.Add(Label(Rings.MessageContainer, "TotalRingLabel" + i));
                Rings.EarnedLabels.Add(Label(Rings.MessageContainer, "EarnedLabel" + i));
            }
            Button(Rings.MessageContainer, MenuButtonHandler.ButtonAction.CloseRingPopup);
            Rings.MessageContainer.SetActive(false);

            FeedbackPopupHandler Feedback = Child<FeedbackPopupHandler>(Popups, "FeedbackPopup");
            Feedback.MessageContainer = Obj("MessageContainer", Feedback.gameObject);
            Label(Feedback.MessageContainer, "FeedbackTitle", "tell us what you think!");
            Button(Feedback.MessageContainer, MenuButtonHandler.ButtonAction.FeedbackContactButton);
            Button(Feedback.MessageContainer, MenuButtonHandler.ButtonAction.CloseFeedbackPopup);
            Feedback.MessageContainer.SetActive(false);

            GameObject Invalid = Obj("InvalidSaveScreen", Popups);
            Button(Invalid, MenuButtonHandler.ButtonAction.ClearSaveData);
            Invalid.SetActive(false);
            // Kept in a static field because BuildHud, not this method, hands it to GameManager.
            InvalidSave = Invalid;
        }

        private static GameObject InvalidSave;

        private static void BuildHud(GameObject Ui, GameManager Game, TutorialManager Tutorial, MenuScreenManager Screens)
        {
            Game.InvalidSaveScreen = InvalidSave;
            GameObject Hud = Obj("Ingame HUD", Ui);
            Screens.IngameOnlyObjects.Add(Hud);
            // The touch lock holds a full overlay button. A second button elsewhere on the HUD
            // raises it.
            Tutorial.ScreenTouchLock = Obj("ScreenTouchLock", Hud);
            Button(Tutorial.ScreenTouchLock, MenuButtonHandler.ButtonAction.ScreenLockOverlay);
            Button(Hud, MenuButtonHandler.ButtonAction.ShowScreenLock);

            Game.JoystickObject = Obj("Joystick", Hud);
            Joystick_NGUI Stick = Game.JoystickObject.AddComponent<Joystick_NGUI>();
            Stick.JoystickObject = Child<UISprite>(Game.JoystickObject, "JoystickButton").gameObject;
            Stick.JoystickObject.AddComponent<BoxCollider>();
            // The alpha handler fades the same sprite that Joystick_NGUI drags, which has a
            // collider so it can be touched.
            JoystickButtonAlpha Alpha = Game.JoystickObject.AddComponent<JoystickButtonAlpha>();
            Alpha.JoystickButton = Stick.JoystickObject.GetComponent<UISprite>();

            foreach (DisplaySpeed.SpeedLabelDigit Digit in Enum.GetValues(typeof(DisplaySpeed.SpeedLabelDigit)))
            {
                // One label per SpeedLabelDigit value, each told which digit of the speed it
                // shows.
                Child<UILabel>(Hud, "Speed" + Digit).gameObject.AddComponent<DisplaySpeed>().SelfDigit = Digit;
            }
            Child<UILabel>(Hud, "Altitude").gameObject.AddComponent<DisplayAlt>();
            Child<UILabel>(Hud, "Fuel").gameObject.AddComponent<DisplayCurrentFuel>();
            Child<UILabel>(Hud, "Time").gameObject.AddComponent<DisplayCurrentTime>();
            Child<UILabel>(Hud, "Distance").gameObject.AddComponent<DisplayDistance>();
            Child<UILabel>(Hud, "DestinationDistance").gameObject.AddComponent<DisplayCurrentDestinationDistance>();
            Child<UILabel>(Hud, "DistanceFromDest").gameObject.AddComponent<DistanceFromDest>();
            Child<UILabel>(Hud, "Compass").gameObject.AddComponent<DigitalCompassHandler>();
            Child<UILabel>(Hud, "CameraName").gameObject.AddComponent<DisplayCurCamera>();
            Child<UILabel>(Hud, "Cargo").gameObject.AddComponent<DisplayCargoInformation>();
            Child<UILabel>(Hud, "Entering").gameObject.AddComponent<DisplayEnteringLabel>();
            Child<UILabel>(Hud, "Pitch").gameObject.AddComponent<DisplayCurrentXAngle>();
            Child<UILabel>(Hud, "Roll").gameObject.AddComponent<DisplayCurrentZAngle>();
            Child<UISprite>(Hud, "PitchIndicator").gameObject.AddComponent<RotateToCurrentXAngle>();
            Child<UISprite>(Hud, "RollIndicator").gameObject.AddComponent<RotateToCurrentZAngle>();
            Hud.SetActive(false);
        }

        private static void BuildIntro()
        {
            GameObject Intro = Panel(MenuScreenManager.ScreenNames.Intro);
            Button(Intro, MenuButtonHandler.ButtonAction.IntroPlay);
            Button(Intro, MenuButtonHandler.ButtonAction.IntroMoreGames);
            Button(Intro, MenuButtonHandler.ButtonAction.Options);
            Button(Intro, MenuButtonHandler.ButtonAction.GiveFeedback);
            BannerPlaceholder(Intro);

            GameObject Darken = Obj("IntroTopDarken", Intro);
            Darken.AddComponent<BoxCollider>();
            IntroTopDarken Notes = Darken.AddComponent<IntroTopDarken>();
            for (int i = 0; i < 4; i++)
            {
                // Four note objects, each with its own one-second alpha tween, all under the
                // darken overlay, which starts hidden.
                Notes.NoteTweens.Add(Tween<TweenAlpha>(Child<UIWidget>(Darken, "Note" + i).gameObject, 1f));
            }
            Darken.SetActive(false);
        }

        private static void BuildLevelSelect(LevelManager Levels)
        {
            GameObject Screen = Panel(MenuScreenManager.ScreenNames.LevelSelect);
            LevelSelectScreenManager Select = Screen.AddComponent<LevelSelectScreenManager>();

            GameObject View = Obj("LevelScrollView", Screen);
            UIPanel ViewPanel = View.AddComponent<UIPanel>();
            // The clip region is one full screen, 1280 by 720, so one level page shows at a time.
            ViewPanel.baseClipRegion = new Vector4(0f, 0f, 1280f, 720f);
            UIScrollView Scroll = View.AddComponent<UIScrollView>();
            UIScrollBar Bar = Child<UIScrollBar>(Screen, "PanelScrollProgress");
            Scroll.horizontalScrollBar = Bar;
            Select.PanelScrollProgress = Bar;
            // Moving the scrollbar calls ScreenScrollMoved, which keeps the level-select manager
            // in step with the scroll position.
            EventDelegate.Add(Bar.onChange, Select.ScreenScrollMoved);

            UIWidget Container = Child<UIWidget>(View, "LevelSelectContainer");
            Container.width = 1280;
            Container.height = 720;
            Select.PanelScrollCenter = Container.gameObject.AddComponent<UICenterOnChild>();
            Levels.LevelSelectContainer = Container.gameObject;
            // The page template is a sealed prefab; pages are created from it rather than built
            // here.
            Levels.LevelSelectPageTemplate = PageTemplate();

            Select.PreviousPageButton = Button(Screen, MenuButtonHandler.ButtonAction.LevelSelectPrevPage).gameObject;
            Select.PreviousPageButtonLabel = Label(Select.PreviousPageButton, "PreviousPageButtonLabel");
            Select.NextPageButton = Button(Screen, MenuButtonHandler.ButtonAction.LevelSelectNextPage).gameObject;
            Select.NextPageButtonLabel = Label(Select.NextPageButton, "NextPageButtonLabel");
            GameObject Indicators = Obj("PageIndicators", Screen);
            for (int i = 0; i < GameData.PageNames.Length; i++)
            {
                UIWidget Dot = Child<UIWidget>(Indicators, "Indicator" + i);
                // Dots are 40 units apart from x = -160 at y = -320. With five page names they
                // land at -160, -120, -80, -40 and 0.
                Dot.transform.localPosition = new Vector3(-160f + 40f * i, -320f, 0f);
                Select.IndicatorPositions.Add(Dot);
            }
            Select.CurrentIndicatorTweener = Tween<TweenPosition>(Child<UISprite>(Indicators, "CurrentIndicator").gameObject);
        }

        private static GameObject PageTemplate()
        {
            GameObject Page = Prefab("LevelSelectPage");
            LevelSelectionPageHandler Handler = Page.AddComponent<LevelSelectionPageHandler>();
            Handler.SelfWidget = Page.AddComponent<UIWidget>();
            Handler.PageTitle = Label(Page, "PageTitle");
            // Five level icons per page at x = -500 + 250i, giving -500, -250, 0, 250 and 500.
            for (int i = 0; i < 5; i++)
            {
                GameObject Icon = Obj("LevelIcon" + i, Page);
                Icon.transform.localPosition = new Vector3(-500f + 250f * i, 0f, 0f);
                Icon.AddComponent<BoxCollider>();
                Icon.AddComponent<UIWidget>();
                LevelSelectIconDataHandler Data = Icon.AddComponent<LevelSelectIconDataHandler>();
                Icon.AddComponent<MenuLevelButtonHandler>();
                Data.LevelTitle = Label(Icon, "LevelTitle");
                Data.LevelReward = Label(Icon, "LevelReward");
                Data.LevelNew = Label(Icon, "LevelNew", "new!");
                Data.LockOverlay = Obj("LockOverlay", Icon);
                Label(Data.LockOverlay, "LockLabel", "locked");
                Data.ReqStarCount = Label(Data.LockOverlay, "ReqStarCount");
                Data.Star1 = Child<UISprite>(Icon, "Star1");
                Data.Star2 = Child<UISprite>(Icon, "Star2");
                Data.Star3 = Child<UISprite>(Icon, "Star3");
                Data.NewLevelTween = Tween<TweenScale>(Data.LevelNew.gameObject);
                // Fills the icon data handler's remaining fields with children of the icon before
                // the page is sealed.
                FillObject(Data, Icon);
                Handler.LevelIconList.Add(Icon);
            }
            Handler.Lockscreen = Obj("Lockscreen", Page);
            Handler.LockscreenLabel = Label(Handler.Lockscreen, "LockscreenLabel");
            Handler.LockscreenSprite = Child<UISprite>(Handler.Lockscreen, "LockscreenSprite");
            return Seal(Page);
        }

        private static void BuildBrief()
        {
            GameObject Screen = Panel(MenuScreenManager.ScreenNames.Brief);
            BriefScreenManager Brief = Screen.AddComponent<BriefScreenManager>();
            Brief.LevelTitleLabel = Label(Screen, "LevelTitleLabel");
            Brief.WarningSectionLabel = Label(Screen, "WarningSectionLabel");
            Brief.CoinsPerStarLabel = Label(Screen, "CoinsPerStarLabel");
            Button(Screen, MenuButtonHandler.ButtonAction.BriefContinue);
            Button(Screen, MenuButtonHandler.ButtonAction.ExplainCashPerStar);
            BriefObjectiveManager Objectives = Screen.AddComponent<BriefObjectiveManager>();
            Objectives.MissionObjective = Obj("MissionObjective", Screen);
            Brief.BriefMessageLabel = Label(Objectives.MissionObjective, "BriefMessageLabel");
            // The mission and help views each get a switch pointing to the other. Help starts
            // hidden, so the mission view shows first.
            ObjectiveSwitch(Objectives.MissionObjective, BriefObjectiveSwitchHandler.ButtonTypes.HelpButton);
            Objectives.HelpObjective = Obj("HelpObjective", Screen);
            Label(Objectives.HelpObjective, "HelpMessageLabel", "take off on full throttle, steer with tilt or the joystick, lower the gear and land in the landing zone.");
            ObjectiveSwitch(Objectives.HelpObjective, BriefObjectiveSwitchHandler.ButtonTypes.ReturnButton);
            Objectives.HelpObjective.SetActive(false);
            // The panel's parent is the Brief screen object built in BuildScreens, so the whole
            // screen starts hidden.
            Panel(MenuScreenManager.ScreenNames.Brief).transform.parent.gameObject.SetActive(false);
        }

        private static void ObjectiveSwitch(GameObject Parent, BriefObjectiveSwitchHandler.ButtonTypes Type)
        {
            GameObject Switch = Obj(Type.ToString(), Parent);
            Switch.AddComponent<BoxCollider>();
            Switch.AddComponent<BriefObjectiveSwitchHandler>().CurrentButton = Type;
        }

        private static void BuildPlaneSelect(PlaneManager Planes)
        {
            GameObject Screen = Panel(MenuScreenManager.ScreenNames.PlaneSelect);
            GameObject View = Obj("PlaneScrollView", Screen);
            UIPanel ViewPanel = View.AddComponent<UIPanel>();
            // Icons scroll horizontally inside a 900 by 200 clip region.
            ViewPanel.baseClipRegion = new Vector4(0f, 0f, 900f, 200f);
            UIScrollView Scroll = View.AddComponent<UIScrollView>();
            UIScrollBar Bar = Child<UIScrollBar>(Screen, "PlaneScrollBar");
            Scroll.horizontalScrollBar = Bar;
            GameObject Icons = Obj("PlaneSelectIconContainer", View);
            Planes.PlaneSelectIconContainer = Icons;
            Planes.PlaneSelectUITable = Icons.AddComponent<UITable>();
            Planes.PlaneSelectCenterOnChild = Icons.AddComponent<UICenterOnChild>();
            // Centring on a child starts disabled, leaving AutoScrollUntilTouched to move the list
            // first.
            Planes.PlaneSelectCenterOnChild.enabled = false;
            AutoScrollUntilTouched Auto = Screen.AddComponent<AutoScrollUntilTouched>();
            Auto.SelfProgressBar = Bar;
            Auto.ScrollView = Scroll;
            Planes.AutoScroller = Auto;

            GameObject Icon = Prefab("PlaneSelectIcon");
            Icon.AddComponent<UIWidget>();
            Icon.AddComponent<BoxCollider>();
            PlaneSelectIconDataHandler IconData = Icon.AddComponent<PlaneSelectIconDataHandler>();
            IconData.PlaneTitle = Label(Icon, "PlaneTitle");
            IconData.DiscountOverlay = Obj("DiscountOverlay", Icon);
            IconData.DiscountLabel = Label(IconData.DiscountOverlay, "DiscountLabel");
            FillObject(IconData, Icon);
            Planes.PlaneSelectIconTemplate = Seal(Icon);

            GameObject Right = Obj("RightPlaneInfo", Screen);
            RightPlaneInfoHandler Info = Right.AddComponent<RightPlaneInfoHandler>();
            UIWidget InfoWidget = Right.AddComponent<UIWidget>();
            UIAnchorAdjustPositionTween Slide = Right.AddComponent<UIAnchorAdjustPositionTween>();
            Slide.SelfWidget = InfoWidget;
            // The right-hand info slides in from the right edge with the default 0.3 second tween.
            Slide.SelfPosTween = Tween<TweenPosition>(Right);
            Slide.TweenInEdge = UIAnchorAdjustPositionTween.ScreenEdges.Right;
            Info.SelfTween = Slide;
            Info.InAnimationCurve = new AnimationCurve();
            Info.OutAnimationCurve = new AnimationCurve();
            GameObject Buy = Button(Right, MenuButtonHandler.ButtonAction.RightPlaneSelectButton).gameObject;
            Info.BuyButtonLabel = Label(Buy, "BuyButtonLabel", "buy");
            Info.PlayButtonLabel = Label(Buy, "PlayButtonLabel");
            Planes.PlaneSelectRightInfo = Info;
        }

        private static void BuildOptions(OptionsButtonManager Options)
        {
            GameObject Screen = Panel(MenuScreenManager.ScreenNames.Options);
            // Each inner array is one group of buttons.
            OptionsButtonManager.ButtonAction[][] Groups =
            {
                new[] { OptionsButtonManager.ButtonAction.ToggleNotifications },
                new[] { OptionsButtonManager.ButtonAction.ToggleNotificationsVibration },
                new[] { OptionsButtonManager.ButtonAction.ToggleNotificationsSound },
                new[] { OptionsButtonManager.ButtonAction.ToggleSound },
                new[] { OptionsButtonManager.ButtonAction.ToggleSoundMusic },
                new[] { OptionsButtonManager.ButtonAction.ToggleSoundEffects },
                new[] { OptionsButtonManager.ButtonAction.SetQualityHigh, OptionsButtonManager.ButtonAction.SetQualityMedium, OptionsButtonManager.ButtonAction.SetQualityLow },
                new[] { OptionsButtonManager.ButtonAction.SetTiltControls, OptionsButtonManager.ButtonAction.SetButtonControls },
                new[] { OptionsButtonManager.ButtonAction.ToggleBatterySave }
            };
            foreach (OptionsButtonManager.ButtonAction[] Group in Groups)
            {
                OptionHandlerGroups Handlers = new OptionHandlerGroups();
                // Groups with several actions (three quality levels, two control schemes) allow
                // only one active button. Single-action groups are independent on/off toggles.
                Handlers.OnlyAllowOneActive = Group.Length > 1;
                foreach (OptionsButtonManager.ButtonAction Action in Group)
                {
                    GameObject Go = Obj(Action.ToString(), Screen);
                    Go.AddComponent<BoxCollider>();
                    OptionsButtonHandler Handler = Go.AddComponent<OptionsButtonHandler>();
                    Handler.CurrentButtonAction = Action;
                    Handler.SelfToggleSprite = Child<UISprite>(Go, Action + "Toggle");
                    Handler.SelfToggleSprite.spriteName = Options.DisabledSpriteName;
                    Handlers.OptionButtonHandlers.Add(Handler);
                }
                Options.OptionButtonHandlers.Add(Handlers);
            }

            // One volume bar per VolumeBarMode value. Its onChange calls the bar's handler, which
            // is told its mode.
            foreach (VolumeBarHandler.VolumeBarMode Mode in Enum.GetValues(typeof(VolumeBarHandler.VolumeBarMode)))
            {
                UIScrollBar Bar = Child<UIScrollBar>(Screen, Mode + "Volume");
                Bar.gameObject.AddComponent<UIWidget>().width = 200;
                VolumeBarHandler Volume = Bar.gameObject.AddComponent<VolumeBarHandler>();
                Volume.SelectedMode = Mode;
                EventDelegate.Add(Bar.onChange, Volume.OnVolumeChanged);
            }
            UIScrollBar Scroll = Child<UIScrollBar>(Screen, "OptionsScrollBar");
            // The scrollbar starts at 0, and each change is reported to
            // OptionsScrollDownAnalytics.
            Scroll.value = 0f;
            OptionsScrollDownAnalytics Analytics = Scroll.gameObject.AddComponent<OptionsScrollDownAnalytics>();
            Analytics.SelfScrollBar = Scroll;
            EventDelegate.Add(Scroll.onChange, Analytics.ScrollValueChanged);
            Button(Screen, MenuButtonHandler.ButtonAction.ShowCloudLoadDataPopup);
            Child<UILabel>(Screen, "PlayerStats").gameObject.AddComponent<DisplayPlayerStats>();
        }

        private static void BuildOtherScreens()
        {
            GameObject Coins = Panel(MenuScreenManager.ScreenNames.IABMoreCoins);
            Label(Coins, "CoinShopTitle", "get more cash!");
            Label(Button(Coins, MenuButtonHandler.ButtonAction.IABPurchaseCoinPack1).gameObject, "CoinPack1Label", "cash pack 1");
            Label(Button(Coins, MenuButtonHandler.ButtonAction.IABPurchaseCoinPack2).gameObject, "CoinPack2Label", "cash pack 2");
            Label(Button(Coins, MenuButtonHandler.ButtonAction.IABPurchaseCoinPack3).gameObject, "CoinPack3Label", "cash pack 3");
            Button(Coins, MenuButtonHandler.ButtonAction.CloseIABMoreCoins);

            GameObject Back = Panel(MenuScreenManager.ScreenNames.Backscreen);
            Label(Back, "BackscreenTitle", "quit the game?");
            Button(Back, MenuButtonHandler.ButtonAction.BackscreenYes);
            Button(Back, MenuButtonHandler.ButtonAction.BackscreenNo);
            Button(Back, MenuButtonHandler.ButtonAction.BackscreenRate);

            // For Loading, Panel returns the screen object itself, since that screen has no inner
            // panel.
            GameObject Loading = Panel(MenuScreenManager.ScreenNames.Loading);
            Label(Loading, "LoadingLabel", "loading...");
            Child<UILabel>(Loading, "SelectedPlane").gameObject.AddComponent<DisplaySelectedPlane>();

            GameObject TrainingFail = Panel(MenuScreenManager.ScreenNames.TrainingFail);
            Label(TrainingFail, "TrainingFailTitle", "training failed!");
            Button(TrainingFail, MenuButtonHandler.ButtonAction.RetryLevel);
            BannerPlaceholder(TrainingFail);

            GameObject Fail = Panel(MenuScreenManager.ScreenNames.Fail);
            Child<UILabel>(Fail, "ShortFailureReason").gameObject.AddComponent<DisplayShortFailureReason>();
            Child<UILabel>(Fail, "FailTips").gameObject.AddComponent<DisplayFailTips>();
            Button(Fail, MenuButtonHandler.ButtonAction.RetryLevel);
            Button(Fail, MenuButtonHandler.ButtonAction.QuitLevelToMenu);
            BannerPlaceholder(Fail);

            GameObject Pause = Panel(MenuScreenManager.ScreenNames.PauseScreen);
            Label(Pause, "PauseTitle", "paused");
            Button(Pause, MenuButtonHandler.ButtonAction.ResumeGame);
            Button(Pause, MenuButtonHandler.ButtonAction.GameHelp);
            Button(Pause, MenuButtonHandler.ButtonAction.QuitLevelToMenu);

            GameObject Pass = Panel(MenuScreenManager.ScreenNames.Pass);
            Child<UILabel>(Pass, "MoneyEarned").gameObject.AddComponent<DisplayMoneyEarned>();
            Child<UILabel>(Pass, "StarsUnlocked").gameObject.AddComponent<DisplayStarsUnlockedLabel>();
            Child<UILabel>(Pass, "FiveStarsHint").gameObject.AddComponent<Display5StarsHint>();
            Child<UILabel>(Pass, "PassengerFeedback").gameObject.AddComponent<DisplayPassengerFeedback>();
            DisplayRandomPositiveMessage Positive = Child<UILabel>(Pass, "PositiveMessage").gameObject.AddComponent<DisplayRandomPositiveMessage>();
            Positive.PositivePhrases.AddRange(new[] { "great flying!", "smooth landing!", "well done, pilot!" });
            Pass.AddComponent<FlightReview>();
            StarAnimationHandler Stars = Pass.AddComponent<StarAnimationHandler>();
            for (int i = 0; i < 3; i++)
            {
                StarDataContainer Star = new StarDataContainer();
                Star.Sprite = Child<UISprite>(Pass, "Star" + (i + 1));
                Star.AlphaTween = Tween<TweenAlpha>(Star.Sprite.gameObject);
                Star.ScaleTween = Tween<TweenScale>(Star.Sprite.gameObject);
                Stars.StarIcons.Add(Star);
            }
            Button(Pass, MenuButtonHandler.ButtonAction.CompleteReturnToMenu);
            BannerPlaceholder(Pass);
            // Hides the Pass screen object, the panel's parent, until the game shows it.
            Pass.transform.parent.gameObject.SetActive(false);

            GameObject Control = Panel(MenuScreenManager.ScreenNames.ControlSelection);
            Control.AddComponent<ControlSelection_Manager>();
            Button(Control, MenuButtonHandler.ButtonAction.SetButtonControls);
            Button(Control, MenuButtonHandler.ButtonAction.SetTiltControls);
        }

        // The space kept free for the top ad banner on the screens that show it (Intro, Fail, Pass, TrainingFail).
        private static void BannerPlaceholder(GameObject Screen)
        {
            GameObject Go = Obj("GoogleBanner", Screen);
            Go.AddComponent<UIWidget>();
            Go.AddComponent<DisplayGoogleBannerSelfPos>();
        }

        private static void BuildNotifications(IngameNotificationsManager Notes)
        {
            GameObject Holder = Notes.gameObject;
            // One MessageData per MessagePosition name, in value order.
            PerValue(Notes.MessageDataList, typeof(IngameNotificationsManager.MessagePosition), Name =>
            {
                MessageData Data = new MessageData();
                Data.MessageFullContainer = Obj("Message" + Name, Holder);
                // The container starts transparent, and its tween fades from 0, so each message
                // appears by fading in.
                Data.MessageFullContainer.AddComponent<UIWidget>().alpha = 0f;
                Data.MessageContainerTween = Tween<TweenAlpha>(Data.MessageFullContainer);
                ((TweenAlpha)Data.MessageContainerTween).from = 0f;
                Data.MessageLabel = Label(Data.MessageFullContainer, "MessageLabel");
                Data.MessageFullContainer.SetActive(false);
                return Data;
            });
            GameObject Groups = Obj("TweenGroups", Holder);
            int Index = 0;
            // The lambda captures Index, and PerValue calls it once per name in value order. With
            // the pre-increment, the first group's tween gets tweenGroup 1 and the second gets 2,
            // so no group uses the default 0.
            PerValue(Notes.TweenGroupList, typeof(IngameNotificationsManager.TweenGroupNames), Name =>
            {
                TweenGroup Group = new TweenGroup();
                GameObject Pointer = Obj(Name, Groups);
                TweenAlpha Tween = Tween<TweenAlpha>(Pointer, 1f);
                Tween.tweenGroup = ++Index;
                // Each group holds a single entry pairing its pointer object with that object's
                // one-second alpha tween. The pointer starts hidden.
                Group.Tweens.Add(new TweenList(Pointer, Tween));
                Pointer.SetActive(false);
                return Group;
            });
            Notes.TweenAnimationCurve = new AnimationCurve();
        }
    }
}
