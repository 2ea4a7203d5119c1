/*
 * Turns the level menu's effect processes into renders, and lets those renders reach the menu
 * panels, the page-dot refresh and localized message panels. GetFxProcessRender picks a render by
 * the process's runtime type and passes this controller in. Each render then works through this
 * controller. The panels are set once in the constructor. The delegate, localizer and state
 * machine are kept for the forwarding methods.
 */
using System;
using DataBaseLib;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Plays the level menu's effects on its panels.
    /// </summary>
    public class LevelMenuFxController : FxController, ILevelMenuFxController
    {
        private readonly Action<bool> RefreshPageDotAction;
        private readonly ILocalizer Localizer;
        private readonly IStateMachine StateMachine;

        public LevelMenuFxController(LevelBoxContainerGui levelBoxContainerGui, LevelArrowPanelGui levelArrowPanelGui, AchievementPanelGui achievementPanelGui,
            Action<bool> refreshPageDot, ILocalizer localizer, IStateMachine stateMachine)
        {
            LevelBoxContainerGui = levelBoxContainerGui;
            LevelArrowPanelGui = levelArrowPanelGui;
            AchievementPanelGui = achievementPanelGui;
            RefreshPageDotAction = refreshPageDot;
            Localizer = localizer;
            StateMachine = stateMachine;
        }

        public LevelBoxContainerGui LevelBoxContainerGui { get; private set; }

        public LevelArrowPanelGui LevelArrowPanelGui { get; private set; }

        public AchievementPanelGui AchievementPanelGui { get; private set; }

        public override FxProcessRender GetFxProcessRender(FxProcess fxProcess)
        {
            // The checks run in order and the first matching type wins, so a process type deriving
            // from one listed earlier would get that earlier render.
            if (fxProcess is SetSublevelStateFxProcess)
            {
                return new SetSublevelStateFxProcessRender(this, fxProcess as SetSublevelStateFxProcess);
            }
            if (fxProcess is ShowLentaFxProcess)
            {
                return new ShowLentaFxProcessRender(this, fxProcess as ShowLentaFxProcess);
            }
            if (fxProcess is UnlockRightArrowFxProcess)
            {
                return new UnlockRightArrowFxProcessRender(this, fxProcess as UnlockRightArrowFxProcess);
            }
            if (fxProcess is ShowAchievementFxProcess)
            {
                return new ShowAchievementFxProcessRender(this, fxProcess as ShowAchievementFxProcess);
            }
            if (fxProcess is ShowMainLevelsCompleteFxProcess)
            {
                return new ShowMainLevelsCompleteFxProcessRender(this, fxProcess as ShowMainLevelsCompleteFxProcess);
            }
            // Any other process type is an error carrying the type's name, not a silent no-op.
            throw new Exception(string.Format("Unknown stateFxProcess {0}", fxProcess.GetType().Name.Envelope()));
        }

        public void RefreshPageDot(bool skipProcess)
        {
            // The page-dot logic lives in the delegate supplied by the creator; this only forwards
            // skipProcess to it.
            RefreshPageDotAction(skipProcess);
        }

        public void ShowMessage(LocalizedTextType text, MessagePanelGui.PanelSize size)
        {
            // The text is localized first, then shown at the given size through the state
            // machine's message panel.
            StateMachine.ShowMessagePanel(Localizer.GetLocalizedText(text), size);
        }
    }
}
