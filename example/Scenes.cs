/*
 * Builds the game's scenes in code, object by object, so the frames' lookups by name and path find
 * what they need. Register gives Application one builder per scene name. Each builder makes an
 * inactive canvas, adds frames through Frame, and fills them with Node, Label, Picture, Press,
 * Count and Rewards. It then calls Open, which activates the canvas and adds the event system and
 * HostInput. Object names are also the paths Player's commands use, and label names are what its
 * screenshots print. Prefabs are built apart, as root objects registered with Resources under the
 * paths their loaders use.
 */
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Frames.Controls;
using Assets.Game.Quests.Controls;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Intro;
using Assets.Game.Scenes.Intro.Controls;
using Assets.Game.Scenes.Intro.SubFrames;
using Assets.Game.Scenes.LevelMap;
using Assets.Game.Scenes.LevelMap.Controls;
using Assets.Game.Scenes.Play;
using Assets.Game.Scenes.Play.Animation;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The game's three scenes, set up as the engine would load them: every object, path, public
    /// field and prefab the frames look up, on a 720x1280 screen (UI world space is screen pixels,
    /// y up). Frames that show first are active; the others wait inactive. Fixed labels are Text
    /// objects named after the Language keys they show.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Screen size in pixels. Canvas takes this size, and every Frame covers the whole canvas.
        /// </summary>
        private const float Width = 720;
        private const float Height = 1280;
        /// <summary>
        /// The grid is a 660 square sitting 20 above GameFrame's centre, which leaves 30 pixels on
        /// each side of the 720 width.
        /// </summary>
        private const float GridY = 20;
        private const float GridSize = 660;

        /// <summary>
        /// Links each SceneSelector name to its builder, so loading a scene by that name runs the
        /// method that builds it.
        /// </summary>
        public static void Register()
        {
            Application.RegisterScene(SceneSelector.LevelMapScene, LevelMap);
            Application.RegisterScene(SceneSelector.PlayScene, Play);
            Application.RegisterScene(SceneSelector.MenuScene, Menu);
        }

        /// <summary>
        /// The road of 17 tothems, the level picker, the welcome panel and the road's buttons.
        /// </summary>
        public static void LevelMap()
        {
            // IntroFrame is the only frame made active here. The shop, settings, help and loading
            // frames built below start inactive.
            var canvas = Canvas();
            var intro = Frame<IntroFrame>(canvas, "IntroFrame", true);
            var t = intro.transform;

            // Tothem t stands 139 above tothem t - 1, the step IntroFrame scrolls the road by.
            intro.Road = Node(t, "Road", 0, 0, Width, Height).AddComponent<ScrollRect>();
            // The content is 2800 tall, more than twice the 1280 screen, so the road's ScrollRect
            // has room to move.
            intro.Road.content = Rect(Node(intro.Road.transform, "Content", 0, 0, Width, 2800));
            var tothems = Node(intro.Road.content, "Tothems", 0, 0, Width, 2800).transform;
            // One tothem per TothemType, from the first bronze one up to Castle. Each gets an
            // Image, a Road of three Piece_ images, a StarsIcons object, and for the Castle a
            // Chest.
            for (var type = TothemType.Tothem1Bronze; type <= TothemType.Castle; type++)
            {
                var tothem = Press(tothems, "Tothem", 0, -1200 + (int)type * 139).gameObject.AddComponent<TothemInfo>();
                tothem.TothemType = type;
                Picture(tothem.transform, "Image", 0, 0, 120, 120);
                tothem.Road = Node(tothem.transform, "Road", 0, -80, 40, 60);
                for (int i = 0; i < 3; i++)
                {
                    Picture(tothem.Road.transform, "Piece_" + i, 0, 20 - 20 * i, 20, 20);
                }
                tothem.StarsIcons = Picture(tothem.transform, "StarsIcons", 90, 40, 60, 20).gameObject;
                if (type == TothemType.Castle)
                {
                    Picture(tothem.transform, "Chest", 0, -40, 60, 60);
                }
            }

            // The picker is 640 by 1100. SelectLevelLabel and ThreeStarsLabel share one position.
            var picker = Node(t, "SelectLevelFrame", 0, 0, 640, 1100);
            intro.LevelSelectorPanel = Rect(picker);
            var tothemImage = Picture(picker.transform, "SelectedTothem", 0, 470, 120, 120);
            Picture(tothemImage.transform, "Chest", 0, -40, 60, 60);
            Label(picker.transform, "SelectLevelLabel", 0, 380);
            Label(picker.transform, "ThreeStarsLabel", 0, 380);
            var scroll = Node(picker.transform, "ScrollRect", 0, -20, 600, 720).AddComponent<ScrollRect>();
            scroll.verticalScrollbar = Node(scroll.transform, "Scrollbar", 290, 0, 20, 720).AddComponent<Scrollbar>();
            // The list starts with zero height and its pivot at its top edge, placed at y 360,
            // half of the 720-high scroll area. Rows that ListBehaviour adds therefore extend
            // downward from the top of the view.
            var list = Node(scroll.transform, "List", 0, 360, 600, 0);
            Rect(list).pivot = new Vector2(0.5f, 1);
            list.AddComponent<ListBehaviour>();
            scroll.content = Rect(list);
            Press(picker.transform, "PlayButton", 0, -460, "Text");
            // The picker is hidden only after all its children exist, so every child is built in
            // place before it waits for IntroFrame.
            picker.SetActive(false);
            // The row prefab comes from ListItemPrefab, which also registers it with Resources.
            intro.LevelItemPrefab = Rect(ListItemPrefab());

            var welcome = Node(t, "WelcomePanel", 0, 0, 600, 400).transform;
            Press(welcome, "StartPlayButton", 0, 60, "PlayLabel");
            Press(welcome, "StartButton", 0, -60, "CloseLabel");

            // The bar sits 580 below the centre. Its six 110-wide buttons stand 120 apart, from x
            // -300 to 300, and the last three have no label.
            var menu = Node(t, "Menu", 0, -580, Width, 120).transform;
            Press(menu, "StoreButton", -300, 0, "StoreLabel", 110);
            Press(menu, "SettingsButton", -180, 0, "SettingsLabel", 110);
            Press(menu, "TutorButton", -60, 0, "HelpLabel", 110);
            Press(menu, "AchivmentsButton", 60, 0, null, 110);
            Press(menu, "StarsButton", 180, 0, null, 110);
            Press(menu, "CoinsButton", 300, 0, null, 110);

            Shop(canvas);
            Settings(canvas);
            Help(canvas);
            Label(Frame<LoadingPanelFrame>(canvas, "LoadingPanelFrame").transform, "LoadingLabel", 0, 0);
            Open(canvas);
        }

        /// <summary>
        /// The play screen: GameFrame with its grid, menus, counts, finger, end-tutor menu and
        /// debug box, and the frames it opens.
        /// </summary>
        public static void Play()
        {
            var canvas = Canvas();

            // GameFrame is the only frame active at the start of a game; the win, fail, pause and
            // other frames below wait inactive.
            var game = Frame<GameFrame>(canvas, "GameFrame", true);
            var g = game.transform;
            // PlaygroundGrid and the three animations are components of the same object, so the
            // grid's animation fields point at its siblings.
            var gridObject = Node(g, "Grid", 0, GridY, GridSize, GridSize);
            game.Grid = gridObject.AddComponent<PlaygroundGrid>();
            game.Grid.MoveAnimation = gridObject.AddComponent<CandyMoveAnimation>();
            game.Grid.PopAnimation = gridObject.AddComponent<CandyPopAnimation>();
            game.Grid.SampleAnimation = gridObject.AddComponent<SampleGameAnimation>();
            game.Grid.Shadow = Node(gridObject.transform, "Shadow", 0, 0, GridSize, GridSize).transform;
            // In the grid's coordinates, because Finger.Set copies a tile's position.
            game.TutorialFinger = Node(gridObject.transform, "Finger", 0, 0, 100, 100).AddComponent<Finger>();
            Picture(game.TutorialFinger.transform, "FingerImage", 0, -50, 60, 80);
            Picture(game.TutorialFinger.transform, "Arrow", 0, 0, 60, 30);

            // TopMenu sits 540 above the centre and BottomMenu 540 below. Both are 180 tall and
            // span the full width.
            var top = Node(g, "TopMenu", 0, 540, Width, 180).transform;
            Count(Press(top, "UndoButton", -270, 0, null, 120), RewardType.Undo);
            Press(top, "PauseButton", 270, 0, null, 120);
            var bar = Node(top, "MoveBar", 0, 0, 300, 160);
            game.Grid.MoveBar = bar.AddComponent<EnergyBar>();
            var moves = Node(bar.transform, "Moves", 0, 40, 300, 60).transform;
            Label(moves, "Label_Moves", -60, 0);
            Label(moves, "Count", 80, 0);
            var stars = Node(bar.transform, "Stars", 0, -40, 200, 60).transform;
            // Star_1 to Star_3 sit at x -60, 0 and 60 under the move count.
            for (int i = 1; i <= 3; i++)
            {
                Picture(stars, "Star_" + i, (i - 2) * 60, 0, 48, 48);
            }

            var bottom = Node(g, "BottomMenu", 0, -540, Width, 180).transform;
            Label(bottom, "Level", 0, 60);
            var quests = Press(bottom, "QuestsButton", -280, -30, "QuestsLabel", 120).gameObject;
            quests.AddComponent<Animator>();
            quests.AddComponent<QuestButtonScript>();
            Press(bottom, "HelpButton", -140, -30, "HelpLabel", 120);
            Press(bottom, "SettingsButton", 0, -30, "SettingsLabel", 120);
            Press(bottom, "StoreButton", 140, -30, "StoreLabel", 120);
            Press(bottom, "MenuButton", 280, -30, "MenuLabel", 120);

            // The end-tutor menu is built with its children and then hidden until the tutorial
            // ends.
            var endTutor = Node(g, "EndTutorMenu", 0, 0, 600, 400);
            Label(endTutor.transform, "TutorCompleteLabel", 0, 100);
            Press(endTutor.transform, "QuestsButton", 0, -80, "QuestsLabel");
            endTutor.SetActive(false);

            var debug = Node(g, "DebugLevel", 0, 400, Width, 60).transform;
            // The field shows its value through the child Text. Player's "type" command sets the
            // field's text through HostInput.
            var input = Node(debug, "InputField", -120, 0, 120, 50).AddComponent<InputField>();
            input.textComponent = Label(input.transform, "Text", 0, 0);
            Label(debug, "Seed", 120, 0);
            Press(debug, "ButtonLeft", -280, 0, null, 80);
            Press(debug, "ButtonRight", 0, 0, null, 80);
            Press(debug, "AutoTestButton", 280, 0, null, 80);

            var win = Frame<WinFrame>(canvas, "WinFrame").transform;
            Label(Node(win, "Frame", 0, 150, 600, 200).transform, "Description", 0, 0);
            var particles = Node(win, "ParticleTop", 0, 400, 600, 200).transform;
            // Star_0 to Star_2 sit at x -150, 0 and 150 above the win description.
            for (int i = 0; i < 3; i++)
            {
                Picture(particles, "Star_" + i, (i - 1) * 150, 0, 120, 120);
            }
            Press(win, "LevelsButton", -220, -300, "LevelsLabel");
            Press(win, "ReplayButton", 0, -300, "ReplayLabel");
            Press(win, "PlayNextButton", 220, -300, "NextLabel");

            var fail = Frame<LevelFailFrame>(canvas, "LevelFailFrame").transform;
            Label(fail, "Description", 0, 200);
            Press(fail, "ReplayButton", -160, 0, "ReplayLabel");
            Press(fail, "BackToQuestButton", -160, 0, "QuestsLabel");
            Count(Press(fail, "HintButton", 160, 0, "HintLabel"), RewardType.Hint);
            Press(fail, "LevelsButton", 0, -200, "LevelsLabel");

            var pause = Frame<PauseMenuFrame>(canvas, "PauseMenuFrame").transform;
            Count(Press(pause, "RestartButton", 0, 200, "RestartLabel"), RewardType.Hearts);
            Count(Press(pause, "HintButton", 0, 0, "HintLabel"), RewardType.Hint);
            Press(pause, "MenuButton", 0, -200, "MenuLabel");

            var hearts = Frame<HeartsFrame>(canvas, "HeartsFrame").transform;
            Label(Node(hearts, "Heart", 0, 300, 200, 200).transform, "Time", 0, 0);
            Count(Press(hearts, "HealtPotionButton", 0, 0, "HealtUpLabel"), RewardType.HealthPotion);
            Press(hearts, "HelpButton", -160, -200, "HelpLabel");
            Press(hearts, "MenuButton", 160, -200, "MenuLabel");

            var end = Frame<EndGameFrame>(canvas, "EndGameFrame").transform;
            Label(end, "EndGameLabel", 0, 200);
            Label(end, "EndGameCongLabel", 0, 100);
            Press(end, "MenuButton", 0, -200, "MenuLabel");

            var questsFrame = Frame<QuestsFrame>(canvas, "QuestsFrame");
            questsFrame.QuestYOffset = 110;
            questsFrame.QuestItemPrefub = QuestItemPrefab();
            Label(questsFrame.transform, "QuestsLabel", 0, 560);
            var container = Node(questsFrame.transform, "DockingContainer", 0, 0, 440, 1000).AddComponent<ScrollRect>();
            // The quest body starts with zero height; rows come from the prefab QuestsFrame is
            // given above.
            container.content = Rect(Node(container.transform, "QuestBody", 0, 0, 420, 0));

            var reward = Frame<QuestRewardFrame>(canvas, "QuestRewardFrame").transform;
            Label(reward, "QuestCompleteLabel", 0, 200);
            Rewards(reward, "Reward", 0);
            Press(reward, "GetRewardButton", 0, -200, "TakeQuestReward");

            var rewardShop = Frame<RewardShopFrame>(canvas, "RewardShopFrame").transform;
            // Buy0Button sits at y 200 and Buy1Button at y -50. Each holds a Resource image at x
            // -100 and a Coins image at x 100, and each image carries a Count label with an
            // Outline.
            for (int i = 0; i < 2; i++)
            {
                var offer = Press(rewardShop, "Buy" + i + "Button", 0, 200 - 250 * i, null, 400, 200);
                foreach (var part in new[] { "Resource", "Coins" })
                {
                    var image = Picture(offer, part, part == "Resource" ? -100 : 100, 0, 64, 64);
                    Label(image.transform, "Count", 0, -50).gameObject.AddComponent<Outline>();
                }
            }
            Press(rewardShop, "BuyButton", 0, -400, "BuyCoinsLabel");

            // Each scene builds its own copy of the shared frames on its own canvas, so they exist
            // whichever scene is loaded.
            Shop(canvas);
            Settings(canvas);
            Help(canvas);
            Label(Frame<LoadingPanelFrame>(canvas, "LoadingPanelFrame").transform, "LoadingLabel", 0, 0);
            Open(canvas);
        }

        /// <summary>
        /// The menu: main, worlds, the paged level map, the bonus wheel (shown first) and the
        /// page dialog.
        /// </summary>
        public static void Menu()
        {
            // Only WheelFrame starts active; the main, worlds, levels and dialog frames wait
            // inactive.
            var canvas = Canvas();

            var main = Frame<MainFrame>(canvas, "MainFrame").transform;
            Press(main, "PlayButton", 0, 100, "PlayLabel");
            Press(main, "LevelsButton", 0, -100, "Menu_Levels");

            var worlds = Frame<WorldsFrame>(canvas, "WorldsFrame").transform;
            Label(worlds, "Menu_Worlds", 0, 560);
            for (int i = 1; i <= 5; i++)
            {
                Press(worlds, "WorldButton_" + i, 0, 520 - i * 150, "Menu_World_" + i);
            }
            Press(worlds, "BackButton", 0, -520, "Menu_Back");

            var levels = Frame<LevelsFrame>(canvas, "LevelsFrame");
            levels.gameObject.AddComponent<Image>();
            var l = levels.transform;
            Label(l, "Menu_Levels", 0, 560);
            Label(l, "LevelDescription", 0, 480);
            // Rows 0 and 2 run right and rows 1 and 3 left, as LevelsFrame's arrows point.
            var buttons = Node(l, "Levels", 0, 0, 640, 640).transform;
            // For i = 5: row 1 and column 3 - 1 = 2, placed at (80, 80). For i = 4, row 1 starts
            // at column 3, the right end. All sixteen buttons share the name LevelButton, so
            // Player reaches one with "press LevelButton n".
            for (int i = 0; i < 16; i++)
            {
                int row = i / 4;
                int column = row % 2 == 0 ? i % 4 : 3 - i % 4;
                var button = Press(buttons, "LevelButton", -240 + 160 * column, 240 - 160 * row, null, 140, 140);
                button.gameObject.AddComponent<SecondLevelButton>();
                Picture(button, "Body", 0, 0, 120, 120);
                Picture(button, "LevelBack", 0, 0, 140, 140);
                Label(button, "Text", 0, 10);
                var stars = Node(button, "Stars", 0, -45, 120, 30).transform;
                for (int s = 1; s <= 3; s++)
                {
                    Picture(stars, "Star_" + s, (s - 2) * 35, 0, 30, 30);
                }
            }
            // Left and right page buttons sit 260 either side of the centre, below the level grid.
            foreach (var page in new[] { "LeftPage", "RightPage" })
            {
                var button = Press(l, page, page == "LeftPage" ? -260 : 260, -420, null, 120);
                button.gameObject.AddComponent<PageSelectorButton>();
                Picture(button, "Body", 0, 0, 100, 60);
            }
            Press(l, "BackButton", 0, -540, "Menu_Back");

            var wheel = Frame<WheelFrame>(canvas, "WheelFrame", true).transform;
            var bonus = Node(wheel, "BonusWheel", 0, 100, 600, 600);
            bonus.AddComponent<BonusWheel>();
            Picture(bonus.transform, "Wheel", 0, 0, 560, 560);
            Press(wheel, "TurnButton", 0, -350);
            // StopButton shares TurnButton's position and starts hidden.
            Press(wheel, "StopButton", 0, -350).gameObject.SetActive(false);
            Press(wheel, "BackButton", 0, -520, "Menu_Back");

            var dialog = Frame<BuyPageDialog>(canvas, "BuyPageDialog").transform;
            Label(dialog, "AmountText", 0, 100);
            Label(dialog, "Menu_Nomoney", 0, 0);
            Press(dialog, "UnlockButton", 0, -100, "Menu_Unlock");

            Open(canvas);
            // The camera is made after Open, outside the canvas, as a root object of its own.
            new GameObject("Main Camera").AddComponent<Camera>();
        }

        private static void Shop(Transform canvas)
        {
            var shop = Frame<ShopFrame>(canvas, "ShopFrame").transform;
            Label(shop, "Description", 0, 450);
            // ShopFrame recolours each offer's first label and its outline.
            var offers = new[] { "DisableAdsButton", "DisableAdsLabel", "BuyCoinsButton", "Description", "Buy5HeartsButton", "Buy5HeartsLabel" };
            // The loop steps through name pairs. At i = 0 DisableAdsButton sits at y 250, at i = 2
            // BuyCoinsButton at 50, at i = 4 Buy5HeartsButton at -150. BuyCoinsButton's label is
            // named Description, like the shop's header, so a path to it must include the button
            // name.
            for (int i = 0; i < offers.Length; i += 2)
            {
                var offer = Press(shop, offers[i], 0, 250 - 100 * i, offers[i + 1], 400);
                // The Outline goes on the label Press just created inside the offer, found by the
                // label's name.
                offer.Find(offers[i + 1]).gameObject.AddComponent<Outline>();
                Picture(offer, "Sold", 160, 0, 48, 48);
            }
            Press(shop, "BackShopButton", 0, -450, "BackLabel");
        }

        private static void Settings(Transform canvas)
        {
            var settings = Frame<SettingsFrame>(canvas, "SettingsFrame");
            var t = settings.transform;
            Label(t, "SettingsLabel", 0, 450);
            // The listeners discard the new value and just call SettingsFrame's handlers, which is
            // the only link between these sliders and the frame.
            Slider(t, "SoundSlider", 250).onValueChanged.AddListener(value => settings.OnSoundSlide());
            Slider(t, "MusicSlider", 100).onValueChanged.AddListener(value => settings.OnMusicSlide());
            Press(t, "LangButton", 0, -100, "Text");
            Press(t, "SaveButton", 0, -250, "CloudSaveLabel");
        }

        private static void Help(Transform canvas)
        {
            var help = Frame<HelpFrame>(canvas, "HelpFrame").transform;
            Label(help, "HelpFrameHeader", 0, 450);
            Press(help, "BackButton", 0, -450, "BackLabel");
        }

        /// <summary>
        /// A row of the level picker; ListBehaviour loads it by path and instantiates a row a level.
        /// </summary>
        private static GameObject ListItemPrefab()
        {
            // The prefab is registered under the path ListBehaviour loads. Its Button makes each
            // row pressable.
            var item = Prefab("Scenes/Road/Prefabs/ListItem", "ListItem", 600, 80);
            item.AddComponent<Image>();
            item.AddComponent<Button>();
            item.AddComponent<ListItemBehaviour>();
            Label(item.transform, "LevelDescription", -150, 0);
            for (int i = 0; i < 3; i++)
            {
                Picture(item.transform, "Star_" + i, 100 + 60 * i, 0, 48, 48);
            }
            Picture(item.transform, "Tothem", -200, 0, 64, 64);
            Picture(item.transform, "TothemStars", 0, 0, 120, 40);
            Picture(item.transform, "TothemCheck", 200, 0, 48, 48);
            return item;
        }

        /// <summary>
        /// A row of the quest list, the prefab QuestsFrame instantiates.
        /// </summary>
        private static GameObject QuestItemPrefab()
        {
            var item = Prefab("Scenes/Play/Prefabs/QuestItem", "QuestItem", 420, 100);
            item.AddComponent<QuestItem>();
            Label(item.transform, "Description", -60, 30);
            Label(item.transform, "Objectives", -60, 0);
            Rewards(item.transform, "Rewards", -30);
            Press(item.transform, "ExecuteButton", 150, 0, "Text", 120);
            Press(item.transform, "RewardButton", 150, 0, "TakeQuestReward", 120);
            // The text as authored; QuestItem labels each row in the player's language.
            item.transform.Find("RewardButton/TakeQuestReward").GetComponent<Text>().text = "TAKE";
            return item;
        }

        private static void Rewards(Transform parent, string name, float y)
        {
            // Four RewardItem nodes share the list's centre. Each has an Image, a RewardListItem
            // and a Count label 40 below.
            var list = Node(parent, name, 0, y, 400, 100);
            list.AddComponent<RewardList>();
            for (int i = 0; i < 4; i++)
            {
                var item = Node(list.transform, "RewardItem", 0, 0, 64, 64);
                item.AddComponent<Image>();
                item.AddComponent<RewardListItem>();
                Label(item.transform, "Count", 0, -40);
            }
        }

        private static Transform Canvas()
        {
            // Built inactive and opened at the end, so behaviours wake with their fields set.
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.SetActive(false);
            var rect = Rect(canvas);
            rect.sizeDelta = new Vector2(Width, Height);
            // The canvas pivot goes to (360, 640), half the screen each way, so the canvas covers
            // the 720 by 1280 screen exactly.
            rect.localPosition = new Vector3(Width / 2, Height / 2, 0);
            return rect;
        }

        private static void Open(Transform canvas)
        {
            // The canvas is activated before the EventSystem is made. Every scene needs its own
            // HostInput, because Player's queued actions run only inside an HostInput's Update.
            canvas.gameObject.SetActive(true);
            var events = new GameObject("EventSystem");
            events.AddComponent<FrameEventSystem>();
            events.AddComponent<HostInput>();
        }

        /// <summary>
        /// A prefab asset: registered before it gets components, so none of them wakes.
        /// </summary>
        private static GameObject Prefab(string path, string name, float width, float height)
        {
            // The prefab gets no parent and stays a root object apart from the scene's canvas;
            // callers add its components after this returns.
            var prefab = new GameObject(name, typeof(RectTransform));
            Resources.Register(path, prefab);
            Rect(prefab).sizeDelta = new Vector2(width, height);
            return prefab;
        }

        private static T Frame<T>(Transform canvas, string name, bool active = false) where T : FrameBase
        {
            // The frame fills the canvas and stays inactive unless active is true.
            var frame = Node(canvas, name, 0, 0, Width, Height).AddComponent<T>();
            frame.gameObject.SetActive(active);
            return frame;
        }

        private static GameObject Node(Transform parent, string name, float x, float y, float width, float height)
        {
            // SetParent with false keeps the node's local values. Size and position are set after
            // parenting, so they are measured against the parent.
            var node = new GameObject(name, typeof(RectTransform));
            var rect = Rect(node);
            rect.SetParent(parent, false);
            rect.sizeDelta = new Vector2(width, height);
            rect.anchoredPosition = new Vector2(x, y);
            return node;
        }

        private static RectTransform Rect(GameObject node)
        {
            return (RectTransform)node.transform;
        }

        private static Text Label(Transform parent, string name, float x, float y)
        {
            // Every label is 300 by 40, whatever its text.
            return Node(parent, name, x, y, 300, 40).AddComponent<Text>();
        }

        private static Image Picture(Transform parent, string name, float x, float y, float width, float height)
        {
            return Node(parent, name, x, y, width, height).AddComponent<Image>();
        }

        /// <summary>
        /// A button with its image and, when given, a label Text of that name.
        /// </summary>
        private static Transform Press(Transform parent, string name, float x, float y, string label = null, float width = 200, float height = 80)
        {
            // Buttons default to 200 by 80. The optional label is centred on the button. The
            // transform is returned so callers can add children or components.
            var button = Node(parent, name, x, y, width, height);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            if (label != null)
            {
                Label(button.transform, label, 0, 0);
            }
            return button.transform;
        }

        /// <summary>
        /// The stock count on a button: a Text with its CountScript and the "Append" image shown
        /// when the stock is out.
        /// </summary>
        private static void Count(Transform button, RewardType type)
        {
            // The count label sits 60 right of and 30 below the button's centre, and the Append
            // image is placed inside it.
            var count = Label(button, "Count", 60, -30).gameObject.AddComponent<CountScript>();
            count.CountType = type;
            Picture(count.transform, "Append", 0, 0, 32, 32);
        }

        private static Slider Slider(Transform parent, string name, float y)
        {
            // Sliders are 400 by 40 and centred horizontally in the parent; only their height
            // differs.
            return Node(parent, name, 0, y, 400, 40).AddComponent<Slider>();
        }
    }
}
