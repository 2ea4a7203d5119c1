/*
 * UI tests for the start sequence, the splash screen and the main menu, all run frame by frame
 * through PlayerLoop. Helpers type into input fields, click objects found by their hierarchy path,
 * drag slider knobs with simulated mouse input, and find the dialogue panel by its clone name.
 * EnterWithProfile enters the menu, builds the panel prefabs and accepts a profile name, and it is
 * also used as the starting point for the mosaic tests. Each test then drives one flow (profile
 * creation, settings, help pages, dialogues, tooltips, store, developer cheats) and checks both
 * the UI objects and the data managers in Game.Data.
 */
using System.Collections.Generic;
using System.Linq;
using DataBaseLib;
using GameLogic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;
using Xunit;

namespace Tests
{
    public class MainMenuTests
    {
        const string NameRequestPanel = "ProfilePanelGui/NameRequestPanel/";
        const string MainProfilePanel = "ProfilePanelGui/MainProfilePanel/";

        static void Frames(int count)
        {
            // Every wait in these tests is a whole number of frames, and the UI only reacts when
            // frames run.
            PlayerLoop.RunFrames(count);
        }

        static void TypeName(string name)
        {
            // The text is set directly on the InputField component, without simulating keystrokes.
            Game.Get(NameRequestPanel + "NameInputField").GetComponent<InputField>().text = name;
            // One frame runs so the panel can pick up the new text before the OK button is
            // clicked.
            Frames(1);
        }

        internal static void EnterWithProfile(string name)
        {
            Game.EnterMainMenu();
            // The panel prefabs must exist before the name panel can be used.
            Game.BuildPanelPrefabs();
            TypeName(name);
            Game.Click(NameRequestPanel + "NameOkButton");
            // Thirty frames give the name panel time to close and the main panel time to appear
            // before the caller continues.
            Frames(30);
        }

        /// <summary>
        /// The panel the state machine made from the prefab, once it is shown.
        /// </summary>
        static GameObject DialogueButton(string button)
        {
            // The panel is created by the state machine, so a frame must run before the clone can
            // be found by name.
            Frames(1);
            return GameObject.Find("DialoguePanelPref(Clone)").GetChild("MainPanel").GetChild(button);
        }

        /// <summary>
        /// The text of the type's own row in the shipped table; throws when it has none.
        /// </summary>
        static string TableText(LocalizedTextType type)
        {
            // Single throws when the table has no row of this type and also when it has more than
            // one, so a duplicated type fails the test instead of passing silently.
            return Game.Data.DataBase.LocalizedTextTable.Values.Single(row => row.LocalizedTextType == type).GetText();
        }

        static void Drag(GameObject knob, float toX)
        {
            var from = knob.transform.position;
            // The button is pressed at the knob's own position so the press lands on the knob.
            Input.mousePosition = from;
            Input.SetMouseButton(0, true);
            Frames(1);
            // Only x changes, so the drag stays along the slider's axis.
            Input.mousePosition = new Vector3(toX, from.y, 0);
            // Two frames are run while the button is held, so the move is seen before the release.
            Frames(2);
            Input.SetMouseButton(0, false);
            Frames(1);
            // The pointer is parked far off screen so that later frames do not hover over or hit
            // any UI object.
            Input.mousePosition = new Vector3(-1000, -1000, 0);
        }

        [Fact]
        public void TheStartLoadsTheDataEntersInitSetsTheResolutionAndLoadsTheSplashScene()
        {
            Game.Start();
            // The display is 1920x1080, and 800x600 is set just before the first frame. The
            // assertion below expects the start to switch to the display's full size in full
            // screen.
            Display.main.systemWidth = 1920;
            Display.main.systemHeight = 1080;
            Screen.resolutions = new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
            Screen.SetResolution(800, 600, true);

            Frames(1);
            Assert.NotEmpty(Game.Data.LevelDataBase.LevelList);
            Assert.Equal("Heart", Game.Data.LevelDataBase.Get(Game.Data.LevelDataBase.LevelList[0]).LevelName);
            // After one frame the state machine waits on the black Ztm fade.
            Assert.Equal(StateMachine.StateMachinePhase.WaitingForBlackZtm, MainMono._stateMachine.Phase);
            Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));

