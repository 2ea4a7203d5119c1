/*
 * Runs one mosaic level from the first frame to leaving it. Clicks, buttons and bonuses go to
 * LevelProgress, and the changesets it returns decide which cells, waves, shakes and effects the
 * grid manager shows. Before and after each move or bonus, the completed groups and figures are
 * collected and compared, so only the differences are shown. When LevelProgress reports the level
 * complete, ResultTime goes from -1 to 0. From then on OnUpdate runs the timed result instead of
 * play, and clicks and bonuses are ignored until the state machine leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Plays one mosaic level: routes the grid's clicks and buttons to LevelProgress and shows what
    /// each move changed, charges and uses the bonuses, and at the end shows the picture, gives the
    /// stars and leaves. With autoComplete the line solver plays, a move a frame.
    /// </summary>
    public class MosaicController : MosaicGridCanvas.IListener, SettingsPanelGui.IListener, HelpPanelGui.IListener, DifficultyPanelGui.IListener
    {
        /// <summary>
        /// Seconds a bonus takes to charge, by its level.
        /// </summary>
        private static readonly int[] BonusFillTimeSecond = { 60, 45, 30 };
        /// <summary>
        /// 3 stars without a mistake, 2 with up to this many, else 1.
        /// </summary>
        private const int TwoStarMistakeLimit = 2;
        /// <summary>
        /// Coins the Money bonus gives, multiplied by its level index plus one: 10 at index 0 and
        /// 30 at index 2.
        /// </summary>
        private const int MoneyBonusPerLevel = 10;
        /// <summary>
        /// Strength of the wave that starts from a clicked or bonus cell.
        /// </summary>
        private const float ImpactAmplitude = 0.3f;
        /// <summary>
        /// Seconds a completion or blast effect lives before OnUpdate destroys it.
        /// </summary>
        private const float FxObjectLifeTime = 2;
        /// <summary>
        /// Seconds after completion at which the second result stage is shown.
        /// </summary>
        private const float ResultPhase2Time = 1.5f;
        /// <summary>
        /// Seconds after completion at which the profile is updated and the controller leaves.
        /// </summary>
        private const float LeaveTime = 3;

        private readonly LevelPair LevelPair;
        /// <summary>
        /// When set, the solver plays through MakeBotMove and player clicks on the grid are
        /// ignored.
        /// </summary>
        private readonly bool AutoComplete;
        /// <summary>
        /// Whether the level was started from the editor. If set, no money or stars are given, and
        /// Return goes back to the editor.
        /// </summary>
        private readonly bool FromEditor;
        private readonly LevelProgress LevelProgress;
        private readonly MosaicEyeController MosaicEyeController;
        private readonly MosaicGridManager MosaicGridManager;
        private readonly LightController LightController;
        private readonly SettingsPanelGui SettingsPanelGui;
        private readonly HelpPanelGui HelpPanelGui;
        private readonly DifficultyPanelGui DifficultyPanelGui;
        private readonly BotController BotController;
        private readonly StateMachineData StateMachineData;
        private readonly IStateMachine StateMachine;

        /// <summary>
        /// Level of each bonus the player owns. A bonus type missing here has no button and no
        /// BonusState entry.
        /// </summary>
        private readonly Dictionary<BonusType, BonusLevelType> BonusLevel;
        /// <summary>
        /// Charge state of each owned bonus. Using a bonus replaces its entry with an empty clone,
        /// so it must charge again.
        /// </summary>
        private readonly Dictionary<BonusType, BonusState> BonusState = new Dictionary<BonusType, BonusState>();
        /// <summary>
        /// A bonus that needs a place and waits for the next grid click. It is empty when no bonus
        /// is waiting.
        /// </summary>
        private Maybe<BonusType> ArmedBonus;

        /// <summary>
        /// Effects still on screen, each with its remaining seconds. OnUpdate counts the time down
        /// and destroys each effect when it runs out.
        /// </summary>
        private readonly List<(IFxObject FxObject, float TimeLeft)> FxObjectList = new List<(IFxObject, float)>();
        /// <summary>
        /// Solver moves not yet played. It is refilled only when it is empty, and one move is
        /// played per frame.
        /// </summary>
        private readonly Queue<BotMove> BotMoveQueue = new Queue<BotMove>();

        /// <summary>
        /// Below 0 while the level is played, then the seconds since it was completed.
        /// </summary>
        private float ResultTime = -1;
        /// <summary>
        /// Guards the leave at LeaveTime. OnUpdateResult keeps running every frame after it, until
        /// the state machine switches.
        /// </summary>
        private bool Left;

        public MosaicController(LevelPair levelPair, bool autoComplete, bool fromEditor, MosaicSceneHierarchy mosaicSceneHierarchy,
            MosaicEyeController mosaicEyeController, LevelProgress levelProgress, MosaicGridManager mosaicGridManager,
            Dictionary<BonusType, BonusLevelType> bonusLevel, SettingsPanelGui settingsPanelGui, HelpPanelGui helpPanelGui, DifficultyPanelGui difficultyPanelGui,
            StateMachineData stateMachineData, IStateMachine stateMachine)
        {
            LevelPair = levelPair;
            AutoComplete = autoComplete;
            FromEditor = fromEditor;
            MosaicEyeController = mosaicEyeController;
            LevelProgress = levelProgress;
            MosaicGridManager = mosaicGridManager;
            BonusLevel = bonusLevel;
            SettingsPanelGui = settingsPanelGui;
            HelpPanelGui = helpPanelGui;
            DifficultyPanelGui = difficultyPanelGui;
            StateMachineData = stateMachineData;
            StateMachine = stateMachine;

            // Lights the cell under the mouse in the selected colour.
            LightController = new LightController(levelPair.LevelData.LevelGrid, mosaicSceneHierarchy.GridGameObject);
            BotController = new BotController(levelProgress);

            // A colour button is shown only if the level uses that colour slot, and it is tinted
            // with the slot's palette colour.
            foreach (var colorIndex in MosaicGridCanvas.ColorButton.TraverseIndex())
            {
                var colorButton = MosaicGridCanvas.ColorButton[colorIndex];
                colorButton.SetActive(levelPair.LevelData.GetColorCount(colorIndex) > 0);
                colorButton.SetImageColor(GetColor(colorIndex));
            }
            // Every bonus type has a button, but it is active only if the player owns that bonus.
            // Owned bonuses start empty and take BonusFillTimeSecond for their level to charge.
            foreach (var bonusButton in MosaicGridCanvas.BonusButton)
            {
                bonusButton.Value.SetActive(bonusLevel.ContainsKey(bonusButton.Key));
                if (bonusLevel.ContainsKey(bonusButton.Key))
                {
                    var bonusLevelType = bonusLevel[bonusButton.Key];
                    BonusState[bonusButton.Key] = new BonusState(bonusButton.Key, bonusLevelType, 0, BonusFillTimeSecond[(int)bonusLevelType]);
                    bonusButton.Value.SetLevelType(bonusLevelType);
                }
                // Set before the button's first update, which reads its state.
                bonusButton.Value.Set(BonusState.ContainsKey(bonusButton.Key) ? BonusState[bonusButton.Key] : new BonusState(bonusButton.Key, BonusLevelType.Level1, 0, 1));
            }

            // Moves the volume sliders to the stored settings before the panel can be opened.
            SettingsPanelGui.RefreshSliderPosition(stateMachineData.SettingsManager);
        }

        private MosaicGridCanvas MosaicGridCanvas
        {
            get
            {
                return MosaicGridManager.MosaicGridCanvas;
            }
        }

        /// <summary>
        /// The grid fades in with its empty cells sliding out from the centre.
        /// </summary>
        public void OnEnter()
        {
            MosaicGridManager.RefreshColorProgressRender();
            MosaicGridManager.ShowGrid();
            var levelGrid = LevelPair.LevelData.LevelGrid;
            foreach (var cellCoord in levelGrid)
            {
                // The offset of the cell from the grid centre, in cells. For a 5×5 grid, cell
                // (0,0) gets (-2,-2) and the centre cell gets (0,0).
                var shift = new Vector2(cellCoord.Row - (levelGrid.RowCount - 1) * 0.5f, cellCoord.Column - (levelGrid.ColumnCount - 1) * 0.5f);
                // The last argument grows with the distance from the centre: 0 for the centre cell
                // and (2+2)*0.02 = 0.08 for a corner of a 5×5 grid.
                MosaicGridManager.ShowEmptyCell(cellCoord, shift, (Math.Abs(shift.x) + Math.Abs(shift.y)) * 0.02f);
            }
            MosaicGridManager.ShowLineSpecular();
            LightController.Hide();
            // Marks the selected colour, finished colours and the current mode on the buttons.
            RefreshButtons();
        }

        public void OnUpdate(float elapse)
        {
            MosaicEyeController.OnUpdate(elapse);
            MosaicGridManager.OnUpdate(elapse);
            SettingsPanelGui.OnUpdate(elapse);
            HelpPanelGui.OnUpdate(elapse);
            DifficultyPanelGui.OnUpdate(elapse);

            // Goes backwards, so RemoveAt does not shift entries that are still to be visited. The
            // tuple is a value, so the shorter time must be written back.
            for (int i = FxObjectList.Count - 1; i >= 0; i--)
            {
                var (fxObject, timeLeft) = FxObjectList[i];
                (fxObject as FigureFxObject)?.OnUpdate(elapse);
                if (timeLeft - elapse <= 0)
                {
                    fxObject.Destroy();
                    FxObjectList.RemoveAt(i);
                }
                else
                {
                    FxObjectList[i] = (fxObject, timeLeft - elapse);
                }
            }

            // Bonuses charge and the solver plays only during play. After completion, only the
            // result timing runs.
            if (ResultTime < 0)
            {
                foreach (var bonusState in BonusState.Values)
                {
                    bonusState.OnUpdate(elapse);
                }
                // The solver waits until the grid and its border are fully shown, the same
                // condition that gates player clicks.
                if (AutoComplete && MosaicEyeController.ButtonsAvailable)
                {
                    MakeBotMove();
                }
            }
            else
            {
                OnUpdateResult(elapse);
            }
        }

        public void OnCellOver(Index2<LevelGrid> cellCoord)
        {
            // Off the grid or after completion, the light is hidden and any bonus preview is
            // cleared.
            if (ResultTime < 0 && LevelPair.LevelData.InRange(cellCoord))
            {
                LightController.Set(cellCoord);
                // While a bonus is armed, the grid manager gets its area from GetBonusArea, as
                // deltas built with this cell.
                if (ArmedBonus.IsJust)
                {
                    MosaicGridManager.SetShakedCell(cellCoord, GetBonusArea(ArmedBonus.Value).Select(c => new IndexDelta2<LevelGrid>(c.Row - cellCoord.Row, c.Column - cellCoord.Column)));
                }
            }
            else
            {
                LightController.Hide();
                MosaicGridManager.ResetShakedCell();
            }
        }

        /// <summary>
        /// A click plays the selected colour and mode on the cell, or uses the bonus chosen before.
        /// </summary>
        public void OnCellClick(Index2<LevelGrid> cellCoord)
        {
            // Clicks are ignored while the solver plays, after completion, and off the grid.
            if (AutoComplete || ResultTime >= 0 || !LevelPair.LevelData.InRange(cellCoord))
            {
                return;
            }
            if (ArmedBonus.IsJust)
            {
                var bonusType = ArmedBonus.Value;
                // The armed bonus is cleared before it is used, so the next click plays a normal
                // move.
                ArmedBonus = new Maybe<BonusType>();
                MosaicGridManager.ResetShakedCell();
                UseBonus(bonusType, cellCoord);
            }
            else
            {
                Click(cellCoord);
            }
        }

        public void OnColorButtonClick(Index1<LevelColorSlot> colorIndex)
        {
            // Refreshes the colour progress, the light colour and the buttons. MakeBotMove calls
            // it too, so they stay in step when the solver switches colours.
            LevelProgress.SelectedColorIndex = colorIndex;
            MosaicGridManager.RefreshColorProgressRender();
            LightController.SetColor(GetColor(colorIndex));
            RefreshButtons();
        }

        public void OnModeButtonClick(ClickMode clickMode)
        {
            LevelProgress.ClickMode = clickMode;
            RefreshButtons();
        }

        /// <summary>
        /// A bonus that works on a place waits for the next click on the grid; the others work
        /// at once.
        /// </summary>
        public void OnBonusButtonClick(BonusType bonusType)
        {
            // An uncharged bonus does nothing. This also assumes the button belongs to an owned
            // bonus, since only those have a BonusState entry.
            if (!BonusState[bonusType].IsAvailable() || ResultTime >= 0)
            {
                return;
            }
            if (bonusType == BonusType.CheckErrors || bonusType == BonusType.Eye || bonusType == BonusType.Money || bonusType == BonusType.Life)
            {
                // These bonuses need no cell, so a default coordinate is passed. UseBonus still
                // starts its wave there.
                UseBonus(bonusType, new Index2<LevelGrid>());
            }
            else
            {
                ArmedBonus = new Maybe<BonusType>(bonusType);
            }
        }

        public void OnSettingsButtonClick()
        {
            // Updates the panel's buttons from the cursor setting before it is shown.
            SettingsPanelGui.RefresButtonState(StateMachineData.CursorManager);
            SettingsPanelGui.SetVisible(true);
        }

        public void OnSettingsOkButtonClick()
        {
            SettingsPanelGui.SetVisible(false);
        }

        public void OnSettingsSetSoundVolume(float volume)
        {
            StateMachineData.SettingsManager.SoundVolume.Value = volume;
        }

        public void OnSettingsSetMusicVolume(float volume)
        {
            StateMachineData.SettingsManager.MusicVolume.Value = volume;
        }

        public void OnChangeFullscreen(bool fullscreen)
        {
            // The fullscreen choice goes straight to the resolution helper, not through the
            // settings manager.
            RenderHelper.RefreshResolution(fullscreen);
        }

        public void OnChangeCustomCursor(bool customCursor)
        {
            StateMachineData.CursorManager.UseCustomCursor = customCursor;
        }

        public void OnSettingsDifficultyButtonClick()
        {
            SettingsPanelGui.SetVisible(false);
            // The difficulty panel opens with the profile's current mode and returns through
            // OnDifficultyWindowClose.
            DifficultyPanelGui.Show(StateMachineData.ProfileManager.CurrentProfile.GameplayMode);
        }

        public void OnSettingsInstructionButtonClick()
        {
            SettingsPanelGui.SetVisible(false);
            HelpPanelGui.Show();
        }

        public void OnHelpOkButtonClick()
        {
            HelpPanelGui.Hide();
            // Closing the instructions goes back to the settings panel, which is where they were
            // opened from.
            SettingsPanelGui.SetVisible(true);
        }

        /// <summary>
        /// The mode is stored in the profile; the level being played keeps the mode it started
        /// with.
        /// </summary>
        public void OnDifficultyWindowClose(GameplayMode gameplayMode)
        {
            DifficultyPanelGui.SetVisible(false);
            StateMachineData.ProfileManager.SetGameplayMode(gameplayMode);
            SettingsPanelGui.SetVisible(true);
        }

        public void OnSettingsMainMenuButtonClick()
        {
            GameplayHelper.SetMainMenuState(StateMachine);
        }

        public void OnSettingsBackButtonClick()
        {
            // Leaves the same way as finishing, but without recording stars.
            Return();
        }

        private void Click(Index2<LevelGrid> cellCoord)
        {
            // The mistake count and the completed set are taken before the move, so the effects
            // below can show what the move changed.
            var mistakeCount = LevelProgress.MistakeCount;
            var completedBefore = GetCompletedGroups();
            // The move uses the selected colour and mode. Only the changesets, the pair's Second,
            // are used here.
            var levelChangesetList = LevelProgress.MakeMove(new BotMove(cellCoord, LevelProgress.SelectedColorIndex, LevelProgress.ClickMode)).Second;
            foreach (var levelChangeset in levelChangesetList)
            {
                // The third argument is true only for the clicked cell. Other cells the move
                // changed are refreshed without it.
                MosaicGridManager.RefreshCell(levelChangeset.CellCoord, true, levelChangeset.CellCoord == cellCoord);
            }
            // The impact wave starts only when the move coloured at least one cell.
            if (levelChangesetList.Any(levelChangeset => levelChangeset.Type == LevelChangeset.ChangeType.SetColor))
            {
                MosaicGridManager.AddWave(cellCoord, ImpactAmplitude, PositionModificatorType.Impact);
            }
            // A wrong move raises MistakeCount, which shakes the grid.
            if (LevelProgress.MistakeCount > mistakeCount)
            {
                MosaicGridManager.AddGridShake();
            }
            // Also ends the level if this move completed it.
            ShowCompletion(completedBefore);
        }

        /// <summary>
        /// Every group and figure completed so far.
        /// </summary>
        private HashSet<object> GetCompletedGroups()
        {
            // A set of objects, so row groups, column groups and figures can be compared together
            // with Except.
            var completed = new HashSet<object>();
            foreach (var colorProgress in LevelProgress.ColorProgressList)
            {
                // Rows and columns are added the same way. A group counts only while its Completed
                // flag is set.
                completed.UnionWith(colorProgress.RowProgressList.SelectMany(line => line.GroupProgressList).Where(group => group.Completed));
                completed.UnionWith(colorProgress.ColumnProgressList.SelectMany(line => line.GroupProgressList).Where(group => group.Completed));
                completed.UnionWith(colorProgress.FigureProgressList.Where(figure => figure.Completed));
            }
            return completed;
        }

        /// <summary>
        /// Shows the groups and figures a change completed or broke, marks finished colours and
        /// starts the result when the level is done.
        /// </summary>
        private void ShowCompletion(HashSet<object> completedBefore)
        {
            var completedAfter = GetCompletedGroups();
            // Anything completed by this change gets an effect that lives for FxObjectLifeTime.
            foreach (var completed in completedAfter.Except(completedBefore))
            {
                var groupProgress = completed as GroupProgress;
                IFxObject fxObject = groupProgress != null
                    ? MosaicGridManager.SetGroupCompletion(groupProgress)
                    : MosaicGridManager.SetFigureCompletion((FigureProgress)completed);
                FxObjectList.Add((fxObject, FxObjectLifeTime));
            }
            // Only groups that stopped being complete are removed. Figures that stopped being
            // complete are not touched here.
            foreach (var groupProgress in completedBefore.Except(completedAfter).OfType<GroupProgress>())
            {
                MosaicGridManager.RemoveGroupCompletion(groupProgress);
            }
            RefreshButtons();

            // Setting ResultTime to 0 moves OnUpdate to the result path and blocks further clicks
            // and bonuses. ShowResult(1) is the first stage, and the second follows at
            // ResultPhase2Time.
            if (LevelProgress.Completed)
            {
                ResultTime = 0;
                LightController.Hide();
                MosaicGridManager.ShowResult(1);
            }
        }

        private void UseBonus(BonusType bonusType, Index2<LevelGrid> cellCoord)
        {
            // Taken before the bonus acts, so ShowCompletion can show what the bonus finished.
            var completedBefore = GetCompletedGroups();
            var levelData = LevelPair.LevelData;
            List<LevelChangeset> levelChangesetList;
            switch (bonusType)
            {
                case BonusType.CheckErrors:
                case BonusType.Eye:
                    // Every dot on a cell of its own colour is shown as a mistake.
                    levelChangesetList = LevelProgress.Apply(
                        from cell in levelData.LevelGrid
                        where GameplayHelper.NotEmptyColor(levelData.Get(cell))
                        let colorProgress = LevelProgress.ColorProgressList.Get(levelData.Get(cell))
                        where colorProgress.CellDot.Get(cell) && !colorProgress.CellMistake.Get(cell)
                        select LevelChangeset.SetMistake(cell, levelData.Get(cell)));
                    break;
                // The coins go to the profile only in regular play. Editor or solver runs still
                // use up the bonus.
                case BonusType.Money:
                    levelChangesetList = new List<LevelChangeset>();
                    if (!FromEditor && !AutoComplete)
                    {
                        StateMachineData.ProfileManager.AddMoney(MoneyBonusPerLevel * ((int)BonusLevel[bonusType] + 1));
                    }
                    break;
                case BonusType.Life:
                    // Takes back one mistake.
                    levelChangesetList = new List<LevelChangeset>();
                    // Never goes below zero, so using Life with no mistakes only empties the
                    // bonus.
                    LevelProgress.MistakeCount = Math.Max(0, LevelProgress.MistakeCount - 1);
                    break;
                default:
                    // Turns the offsets into grid cells around the clicked cell. Distinct drops
                    // repeated cells, such as the clicked cell, which Fill's row and column both
                    // contain.
                    var area = GetBonusArea(bonusType).Select(offset => new Index2<LevelGrid>(cellCoord.Row + offset.Row, cellCoord.Column + offset.Column)).Distinct();
                    // Only cells inside the grid, with a real colour, and not yet opened are
                    // coloured. Fill further keeps only cells of the selected colour.
                    levelChangesetList = LevelProgress.Apply(area
                        .Where(cell => levelData.InRange(cell) && GameplayHelper.NotEmptyColor(levelData.Get(cell)) && !LevelProgress.CellOpened.Get(cell))
                        .Where(cell => bonusType != BonusType.Fill || levelData.Get(cell) == LevelProgress.SelectedColorIndex)
                        .Select(LevelChangeset.SetColor).ToList());
                    break;
            }

            foreach (var levelChangeset in levelChangesetList)
            {
                // Cells coloured by Blast fly outwards instead of being refreshed in place. For a
                // cell 2 rows below the centre, the push is 0.1 of a 2-row grid offset.
                if (bonusType == BonusType.Blast && levelChangeset.Type == LevelChangeset.ChangeType.SetColor)
                {
                    var blastVector = GridHelper.ToVector3Local(levelChangeset.CellCoord.Row - cellCoord.Row, levelChangeset.CellCoord.Column - cellCoord.Column, 0) * 0.1f;
                    FxObjectList.Add((MosaicGridManager.BlastMove(cellCoord, levelChangeset.CellCoord, false, blastVector), FxObjectLifeTime));
                }
                else
                {
                    MosaicGridManager.RefreshCell(levelChangeset.CellCoord, true, false);
                }
            }
            // The wave starts even for bonuses without a cell. Those start it at the default
            // coordinate.
            MosaicGridManager.AddWave(cellCoord, ImpactAmplitude, PositionModificatorType.Wave);

            // The bonus starts charging again from empty, and its button shows the new state.
            BonusState[bonusType] = BonusState[bonusType].CloneEmpty();
            MosaicGridCanvas.BonusButton[bonusType].Set(BonusState[bonusType]);
            // Also refreshes the buttons and may end the level.
            ShowCompletion(completedBefore);
        }

        /// <summary>
        /// The cells a placed bonus works on, as offsets from the clicked cell: the cell, its row,
        /// its column, or a square whose size grows with the bonus level.
        /// </summary>
        private IEnumerable<Index2<LevelGrid>> GetBonusArea(BonusType bonusType)
        {
            var levelGrid = LevelPair.LevelData.LevelGrid;
            switch (bonusType)
            {
                case BonusType.OpenCell:
                    // OpenCell reaches just the clicked cell.
                    return new[] { new Index2<LevelGrid>(0, 0) };
                case BonusType.OpenRow:
                    // Offsets from -ColumnCount to ColumnCount-1 reach every column from any
                    // clicked column. For 4 columns that is -4..3, and cells off the grid are
                    // dropped in UseBonus.
                    return Enumerable.Range(-levelGrid.ColumnCount, 2 * levelGrid.ColumnCount).Select(column => new Index2<LevelGrid>(0, column));
                case BonusType.OpenColumn:
                    return Enumerable.Range(-levelGrid.RowCount, 2 * levelGrid.RowCount).Select(row => new Index2<LevelGrid>(row, 0));
                case BonusType.Fill:
                    return GetBonusArea(BonusType.OpenRow).Concat(GetBonusArea(BonusType.OpenColumn));
                default:
                    // The square's half-size is the level index plus one. Index 0 gives radius 1
                    // and a 3×3 square, and index 2 gives radius 3 and a 7×7 square.
                    int radius = (int)BonusLevel[bonusType] + 1;
                    return from row in Enumerable.Range(-radius, 2 * radius + 1)
                           from column in Enumerable.Range(-radius, 2 * radius + 1)
                           select new Index2<LevelGrid>(row, column);
            }
        }

        /// <summary>
        /// The solver's next move; when it finds none the unsolved cells are left showing.
        /// </summary>
        private void MakeBotMove()
        {
            // The solver is asked again only when the queued moves have all been played.
            if (BotMoveQueue.Count == 0)
            {
                var botMoveList = new List<BotMove>();
                BotController.CalcIteration(botMoveList);
                botMoveList.ForEach(BotMoveQueue.Enqueue);
            }
            // If the solver found nothing, no move is made this frame, and it is asked again next
            // frame.
            if (BotMoveQueue.Count > 0)
            {
                var botMove = BotMoveQueue.Dequeue();
                // Switches colour through the button handler, so the light and buttons follow the
                // solver.
                if (botMove.ColorIndex != LevelProgress.SelectedColorIndex)
                {
                    OnColorButtonClick(botMove.ColorIndex);
                }
                LevelProgress.ClickMode = botMove.ClickMode;
                // The solver's moves take the same path as a player's click, so the effects and
                // completion checks match.
                Click(botMove.CellCoord);
            }
        }

        private void OnUpdateResult(float elapse)
        {
            // The stage boundary is checked against the old and new time, so ShowResult(2) fires
            // only once, on the frame that crosses 1.5 s.
            float resultTime = ResultTime + elapse;
            if (ResultTime < ResultPhase2Time && resultTime >= ResultPhase2Time)
            {
                MosaicGridManager.ShowResult(2);
            }
            ResultTime = resultTime;
            if (ResultTime >= LeaveTime && !Left)
            {
                Left = true;
                if (!FromEditor && !AutoComplete)
                {
                    // Stars are recorded only in regular play.
                    StateMachineData.ProfileManager.CompleteSublevel(LevelPair.LevelNumber, GetStarCount(LevelProgress.MistakeCount));
                }
                Return();
            }
        }

        private static int GetStarCount(int mistakeCount)
        {
            // 0 mistakes gives 3 stars, 1 or 2 mistakes give 2 stars, and 3 or more give 1 star.
            return mistakeCount == 0 ? 3 : mistakeCount <= TwoStarMistakeLimit ? 2 : 1;
        }

        /// <summary>
        /// Back to the editor that started the level, else to the level menu.
        /// </summary>
        private void Return()
        {
            if (FromEditor)
            {
                StateMachine.SetEditorState(LevelPair);
            }
            else
            {
                GameplayHelper.SetLevelMenuState(StateMachine, StateMachineData.ProfileManager);
            }
        }

        private void RefreshButtons()
        {
            foreach (var colorIndex in MosaicGridCanvas.ColorButton.TraverseIndex())
            {
                // Each colour button shows whether it is selected and whether its colour is
                // finished.
                MosaicGridCanvas.ColorButton[colorIndex].SetSelection(colorIndex == LevelProgress.SelectedColorIndex);
                MosaicGridCanvas.ColorButton[colorIndex].SetCompletion(LevelProgress.ColorProgressList.Get(colorIndex).Completed);
            }
            MosaicGridCanvas.SetMode(LevelProgress.ClickMode);
        }

        private Color GetColor(Index1<LevelColorSlot> colorIndex)
        {
            // A colour slot gives its crystal, and the crystal gives its palette colour.
            return StateMachineData.PaletteData.GetColor(LevelPair.LevelData.ColorCrystalArray.Get(colorIndex));
        }
    }
}
