using System;
using System.Collections.Generic;
using System.IO;
using Billing;
using GameLogic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the game as the host does and builds, when a scene loads, just the named objects
    /// its screen looks up.
    /// </summary>
    static class Game
    {
        static readonly Dictionary<string, GameObject> Built = new Dictionary<string, GameObject>();

        /// <summary>
        /// No objects, no state machine, a copy of the shipped data and an empty data folder.
        /// </summary>
        public static void Reset()
        {
            PlayerLoop.Reset();
            SceneManager.LoadScene("test");
            Built.Clear();
            MainMono._stateMachine = null;
            BillingService.SetAnswerPaidForTest(false);
            Input.mousePosition = new Vector3(-1000, -1000, 0);
            Application.platform = RuntimePlatform.LinuxPlayer;
            Screen.fullScreen = true;
            // A copy of the shipped data, which the editor may save into.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(folder, "StreamingAssets", Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            Environment.SetEnvironmentVariable("STREAMING_ASSETS_PATH", Path.Combine(folder, "StreamingAssets"));
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(folder, "PersistentData"));
        }

        public static StateMachineData Data => MainMono._stateMachine.StateMachineData;

        /// <summary>
        /// PlayerPrefs are read from their file again, as in a new run.
        /// </summary>
        public static void ReloadPlayerPrefs()
        {
            var folder = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder + "-other");
            PlayerPrefs.HasKey(string.Empty);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        }

        /// <summary>
        /// The object at the path (parts split by '/'), each missing part made as a blank copy that
        /// answers GetComponent of engine components; under root if given, else in the scene.
        /// </summary>
        public static GameObject Make(string path, GameObject root = null)
        {
            GameObject parent = root;
            string madePath = string.Empty;
            foreach (var name in path.Split('/'))
            {
                madePath += (madePath.Length == 0 ? "" : "/") + name;
                GameObject part = parent == null ? (root == null && Built.ContainsKey(madePath) && Built[madePath] != null ? Built[madePath] : null) : parent.GetChildNullable(name);
                if (part == null)
                {
                    part = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Tests/Blank"));
                    part.name = name;
                    if (parent != null)
                    {
                        part.transform.SetParent(parent.transform, false);
                    }
                }
                if (root == null)
                {
                    Built[madePath] = part;
                }
                parent = part;
            }
            return parent;
        }

        public static GameObject Get(string path) => Built[path];

        /// <summary>
        /// As the engine's event system: only an interactable button takes the click.
        /// </summary>
        public static void Click(GameObject gameObject)
        {
            var button = gameObject.GetComponent<Button>();
            if (button.interactable)
            {
                button.onClick.Invoke();
            }
        }

        public static void Click(string path) => Click(Get(path));

        /// <summary>
        /// Until the scene has loaded, before its state is made; a switch to the scene already
        /// shown waits for it to load again.
        /// </summary>
        public static void RunUntilScene(string sceneName)
        {
            for (int frame = 0; frame < 600 && !Loaded(sceneName); frame++)
            {
                PlayerLoop.RunFrames(1);
            }
            Assert.True(Loaded(sceneName), SceneManager.GetActiveScene().name);
        }

        static bool Loaded(string sceneName)
        {
            var phase = MainMono._stateMachine == null ? StateMachine.StateMachinePhase.WaitingForLoadScene : MainMono._stateMachine.Phase;
            return SceneManager.GetActiveScene().name == sceneName &&
                   phase != StateMachine.StateMachinePhase.WaitingForBlackZtm && phase != StateMachine.StateMachinePhase.NeedLoadScene;
        }

        public static void Start()
        {
            Reset();
            var gameObject = new GameObject("MainMono");
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
            gameObject.AddComponent<MainMono>().StartGame = true;
        }

        /// <summary>
        /// Starts the game and gives the splash screen and the main menu their objects as their
        /// scenes load.
        /// </summary>
        public static void EnterMainMenu(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
        {
            Start();
            Application.platform = platform;
            RunUntilScene("splashScreenState");
            Make("SplashScreenQuad");
            Make("SplashScreenZtm");
            RunUntilScene("mainMenuState");
            BuildMainMenu();
            PlayerLoop.RunFrames(2);
        }

        public static void BuildMainMenu()
        {
            foreach (var path in new[]
            {
                "Canvas", "GreetingPanel/GreetingText", "MainPanelGui/ProfileButton", "MainPanelGui/StoreButton/AttentionIcon",
                "MainPanelGui/PlayButton", "MainPanelGui/HelpButton", "MainPanelGui/SettingsButton", "MainTopRightPanelGui/CloseButton",
                "ZtmPanelGui", "BlackZtmPanelGui", "LogoPersPanelGui", "PersPanel", "LogoPanel", "LogoText",
                "ProfilePanelGui/MainProfilePanel/CaptionFrame/Caption",
                "ProfilePanelGui/MainProfilePanel/CreateButton/Text", "ProfilePanelGui/MainProfilePanel/RemoveButton/Text",
                "ProfilePanelGui/MainProfilePanel/OkButton", "ProfilePanelGui/NameRequestPanel/CaptionFrame2/Caption2",
                "ProfilePanelGui/NameRequestPanel/NameInputField/Placeholder", "ProfilePanelGui/NameRequestPanel/NameOkButton",
                "ProfilePanelGui/NameRequestPanel/NameCloseButton", "ProfilePanelGui/NameRequestPanel/ErrorFrame/ErrorText"
            })
            {
                Make(path);
            }
            BuildSettingsPanel();
            var mainProfilePanel = Get("ProfilePanelGui/MainProfilePanel");
            mainProfilePanel.AddComponent<SpriteReferenceMono>().SpriteList.AddRange(new[] { Resources.Load<Sprite>("09_008"), Resources.Load<Sprite>("09_019") });
            mainProfilePanel.AddComponent<ColorListMono>().ColorList.AddRange(new[] { new Color(0.5f, 0.5f, 0.5f), new Color(1, 1, 1) });
            foreach (var index in SetInfoHelper.ProfileSet)
            {
                Make("ProfilePanelGui/MainProfilePanel/ProfileButton_" + index + "/Text").transform.parent.gameObject.AddComponent<ProfileButtonMono>();
            }
        }

        /// <summary>
        /// Left Ctrl + Left Shift + S, held for a frame.
        /// </summary>
        public static void SwitchSuperCheats()
        {
            foreach (var key in new[] { KeyCode.LeftControl, KeyCode.LeftShift, KeyCode.S })
            {
                Input.SetKey(key, true);
            }
            PlayerLoop.RunFrames(1);
            foreach (var key in new[] { KeyCode.LeftControl, KeyCode.LeftShift, KeyCode.S })
            {
                Input.SetKey(key, false);
            }
        }

        /// <summary>
        /// The settings panel with the help and difficulty windows it opens.
        /// </summary>
        public static void BuildSettingsPanel()
        {
            foreach (var path in new[]
            {
                "HelpPanelGui/InfoPanel/CenterPanel/CaptionFrame/Caption", "HelpPanelGui/InfoPanel/OkButton",
                "HelpPanelGui/LeftPanel/LeftButton", "HelpPanelGui/RightPanel/RightButton",
                "DifficultyPanelGui/CaptionFrame/Caption", "DifficultyPanelGui/NormalDescription", "DifficultyPanelGui/ExpertDescription",
                "DifficultyPanelGui/OkButton"
            })
            {
                Make(path);
            }
            foreach (var radioButton in new[] { "DifficultyPanelGui/NormalButton", "DifficultyPanelGui/ExpertButton" })
            {
                Make(radioButton + "/DotFrame/DotIcon");
                Make(radioButton + "/Text");
            }
            for (int page = 1; page <= HelpPageSet.PageCount; page++)
            {
                Make("HelpPanelGui/InfoPanel/PageDot_" + page + "/State1");
                Make("HelpPanelGui/InfoPanel/PageDot_" + page + "/State2");
                for (int panel = 1; panel <= 4; panel++)
                {
                    Make("HelpPanelGui/InfoPanel/Page_" + page + "/Panel" + panel + "/Text");
                }
            }
            foreach (var path in new[] { "OkButton", "SoundSlider/Button", "MusicSlider/Button", "SoundCaption", "MusicCaption", "CaptionFrame/Caption" })
            {
                Make("SettingsPanelGui/Panel/" + path);
            }
            foreach (var checkbox in new[] { "FullscreenCheckbox", "CustomCursorCheckbox" })
            {
                Make("SettingsPanelGui/Panel/" + checkbox + "/DotFrame/DotIcon");
                Make("SettingsPanelGui/Panel/" + checkbox + "/Text");
            }
            foreach (var button in new[] { "DifficultyButton", "InstructionButton", "MainMenuButton", "BackButton" })
            {
                Make("SettingsPanelGui/Panel/" + button + "/Text");
            }
            // The music slider lies below the sound slider, so their knobs do not overlap.
            Get("SettingsPanelGui/Panel/MusicSlider").transform.localPosition = new Vector3(0, -200, 0);
        }

        /// <summary>
        /// The prefabs the state machine makes dialogues and tooltips from, given their children.
        /// </summary>
        public static void BuildPanelPrefabs()
        {
            var dialoguePanel = Resources.Load<GameObject>("Gui/DialoguePanelPref");
            foreach (var path in new[] { "MainPanel/OkButton", "MainPanel/CancelButton", "MainPanel/Caption" })
            {
                Make(path, dialoguePanel);
            }
            Make("Text", Resources.Load<GameObject>("Gui/TooltipPanelGui"));
        }
    }
}
