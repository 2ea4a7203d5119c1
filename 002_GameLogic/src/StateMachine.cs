/*
 * Drives the game's screens as a phase machine that OnUpdate advances each frame. InitState queues
 * the first state. Each Set…State method queues a constructor, GUI button visibility and scene
 * names, starts the current state's black panel and calls its OnExit. OnUpdate then waits for that
 * panel to finish, loads the scene plus an optional additive background scene, and polls until the
 * active scene matches. Only then does it construct and enter the new state, so a state is always
 * built in its own scene. It also updates the shared managers and holds at most one dialogue,
 * message and tooltip panel each.
 */
using DataBaseLib;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;

namespace GameLogic
{
    public class StateMachine : IStateMachine, IStateMachineShowDialoguePanel, IStateMachineShowTooltipPanel, IStateMachineSwitcher
    {
        /// <summary>
        /// Creation is deferred so the next state is built only after its scene is active. The
        /// constructor is also kept for rebuilding the state after a cheat.
        /// </summary>
        private delegate State StateConstructor();

        /// <summary>
        /// A transition runs WaitingForBlackZtm, NeedLoadScene, WaitingForLoadScene,
        /// NeedConstructAndEnterState, then ProcessState. NotInited has no handler in OnUpdate, so
        /// updating before InitState throws.
        /// </summary>
        public enum StateMachinePhase
        {
            NotInited,
            NeedConstructAndEnterState,
            ProcessState,
            WaitingForBlackZtm,
            NeedLoadScene,
            WaitingForLoadScene,
        }

        public string ErrorLog = null;
        public StateMachineData StateMachineData;

        // SetState
        private string SceneToLoad = null;
        /// <summary>
        /// Optional background scene, loaded additively after SceneToLoad. When it is null, no
        /// extra scene is loaded.
        /// </summary>
        private string SceneToMerge;

        public StateMachinePhase Phase = StateMachinePhase.NotInited;

        /// <summary>
        /// Null until the first ConstructAndEnterState. SetState dereferences it, so no Set…State
        /// call may come before the first state has been entered.
        /// </summary>
        private State State = null;
        /// <summary>
        /// Button visibility of the entered state. Before the first state it is the default struct
        /// with all buttons hidden, and the first entry compares against that.
        /// </summary>
        private StateVisibleGui StateVisibleGui;

        /// <summary>
        /// Set by InitState or SetState, then consumed and cleared by ConstructAndEnterState.
        /// </summary>
        private StateConstructor NextStateConstructor = null;
        /// <summary>
        /// Constructor of the entered state, which OnGui reuses to rebuild the state after a cheat.
        /// </summary>
        private StateConstructor CurrentStateConstructor;
        private StateVisibleGui NextStateVisibleGui;

        /// <summary>
        /// At most one panel of each kind exists. OnUpdate drops the reference once the panel
        /// object has vanished or finished hiding.
        /// </summary>
        private DialoguePanelGui DialoguePanelGui;
        private MessagePanelGui MessagePanelGui;
        private TooltipPanelGui TooltipPanelGui;

        private bool ExecuteUpdate = true;

        /// <summary>
        /// Builds all shared data and managers first, then logs a localized text at the Test level.
        /// </summary>
        public StateMachine()
        {
            StateMachineData = new StateMachineData();
            StateMachineData.LogMessager.Log(LogMessageType.Test, StateMachineData.DataBase.GetLocalizedText(LocalizedTextType.ErrorMessage_orEditLevelCanceled));
        }

        /// <summary>
        /// True from InitState on; Phase is never set back to NotInited here.
        /// </summary>
        public bool Inited
        {
            get { return this.Phase != StateMachinePhase.NotInited; }
        }

        /// <summary>
        /// Loads additional database content from the configured path with the selected resource
        /// loader.
        /// </summary>
        public void LoadOtherDataBase()
        {
            StateMachineData.DataBase.LoadOther(StateMachineData.ApplicationConfig.DataBasePath, StateMachineData.ResourceLoader);
        }

        /// <summary>
        /// Queues the initial state without SetState, since there is no current state to exit or
        /// fade yet. The state is constructed on the next OnUpdate. A second call throws.
        /// </summary>
        public void InitState()
        {
            if (Phase != StateMachinePhase.NotInited)
            {
                throw new Exception("StateMachine already inited");
            }

            StateMachineData.LogMessager.LogFrame(LogMessageType.StateMachine, "Init nextStateConstructor");

            this.Phase = StateMachinePhase.NeedConstructAndEnterState;

            this.NextStateConstructor = () => new InitState(StateMachineData, this);
            // All buttons start hidden, so the first entered state gets Show for the buttons it
            // displays and Hide for the rest.
            this.NextStateVisibleGui = new StateVisibleGui(false, false, false);
        }