            Frames(1);
            // The splash scene only becomes active on the second frame.
            Assert.Equal("splashScreenState", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheSplashShowsItsImageThenGoesOnToTheMainMenu()
        {
            Game.Start();
            Game.RunUntilScene("splashScreenState");
            // Game.Make creates the objects that the splash scene would hold, before its frames
            // run.
            var quad = Game.Make("SplashScreenQuad");
            Game.Make("SplashScreenZtm");
            // After 60 frames the Ztm overlay has fully faded out, with alpha at 0.
            Frames(60);
            Assert.Equal(0f, Game.Get("SplashScreenZtm").GetComponent<CanvasGroup>().alpha);
            // The quad is scaled to a 16:9 aspect, checked to three decimal places.
            Assert.Equal(16f / 9f, quad.transform.localScale.x / quad.transform.localScale.y, 3);
            Game.RunUntilScene("mainMenuState");
        }

        [Fact]
        public void TheFirstEntryAsksForAProfileNameAndRefusesAnEmptyOne()
        {
            Game.EnterMainMenu();
            // An empty name field is filled with the default "Player".
            Assert.Equal("Player", Game.Get(NameRequestPanel + "NameInputField").GetComponent<InputField>().text);

            TypeName("");
            Game.Click(NameRequestPanel + "NameOkButton");
            // An empty name creates no profile and turns on the error text, which shows the
            // EmptyNameError string.
            Assert.Null(Game.Data.ProfileManager.CurrentProfile);
            Assert.True(Game.Get(NameRequestPanel + "ErrorFrame/ErrorText").activeSelf);
            Assert.Equal(Game.Data.GetLocalizedText(LocalizedTextType.EmptyNameError), Game.Get(NameRequestPanel + "ErrorFrame/ErrorText").GetComponent<Text>().text);

            TypeName("Alice");
            Game.Click(NameRequestPanel + "NameOkButton");
            Assert.Equal("Alice", Game.Data.ProfileManager.CurrentProfile.PlayerName);
            Assert.Contains("Alice", Game.Get("GreetingPanel/GreetingText").GetComponent<Text>().text);
        }

        [Fact]
        public void OnAMobileTheCloseButtonStaysHiddenAfterTheFirstProfile()
        {
            // The platform is set to Android. The default name is accepted without typing.
            Game.EnterMainMenu(RuntimePlatform.Android);
            Game.Click(NameRequestPanel + "NameOkButton");
            Frames(30);
            Assert.NotNull(Game.Data.ProfileManager.CurrentProfile);
            var animator = Game.Get("MainTopRightPanelGui").GetComponent<Animator>();
            // After the first profile, neither the show nor the showInstantly flag is set on the
            // top-right panel's animator, so the close button never appears.
            Assert.False(animator.GetBool("show") || animator.GetBool("showInstantly"));
        }

        [Fact]
        public void PlayAsksForTheDifficultyThenGoesToTheLevelMenu()
        {
            EnterWithProfile("Alice");
            Game.Click("MainPanelGui/PlayButton");
            Frames(30);
            Assert.True(Game.Get("DifficultyPanelGui").activeSelf);
            // The OK button stays disabled until a difficulty button has been clicked.
            Assert.False(Game.Get("DifficultyPanelGui/OkButton").GetComponent<Button>().interactable);
            Assert.Equal(TableText(LocalizedTextType.Message_DifficultyWindow), Game.Get("DifficultyPanelGui/CaptionFrame/Caption").GetComponent<Text>().text);

            // The difficulty is chosen first, which enables OK, and OK then saves the choice to
            // the profile.
            Game.Click("DifficultyPanelGui/NormalButton");
            Game.Click("DifficultyPanelGui/OkButton");
            Assert.Equal(GameplayMode.Normal, Game.Data.ProfileManager.CurrentProfile.GameplayMode);
            Game.RunUntilScene("levelMenuState");
        }

        [Fact]
        public void TheStoreButtonGoesToTheStore()
        {
            EnterWithProfile("Alice");
            Game.Click("MainPanelGui/StoreButton");
            Game.RunUntilScene("storeState");
        }

        [Fact]
        public void HelpTurnsItsPagesForwardAndBack()
        {
            EnterWithProfile("Alice");
            Game.Click("MainPanelGui/HelpButton");
            Frames(60);
            // After 60 frames the first page has faded fully in and the second page is still
            // inactive.
            Assert.Equal(1f, Game.Get("HelpPanelGui/InfoPanel/Page_1").GetComponent<CanvasGroup>().alpha);
            Assert.False(Game.Get("HelpPanelGui/InfoPanel/Page_2").activeSelf);
            Assert.Equal(TableText(LocalizedTextType.Help_Step1_1), Game.Get("HelpPanelGui/InfoPanel/Page_1/Panel1/Text").GetComponent<Text>().text);

            Game.Click("HelpPanelGui/RightPanel/RightButton");
            Frames(60);
            // Turning the page fades the new page in and deactivates the old one.
            Assert.Equal(1f, Game.Get("HelpPanelGui/InfoPanel/Page_2").GetComponent<CanvasGroup>().alpha);
            Assert.False(Game.Get("HelpPanelGui/InfoPanel/Page_1").activeSelf);

            Game.Click("HelpPanelGui/LeftPanel/LeftButton");
            Frames(60);
            Assert.True(Game.Get("HelpPanelGui/InfoPanel/Page_1").activeSelf);
            Assert.False(Game.Get("HelpPanelGui/InfoPanel/Page_2").activeSelf);

            Game.Click("HelpPanelGui/InfoPanel/OkButton");
            Frames(60);
            // OK deactivates the whole info panel.
            Assert.False(Game.Get("HelpPanelGui/InfoPanel").activeSelf);
        }

        [Fact]
        public void SettingsSetTheVolumesFullScreenAndCursorAndKeepThem()
        {
            EnterWithProfile("Alice");
            Game.Click("MainPanelGui/SettingsButton");
            Frames(30);

            var soundKnob = Game.Get("SettingsPanelGui/Panel/SoundSlider/Button");
            // The sound knob starts at x 910, the position where this test expects it.
            Assert.Equal(910f, soundKnob.transform.position.x);
            Drag(soundKnob, 500);
            // The two drags are expected to set the sound volume to 0.5 and the music volume to
            // 0.1.
            Drag(Game.Get("SettingsPanelGui/Panel/MusicSlider/Button"), 172);
            Assert.Equal(0.5f, Game.Data.SettingsManager.SoundVolume.Value, 3);
            Assert.Equal(0.1f, Game.Data.SettingsManager.MusicVolume.Value, 3);
            // The SoundManager's AudioSource follows the music volume, not the sound volume.
            Assert.Equal(0.1f, GameObject.Find("SoundManager").GetComponent<AudioSource>().volume, 3);

            // The custom cursor is on at first, and clicking its checkbox clears the cursor
            // texture.
            Assert.NotNull(Cursor.CurrentTexture);
            Game.Click("SettingsPanelGui/Panel/CustomCursorCheckbox");
            Assert.Null(Cursor.CurrentTexture);
            Game.Click("SettingsPanelGui/Panel/FullscreenCheckbox");
            Assert.False(Screen.fullScreen);

            Game.Click("SettingsPanelGui/Panel/OkButton");
            Frames(30);
            Assert.False(Game.Get("SettingsPanelGui").activeSelf);

            // After the prefs are reloaded, a new SettingsManager must read back the saved values.
            // The volumes are rounded to three decimals before they are compared.
            Game.ReloadPlayerPrefs();
            var settings = new SettingsManager();
            Assert.Equal((0.5f, 0.1f, false), ((float)System.Math.Round(settings.SoundVolume.Value, 3), (float)System.Math.Round(settings.MusicVolume.Value, 3), settings.UseCustomCursor.Value));
        }

        [Fact]
        public void ProfilesAreCreatedSelectedAndDeleted()
        {
            EnterWithProfile("Alice");
            Game.Click("MainPanelGui/ProfileButton");
            Frames(30);
            Game.Click(MainProfilePanel + "CreateButton");
            Frames(30);
            TypeName("Bob");
            Game.Click(NameRequestPanel + "NameOkButton");
            Frames(30);
            // The new profile takes slot 1 and becomes the current profile.
            Assert.Equal(1, Game.Data.SettingsManager.CurrentProfileIndex.Value);
            Assert.Equal("Bob", Game.Get(MainProfilePanel + "ProfileButton_1/Text").GetComponent<Text>().text);

            Game.Click("MainPanelGui/ProfileButton");
            Frames(30);
            Game.Click(MainProfilePanel + "ProfileButton_0");
            Assert.Equal("Alice", Game.Data.ProfileManager.CurrentProfile.PlayerName);

            // Removing a profile asks for confirmation first, and only the dialogue's OK button
            // deletes it.
            Game.Click(MainProfilePanel + "RemoveButton");
            Game.Click(DialogueButton("OkButton"));
            // The deleted slot is left undefined instead of being compacted: Bob stays in slot 1
            // and becomes the current profile.
            Assert.True(Game.Data.ProfileManager.ProfileRecord[new Index1<ProfileSet>(0)].IsUndef());
            Assert.Equal("Bob", Game.Data.ProfileManager.CurrentProfile.PlayerName);
            Assert.False(Game.Get(MainProfilePanel + "ProfileButton_0").activeSelf);
        }

        [Fact]
        public void CloseAsksBeforeQuitting()
        {
            EnterWithProfile("Alice");
            Game.Click("MainTopRightPanelGui/CloseButton");
            // Cancel closes the dialogue without asking to quit.
            Game.Click(DialogueButton("CancelButton"));
            Frames(60);
            Assert.False(PlayerLoop.QuitRequested);

            Game.Click("MainTopRightPanelGui/CloseButton");
            Game.Click(DialogueButton("OkButton"));
            // OK asks to quit.
            Assert.True(PlayerLoop.QuitRequested);
            Game.Reset();
        }

        [Fact]
        public void TheAttentionIconShowsWhenTheStoreHasSomethingAffordable()
        {
            EnterWithProfile("Alice");
            var attentionIcon = Game.Get("MainPanelGui/StoreButton/AttentionIcon");
            // A new profile cannot afford anything in the store, so the icon is hidden.
            Assert.False(attentionIcon.activeSelf);

            // The sublevel is completed directly through the ProfileManager, which bypasses the
            // UI.
            Game.Data.ProfileManager.CompleteSublevel(new LevelNumber(new Index1<LevelSet>(1), new Index1<SublevelSet>(1)), 3);
            Game.Click("MainPanelGui/ProfileButton");
            Frames(30);
            // The icon only changes after the profile is picked again from the profile panel.
            Game.Click(MainProfilePanel + "ProfileButton_0");
            Assert.True(attentionIcon.activeSelf);
        }

        [Fact]
        public void TheDialogueCallsEachActionOnceAndGoesAway()
        {
            EnterWithProfile("Alice");
            int ok = 0;
            int cancel = 0;
            // Each action only counts its calls, so the final totals show how many times each one
            // ran.
            MainMono._stateMachine.ShowDialoguePanel("Sure?", () => ok++, () => cancel++);
            Assert.Equal("Sure?", DialogueButton("Caption").GetComponent<Text>().text);
            Game.Click(DialogueButton("OkButton"));
            Frames(60);
            // After OK the panel is destroyed, not just hidden.
            Assert.Null(GameObject.Find("DialoguePanelPref(Clone)"));

            MainMono._stateMachine.ShowDialoguePanel("Sure?", () => ok++, () => cancel++);
            Game.Click(DialogueButton("CancelButton"));
            Frames(60);
            // Each action ran exactly once: OK in the first dialogue and Cancel in the second.
            Assert.Equal((1, 1), (ok, cancel));
            Assert.Null(GameObject.Find("DialoguePanelPref(Clone)"));
        }

        [Fact]
        public void TheTooltipShowsMovesAndHides()
        {
            EnterWithProfile("Alice");
            // The tooltip calls are made through the IStateMachineShowTooltipPanel interface.
            IStateMachineShowTooltipPanel stateMachine = MainMono._stateMachine;
            // The first call takes a text type and resolves it through GetLocalizedText. The
            // second call passes a plain string.
            stateMachine.ShowTooltipPanel(LocalizedTextType.Levels, new XVector2<RealScreenSpace>(300, 200));
            Frames(30);
            var tooltip = GameObject.Find("TooltipPanelGui(Clone)");
            Assert.Equal(Game.Data.GetLocalizedText(LocalizedTextType.Levels), tooltip.GetChild("Text").GetComponent<Text>().text);
            Assert.Equal(1f, tooltip.GetComponent<CanvasGroup>().alpha);
            var position = tooltip.transform.position;

            stateMachine.ShowTooltipPanel("Elsewhere", new XVector2<RealScreenSpace>(300, 500));
            Frames(30);
            // A second show reuses the same tooltip object instead of creating another one.
            Assert.Same(tooltip, GameObject.Find("TooltipPanelGui(Clone)"));
            // The screen y rose by 300, from 200 to 500, and the tooltip's world y moved by the
            // same 300, within one decimal place.
            Assert.Equal(position.y + 300, tooltip.transform.position.y, 1);

            stateMachine.HideTooltipPanel();
            Frames(30);
            // Hiding the tooltip removes its object.
            Assert.True(tooltip == null);
        }

        [Fact]
        public void ResettingAllProfilesByCheatEntersTheMenuAgainAskingForAProfile()
        {
            EnterWithProfile("Alice");
            Game.SwitchSuperCheats();
            // The cheat menu is driven by queuing the button that GUILayout reports as clicked on
            // the next frame.
            GUILayout.QueueButton("Reset all profiles");
            Frames(1);
            Game.RunUntilScene("mainMenuState");
            // The main menu objects are built again for the re-entered scene, so the name panel
            // can be found.
            Game.BuildMainMenu();
            Frames(30);
            Assert.Null(Game.Data.ProfileManager.CurrentProfile);
            Assert.True(Game.Get(NameRequestPanel + "NameInputField").activeInHierarchy);
            Assert.Equal("Player", Game.Get(NameRequestPanel + "NameInputField").GetComponent<InputField>().text);
        }

        [Fact]
        public void TheDeveloperProfileOffersTheEditorAndResetPurchase()
        {
            // The name "superdevplayer" is the profile for which the test expects the developer
            // buttons.
            EnterWithProfile("superdevplayer");
            Game.Data.SettingsManager.PurchaseUnlockAllLevels.Value = true;
            GUILayout.QueueButton("Reset purchase");
            Frames(1);
            // Reset purchase turns the unlock-all-levels purchase back off.
            Assert.False(Game.Data.SettingsManager.PurchaseUnlockAllLevels.Value);

            GUILayout.QueueButton("Editor");
            Frames(1);
            Game.RunUntilScene("editorState");
        }
    }
}