        public void SetTestMenuState()
        {
            SetState( 
                () => new TestMenuState(StateMachineData, this),
                new StateVisibleGui(false, false, false),
                "testMenuState");
        }

        public void SetEditorState()
        {
            SetState(
                () => new EditorState(StateMachineData, this),
                new StateVisibleGui(false, false, false),
                "editorState");
        }

        public void SetEditorState(LevelPair levelPair)
        {
            SetState(
                () => new EditorState(levelPair, StateMachineData, this),
                new StateVisibleGui(false, false, false),
                "editorState");
        }

        public void SetMosaicState(LevelPair levelPair, string backgroundScene, bool autoComplete, bool fromEditor)
        {
            SetState(
                () => new MosaicState(levelPair, autoComplete, fromEditor, StateMachineData, this),
                new StateVisibleGui(false, false, false),
                "mosaicState", backgroundScene);
        }

        /// <summary>
        /// On mobile the main menu shows no close button; on other platforms it shows one.
        /// </summary>
        public void SetMainMenuState(string backgroundScene)
        {
           if (PlatformHelper.IsMobile())
            {
                SetState(
                    () => new MainMenuState(StateMachineData, this),
                    new StateVisibleGui(false, false, false),
                    "mainMenuState", backgroundScene);
            }
            else
            {
                SetState(
                    () => new MainMenuState(StateMachineData, this),
                    new StateVisibleGui(true, false, false),
                    "mainMenuState", backgroundScene);
            }
        }

        /// <summary>
        /// Arrow visibility is computed from the profile when this is called, not when the state is
        /// entered.
        /// </summary>
        public void SetLevelMenuState(string backgroundScene)
        {
            SetState(
                () => new LevelMenuState(StateMachineData, this),
                new StateVisibleGui(
                    true, 
                    GameplayHelper.LevelMenuLeftArrowButtonVisible(StateMachineData.ProfileManager),
                    GameplayHelper.LevelMenuRightArrowButtonVisible(StateMachineData.ProfileManager)),
                "levelMenuState", backgroundScene);
        }

        public void SetPuzzleState(LevelNumber levelNumber, StartSettings startSettings, string backgroundScene)
        {
            SetState(
                () => new PuzzleState(levelNumber, startSettings, StateMachineData, this),
            new StateVisibleGui(true, false, false),
                "puzzleState", backgroundScene);
        }

        /// <summary>
        /// Store and paywall use a fixed background scene instead of taking one from the caller.
        /// </summary>
        public void SetStoreState()
        {
            SetState(
                () => new StoreState(StateMachineData, this),
                new StateVisibleGui(true, false, false),
                "storeState", "mosaicBackground_prizes");
        }

        public void SetSplashScreenState()
        {
            SetState(
                () => new SplashScreenState(StateMachineData, this),
                new StateVisibleGui(false, false, false),
                "splashScreenState");
        }

        public void SetPaywallState()
        {
            SetState(
                () => new PaywallState(StateMachineData, this),
                new StateVisibleGui(true, false, false),
                "paywallState", "mosaicBackground00");
        }

        /// <summary>
        /// Overwrites any transition already pending and moves straight to WaitingForBlackZtm. The
        /// old state stays current until the new one is constructed. The exit flags mark only
        /// buttons visible now and hidden next. Example: from (true, false, false) to (true, true,
        /// false) passes (false, false, false), since the close button stays and the left arrow is
        /// appearing.
        /// </summary>
        private void SetState(StateConstructor nextStateConstructor, StateVisibleGui nextStateVisibleGui, string sceneToLoad, string sceneToMerge = null)
        {
            StateMachineData.LogMessager.Log(LogMessageType.StateMachine, "SetState with sceneToLoad");

            this.NextStateConstructor = nextStateConstructor;
            this.NextStateVisibleGui = nextStateVisibleGui;
            this.SceneToLoad = sceneToLoad;
            this.SceneToMerge = sceneToMerge;

            this.Phase = StateMachinePhase.WaitingForBlackZtm;

            // Starts the black panel's show, and WaitingForBlackZtm waits for it to finish before
            // the scene changes. A state without a black panel skips the wait.
            BlackZtmlPanelGui blackZtm = State.GetBlackZtmlPanelGui();
            if (blackZtm != null)
            {
                blackZtm.Show();
            }
            
            bool closeButton = StateVisibleGui.CloseButton && nextStateVisibleGui.CloseButton == false;
            bool leftArrowButton = StateVisibleGui.LeftArrowButton && nextStateVisibleGui.LeftArrowButton == false;
            bool rightArrowButton = StateVisibleGui.RightArrowButton && nextStateVisibleGui.RightArrowButton == false;
            this.State.OnExit(closeButton, leftArrowButton, rightArrowButton);
        }

        /// <summary>
        /// Only a processing state draws GUI, so nothing is drawn during a transition.
        /// </summary>
        public void OnGui()
        {
            if (Phase == StateMachinePhase.ProcessState)
            {
                State.OnGui();
                // A cheat that changed what the state shows, and started no other state, has the
                // state entered again as its Set…State entered it.
                if (StateMachineData.CheatManager.OnGui(State) && Phase == StateMachinePhase.ProcessState)
                {
                    SetState(CurrentStateConstructor, StateVisibleGui, SceneToLoad, SceneToMerge);
                }
            }
        }

        /// <summary>
        /// Per-frame order: focus frame start, logger, cheats, sound and cursor, then the three
        /// panels, then the phase handlers, then focus frame end.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            StateMachineData.FocusManager.OnFrameStart();

            StateMachineData.LogMessager.OnUpdate();

            StateMachineData.CheatManager.OnUpdate(elapse);
            StateMachineData.SoundManager.OnUpdate(elapse);
            StateMachineData.CursorManager.OnUpdate(elapse);

            // DoesNotExist catches a panel whose object was destroyed elsewhere. The reference is
            // dropped without calling Destroy.
            if (DialoguePanelGui != null && DialoguePanelGui.DoesNotExist())
            {
                DialoguePanelGui = null;
            }

            if (DialoguePanelGui != null)
            {
                DialoguePanelGui.OnUpdate(elapse);

                // A panel that has finished hiding is destroyed and cleared. This lets
                // ShowDialoguePanel create a new one instead of throwing.
                if (DialoguePanelGui.Hidden())
                {
                    DialoguePanelGui.Destroy();
                    DialoguePanelGui = null;
                }
            }

            if (MessagePanelGui != null && MessagePanelGui.DoesNotExist())
            {
                MessagePanelGui = null;
            }

            if (MessagePanelGui != null)
            {
                MessagePanelGui.OnUpdate(elapse);

                if (MessagePanelGui.Hidden())
                {
                    MessagePanelGui.Destroy();
                    MessagePanelGui = null;
                }
            }

            if (TooltipPanelGui != null && TooltipPanelGui.DoesNotExist())
            {
                TooltipPanelGui = null;
            }

            if (TooltipPanelGui != null)
            {
                TooltipPanelGui.OnUpdate(elapse);

                if (TooltipPanelGui.Hidden())
                {
                    TooltipPanelGui.Destroy();
                    TooltipPanelGui = null;
                }
            }
            
            if (State != null)
            {
                StateMachineData.LogMessager.LogFrame(LogMessageType.StateMachine, "Unlocked nextStateConstructor", State.Name);
            }

            // Handlers return true when they switched to a phase that should run in the same
            // frame. Example: once the active scene matches, WaitingForLoadScene returns true and
            // ConstructAndEnterState runs at once. LoadScene and ConstructAndEnterState return
            // false, which ends the loop.
            bool repeat = false;
            do
            {
                switch (this.Phase)
                {
                    case StateMachinePhase.NeedConstructAndEnterState:
                        repeat = ConstructAndEnterState();
                        break;
                    case StateMachinePhase.ProcessState:
                        repeat = ProcessState(elapse);
                        break;
                    case StateMachinePhase.WaitingForBlackZtm:
                        repeat = WaitingForBlackZtm(elapse);
                        break;
                    case StateMachinePhase.NeedLoadScene:
                        repeat = LoadScene();
                        break;
                    case StateMachinePhase.WaitingForLoadScene:
                        repeat = WaitingForLoadScene();
                        break;
                    default:
                        throw new ImpossibleHappenException();
                }
            }
            while (repeat);

            StateMachineData.FocusManager.OnFrameEnd();
        }

        /// <summary>
        /// Clears the pending constructor before invoking it and remembers it for cheat re-entry.
        /// Phase is set to ProcessState before OnEnter, so a SetState called during entry is not
        /// overwritten. It returns false, so the new state's first update with real elapsed time
        /// happens on the next frame.
        /// </summary>
        private bool ConstructAndEnterState()
        {
            StateMachineData.LogMessager.Log(LogMessageType.StateMachine, "Construct nextStateConstructor");

            StateConstructor nextStateConstructor = this.NextStateConstructor;
            StateVisibleGui oldStateVisibleGui = this.StateVisibleGui;

            this.NextStateConstructor = null;
            State = nextStateConstructor();
            CurrentStateConstructor = nextStateConstructor;
            StateVisibleGui = this.NextStateVisibleGui;

            StateMachineData.LogMessager.Log(LogMessageType.StateMachine, "Enter nextStateConstructor", State.Name);

            Phase = StateMachinePhase.ProcessState;

            // Compares the previous state's button visibility with the new state's to choose each
            // button's animation.
            AnimationTriggerType closeButton = GetButtonAnimation(oldStateVisibleGui.CloseButton, StateVisibleGui.CloseButton);
            AnimationTriggerType leftArrowButton = GetButtonAnimation(oldStateVisibleGui.LeftArrowButton, StateVisibleGui.LeftArrowButton);
            AnimationTriggerType rightArrowButton = GetButtonAnimation(oldStateVisibleGui.RightArrowButton, StateVisibleGui.RightArrowButton);
            this.State.OnEnter(closeButton, leftArrowButton, rightArrowButton);
            
            StateMachineData.CursorManager.OnEnter();

            // If the music type is the same as before, the current track keeps playing.
            StateMachineData.SoundManager.PlayMusic(State.GetMusicType());

            // to prevent ugly animation!
            State.OnUpdate(0);

            BlackZtmlPanelGui blackZtm = State.GetBlackZtmlPanelGui();
            if (blackZtm != null)
            {
                blackZtm.OnUpdate(0);
            }

            return false;
        }

        /// <summary>
        /// Visible in both states shows instantly, and newly visible animates in. A button hidden
        /// in the new state gets Hide even if it was already hidden.
        /// </summary>
        private static AnimationTriggerType GetButtonAnimation(bool oldVisible, bool newVisible)
        {
            if (newVisible)
            {
                if (oldVisible)
                {
                    return AnimationTriggerType.ShowInstantly;
                }
                return AnimationTriggerType.Show;
            }
            else
            {
                return AnimationTriggerType.Hide;
            }
        }

        /// <summary>
        /// Throws when no state exists, since this phase is only reached through
        /// ConstructAndEnterState.
        /// </summary>
        private bool ProcessState(float elapse)
        {
            if (State == null)
            {
                throw new Exception("State == null");
            }

            if (ExecuteUpdate)
            {
                State.OnUpdate(elapse);

                BlackZtmlPanelGui blackZtm = State.GetBlackZtmlPanelGui();
                if (blackZtm != null)
                {
                    blackZtm.OnUpdate(elapse);
                }
            }
            
            return false;
        }

        /// <summary>
        /// Matches SceneToLoad given as a bare name, a path ending in the name, or a name with the
        /// .unity extension. While the active scene differs, the machine stays here each frame and
        /// updates no state.
        /// </summary>
        private bool WaitingForLoadScene()
        {
            if (SceneToLoad.EndsWith(SceneManager.GetActiveScene().name) || SceneToLoad.EndsWith(SceneManager.GetActiveScene().name + ".unity"))
            {
                Phase = StateMachinePhase.NeedConstructAndEnterState;
                
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Keeps animating the black panel. Once the panel reports it is shown, or if the state has
        /// none, it moves to NeedLoadScene and returns true so the load starts in the same frame.
        /// </summary>
        private bool WaitingForBlackZtm(float elapse)
        {
            BlackZtmlPanelGui blackZtm = State.GetBlackZtmlPanelGui();
            if (blackZtm != null)
            {
                blackZtm.OnUpdate(elapse);
            }

            if (blackZtm == null || blackZtm.Showed())
            {
                Phase = StateMachinePhase.NeedLoadScene;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads the main scene in single mode, which replaces the current scenes, then adds the
        /// background scene additively. Returns false because the switch is observed on later
        /// frames by WaitingForLoadScene.
        /// </summary>
        private bool LoadScene()
        {
            SceneManager.LoadScene(SceneToLoad);
            
            if (SceneToMerge != null)
            {
                SceneManager.LoadScene(SceneToMerge, LoadSceneMode.Additive);
            }

            Phase = StateMachinePhase.WaitingForLoadScene;

            return false;
        }

        public void OnDestroy()
        {
        }

        /// <summary>
        /// Lets the current state react to quitting before the logger handles its own quit.
        /// </summary>
        public void OnApplicationQuit()
        {
            if (State != null)
            {
                State.OnApplicationQuit();
            }

            StateMachineData.LogMessager.OnApplicationQuit();
        }

        public void ExitGame()
        {
            Application.Quit();
        }

        #region IStateMachineShowDialoguePanel implementation

        /// <summary>
        /// Throws if a dialogue panel still exists, including one that is still hiding. The panel
        /// is created on the object named Canvas or, failing that, MosaicCanvasPref.
        /// </summary>
        public void ShowDialoguePanel(string text, Action onOk, Action onCancel)
        {
            if (DialoguePanelGui != null)
            {
                throw new Exception("DialoguePanelGui already exist");
            }

            GameObject Canvas = GameObject.Find("Canvas");
            if (Canvas == null)
                Canvas = GameObject.Find("MosaicCanvasPref");
            DialoguePanelGui = DialoguePanelGui.Create(this, Canvas);
            DialoguePanelGui.SetListener(onOk, onCancel);

            DialoguePanelGui.SetText(text);
        }

        public void ShowDialoguePanel(string text, Action onOk)
        {
            this.ShowDialoguePanel(text, onOk, null);
        }

        /// <summary>
        /// Follows the same one-at-a-time rule as the dialogue panel, using its own slot.
        /// </summary>
        public void ShowMessagePanel(string text, MessagePanelGui.PanelSize size, Action onClose)
        {
            if (MessagePanelGui != null)
            {
                throw new Exception("MessagePanelGui already exist");
            }

            GameObject Canvas = GameObject.Find("Canvas");
            if (Canvas == null)
                Canvas = GameObject.Find("MosaicCanvasPref");
            MessagePanelGui = MessagePanelGui.Create(size, Canvas);
            MessagePanelGui.SetText(text);
            MessagePanelGui.SetOnCloseAction(onClose);
        }

        public void ShowMessagePanel(string text, MessagePanelGui.PanelSize size)
        {
            this.ShowMessagePanel(text, size, null);
        }
        #endregion

        #region IStateMachineShowTooltipPanel implementation

        public void ShowTooltipPanel(LocalizedTextType text, XVector2<RealScreenSpace> position)
        {
            ShowTooltipPanel(StateMachineData.GetLocalizedText(text), position);
        }

        /// <summary>
        /// Unlike dialogues, an existing tooltip is reused, so repeated calls only update its text
        /// and position.
        /// </summary>
        public void ShowTooltipPanel(string text, XVector2<RealScreenSpace> position)
        {
            if (TooltipPanelGui == null)
            {
                GameObject Canvas = GameObject.Find("Canvas");
                if (Canvas == null)
                    Canvas = GameObject.Find("MosaicCanvasPref");
                TooltipPanelGui = TooltipPanelGui.Create(Canvas);
            }

            TooltipPanelGui.Show(text, position);
        }

        /// <summary>
        /// Only starts hiding; OnUpdate destroys the panel once it reports hidden.
        /// </summary>
        public void HideTooltipPanel()
        {
            if (TooltipPanelGui != null)
            {
                TooltipPanelGui.Hide();
            }
        }
        #endregion

        /// <summary>
        /// Only the dialogue and message panels take focus away from the state; a tooltip does not.
        /// </summary>
        public bool IsStateFocused()
        {
            return DialoguePanelGui == null && MessagePanelGui == null;
        }
    }

    /// <summary>
    /// Which shared GUI buttons a state shows. The default value has all three hidden.
    /// </summary>
    public struct StateVisibleGui
    {
        public readonly bool CloseButton;
        public readonly bool LeftArrowButton;
        public readonly bool RightArrowButton;

        public StateVisibleGui(bool closeButton, bool leftArrowButton, bool rightArrowButton)
        {
            CloseButton = closeButton;
            LeftArrowButton = leftArrowButton;
            RightArrowButton = rightArrowButton;
        }
    }
}
