/*
 * Edit-time controller for a level database, drawn with Unity's immediate-mode GUI: it lists
 * levels to open, reorder, rename, delete, create, swap and batch-check, and in the edit state it
 * paints grid cells with the mouse. The State field picks which screen OnGui draws, and OnUpdate
 * acts only in the EditLevel state. Every state change goes through a Set...State method, which
 * sets LevelPair, shows or hides the two panels and creates or destroys the EditorGridManager. Any
 * painting, sorting or slot move drops the last check result and redraws the cells, the group
 * counters and the unknown marks.
 */
using System.Collections.Generic;
using System.Linq;
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class EditorLevelController : EditorPanelGui.IListener, PalettePanelGui.IListener
    {
        /// <summary>
        /// Built once in the constructor and shared by every EditorGridManager created later;
        /// OnUpdate also uses it to turn the mouse position into a cell coordinate.
        /// </summary>
        private readonly EditorSceneHierarchy EditorSceneHierarchy;

        private readonly EditorPanelGui EditorPanelGui;
        private readonly PalettePanelGui PalettePanelGui;
        private readonly StateMachineData StateMachineData;
        private readonly IStateMachine StateMachine;
        /// <summary>
        /// Not null only while a level is open, in the edit or palette state. SetEditLevelState
        /// creates it when it is missing, RESIZE replaces it, and SetSelectLevelState destroys it
        /// and sets it back to null.
        /// </summary>
        private EditorGridManager EditorGridManager;

        /// <summary>
        /// The level the current state works on. It is null on the selection screen and set by the
        /// delete, rename and edit states.
        /// </summary>
        private LevelPair LevelPair;
        /// <summary>
        /// Filled through the out argument of the CHECK button. It is reset to null when cells are
        /// painted, when slots are sorted, on Clear and on return to the selection screen.
        /// </summary>
        private LevelProgress LevelProgress;

        /// <summary>
        /// Starts at SelectLevel, the enum's first value, so the first constructor opens on the
        /// level list.
        /// </summary>
        private StateType State;
        private ModeType Mode;
        private Vector2 Scroll;
        /// <summary>
        /// Text-field buffers. OnUpdate copies Caption into the level on every edit frame. RESIZE
        /// parses RowCount and ColumnCount, and Create parses Level and Sublevel, each with
        /// int.Parse, which throws FormatException on text that is not an integer.
        /// </summary>
        private string Caption = ".";
        private string RowCount = "15";
        private string ColumnCount = "20";
        private string Level = "1";
        private string Sublevel = "1";
        private string LevelName = string.Empty;
        private bool Edit;

        /// <summary>
        /// Result of the last CHECK on the open level. Null means there is no result, and
        /// RefreshUnknown then clears every unknown mark.
        /// </summary>
        private LevelCheck LevelCheck;
        /// <summary>
        /// The rows picked by the two dot columns of the Manage list. SWAP exchanges the two levels
        /// in the database and then exchanges these fields too, so each column's mark moves to the
        /// other row.
        /// </summary>
        private LevelNumber SelectedLevelNumber1 = new LevelNumber();
        private LevelNumber SelectedLevelNumber2 = new LevelNumber();

        /// <summary>
        /// Per-level check results, filled by CheckAll and emptied by CheckAll and SortAll. The
        /// Manage list shows OK/BAD and group columns only for levels that have an entry here.
        /// </summary>
        private readonly Dictionary<LevelData, LevelCheck> LevelCheckDictionary = new Dictionary<LevelData, LevelCheck>();
        /// <summary>
        /// The two toggles are drawn on both the Manage screen and the edit screen, so a change on
        /// one screen shows on the other. Both values are passed to BotController.CheckLevel.
        /// </summary>
        private bool ExpertMode = true;
        private bool SeparateColor = false;

        /// <summary>
        /// Stores the collaborators and hides both panels. No grid manager is built here, so the
        /// controller starts on the level list with nothing in the scene.
        /// </summary>
        public EditorLevelController(EditorPanelGui editorPanelGui,
            PalettePanelGui palettePanelGui,
            StateMachineData stateMachineData,
            IStateMachine stateMachine)
        {
            EditorSceneHierarchy = new EditorSceneHierarchy();
            EditorPanelGui = editorPanelGui;
            PalettePanelGui = palettePanelGui;
            StateMachineData = stateMachineData;
            StateMachine = stateMachine;
            EditorPanelGui.SetActive(false);
            PalettePanelGui.SetActive(false);
        }

        /// <summary>
        /// Runs the first constructor and then opens the given level straight away in the edit
        /// state.
        /// </summary>
        public EditorLevelController(LevelPair levelPair,
            EditorPanelGui editorPanelGui,
            PalettePanelGui palettePanelGui,
            StateMachineData stateMachineData,
            IStateMachine stateMachine)
            : this(editorPanelGui, palettePanelGui, stateMachineData, stateMachine)
        {
            SetEditLevelState(levelPair);
        }

        /// <summary>
        /// For every level colour slot, reads the palette index stored in ColorCrystalArray and
        /// tints that slot's button with it. It needs a non-null LevelPair, so it runs only while a
        /// level is open.
        /// </summary>
        private void RefreshButtonColor()
        {
            foreach (var colorSlotIndex in SetInfoHelper.LevelColorSlot)
            {
                var paletteSlotIndex = LevelPair.LevelData.ColorCrystalArray.Get(colorSlotIndex);
                EditorPanelGui.SetButtonColor(colorSlotIndex, paletteSlotIndex);
            }
        }

        /// <summary>
        /// The panel records the new selection first. RefreshUnknown and RefreshGroupCounter then
        /// read SelectedColorButtonIndex, so they show the slot that was just picked.
        /// </summary>
        public void OnColorButtonClick(Index1<LevelColorSlot> index)
        {
            EditorPanelGui.OnColorButtonClick(index);
            RefreshUnknown();
            RefreshGroupCounter();
        }

        /// <summary>
        /// With the empty slot selected, every row and column counter is set to 0. Otherwise a
        /// throwaway LevelProgress is built for the current cells, and each counter shows how many
        /// entries that row's or column's GroupProgressList holds for the selected colour. The
        /// LevelProgress field is left untouched.
        /// </summary>
        private void RefreshGroupCounter()
        {
            if (GameplayHelper.IsEmptyColor(EditorPanelGui.SelectedColorButtonIndex))
            {
                foreach (var rowColumnIndex in EditorGridManager.RowEditorGroupCounterRender.TraverseIndex())
                {
                    EditorGridManager.RowEditorGroupCounterRender[rowColumnIndex].SetCount(0);
                }

                foreach (var rowColumnIndex in EditorGridManager.ColumnEditorGroupCounterRender.TraverseIndex())
                {
                    EditorGridManager.ColumnEditorGroupCounterRender[rowColumnIndex].SetCount(0);
                }
            }
            else
            {
                var levelData = LevelPair.LevelData;
                var levelNumber = LevelPair.LevelNumber;

                // Every bonus type is mapped to BonusLevelType.Level1, so the counters do not
                // depend on any player's bonus state.
                var bonusLevelTypeDict = new Dictionary<BonusType, BonusLevelType>();

                foreach (var bonusType in SetInfoHelper.BonusType)
                {
                    bonusLevelTypeDict.Add(bonusType, BonusLevelType.Level1);
                }

                var levelProgress = new LevelProgress(levelData, levelNumber,
                    bonusLevelTypeDict, true, GameplayMode.Normal,
                    new FakeMosaicProfileManager(), StateMachineData.DataBase);

                // The counters' indices are used directly on the level's row and column lists.
                // This holds because the grid manager is always built from the same LevelData and
                // is rebuilt after every resize.
                foreach (var rowColumnIndex in EditorGridManager.RowEditorGroupCounterRender.TraverseIndex())
                {
                    EditorGridManager.RowEditorGroupCounterRender[rowColumnIndex]
                        .SetCount(levelProgress.ColorProgressList[EditorPanelGui.SelectedColorButtonIndex]
                            .RowProgressList[rowColumnIndex].GroupProgressList.Count);
                }

                foreach (var rowColumnIndex in EditorGridManager.ColumnEditorGroupCounterRender.TraverseIndex())
                {
                    EditorGridManager.ColumnEditorGroupCounterRender[rowColumnIndex]
                        .SetCount(levelProgress.ColorProgressList[EditorPanelGui.SelectedColorButtonIndex]
                            .ColumnProgressList[rowColumnIndex].GroupProgressList.Count);
                }
            }
        }

        /// <summary>
        /// Visits every grid position once and sets its unknown mark on or off for the selected
        /// slot.
        /// </summary>
        private void RefreshUnknown()
        {
            foreach (var levelGridPosition in LevelPair.LevelData.LevelGrid)
            {
                // With no check result, or with the empty slot selected, which a check gives no
                // cells for, every cell is cleared of its unknown mark; this is also how painting
                // or Clear removes stale markers.
                if (LevelCheck == null || GameplayHelper.IsEmptyColor(EditorPanelGui.SelectedColorButtonIndex))
                {
                    EditorGridManager.SetUnknown(levelGridPosition, false);
                    continue;
                }

                // A cell is marked only if the last check left it unknown for the selected colour
                // slot.
                if (LevelCheck.UnknownCellDict[EditorPanelGui.SelectedColorButtonIndex]
                    .Contains(levelGridPosition))
                {
                    EditorGridManager.SetUnknown(levelGridPosition, true);
                    continue;
                }

                EditorGridManager.SetUnknown(levelGridPosition, false);
            }
        }

        public void OnPaletteButtonClick()
        {
            SetPaletteState();
        }

        /// <summary>
        /// The mouse cell is computed every frame but used only in the edit state. The left button
        /// paints the selected slot, and the right button erases any coloured cell.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            Index2<LevelGrid> cellCoord = EditorSceneHierarchy.MousePositionToCellCoord(Input.mousePosition);

            if (State == StateType.EditLevel)
            {
                // Pushing the text-field value every frame saves a typed caption into the level
                // without a separate apply button.
                LevelPair.LevelData.Caption = Caption;

                // Clicks outside the grid are ignored.
                if (LevelPair.LevelData.InRange(cellCoord))
                {
                    // GetMouseButton stays true while the button is held, so dragging paints a
                    // stroke. The NotEqual tests stop a cell that already has the value from being
                    // rewritten and redrawn.
                    if (Input.GetMouseButton(0))
                    {
                        // Painting with the empty slot selected erases the cell.
                        if (GameplayHelper.IsEmptyColor(EditorPanelGui.SelectedColorButtonIndex)
                            &&
                            CompareHelper.NotEqual(LevelPair.LevelData.Get(cellCoord),
                                EditorPanelGui.SelectedColorButtonIndex))
                        {
                            // The check result is dropped before the refreshes, so RefreshUnknown
                            // clears the marks that described the old cells.
                            LevelCheck = null;
                            LevelPair.LevelData.Set(cellCoord,
                                LevelColorSlot.EmptyColor());

                            EditorGridManager.RefreshCells();
                            RefreshGroupCounter();
                            RefreshUnknown();
                        }
                        else if (GameplayHelper.NotEmptyColor(EditorPanelGui.SelectedColorButtonIndex)
                                 &&
                                 CompareHelper.NotEqual(LevelPair.LevelData.Get(cellCoord),
                                     EditorPanelGui.SelectedColorButtonIndex))
                        {
                            LevelProgress = null;
                            LevelCheck = null;
                            LevelPair.LevelData.Set(cellCoord,
                                EditorPanelGui.SelectedColorButtonIndex);

                            EditorGridManager.RefreshCells();
                            RefreshGroupCounter();
                            RefreshUnknown();
                        }
                    }

                    // Erasing does not depend on the selected slot, and it can run in the same
                    // frame as a left-button paint.
                    if (Input.GetMouseButton(1)
                        &&
                        GameplayHelper.NotEmptyColor(LevelPair.LevelData.Get(cellCoord)))
                    {
                        LevelProgress = null;
                        LevelCheck = null;
                        LevelPair.LevelData.Set(cellCoord,
                            LevelColorSlot.EmptyColor());

                        EditorGridManager.RefreshCells();
                        RefreshGroupCounter();
                        RefreshUnknown();
                    }
                }
            }
        }

        /// <summary>
        /// In the Pallete state nothing is drawn here; that state works through the PalettePanelGui
        /// listener callbacks further down.
        /// </summary>
        public void OnGui()
        {
            switch (State)
            {
                case StateType.SelectLevel:
                    SelectLevelGui();
                    break;
                case StateType.DeleteLevel:
                    DeleteLevelGui();
                    break;
                case StateType.RenameLevel:
                    RenameLevelGui();
                    break;
                case StateType.EditLevel:
                    EditLevelGui();
                    break;
                case StateType.Pallete:
                    PaletteGui();
                    break;
            }
        }

        /// <summary>
        /// Confirmation dialog. Yes removes the level by its number, and both buttons go back to
        /// the list, which also sets LevelPair to null.
        /// </summary>
        private void DeleteLevelGui()
        {
            GUILayout.Label($"Are you sure want to delete \n {LevelPair.LevelName}");
            GUILayout.BeginHorizontal();

            if (GUILayout.Button("No"))
            {
                SetSelectLevelState();
            }

            if (GUILayout.Button("Yes"))
            {
                StateMachineData.LevelDataBase.Remove(LevelPair.LevelNumber);
                SetSelectLevelState();
            }

            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// The name buffer was filled from the level in SetRenameLevelState. Ok passes the edited
        /// text to the database under the level's number.
        /// </summary>
        private void RenameLevelGui()
        {
            LevelName = GUILayout.TextField(LevelName);

            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Cancel"))
            {
                SetSelectLevelState();
            }

            if (GUILayout.Button("Ok"))
            {
                StateMachineData.LevelDataBase.Rename(LevelPair.LevelNumber,
                    LevelName);
                SetSelectLevelState();
            }

            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// One row per level. U and D move the level by -1 and +1 through LevelDataBase.Move, R
        /// opens rename and X opens the delete confirmation.
        /// </summary>
        private void FileModeGui()
        {
            foreach (var levelNumber in StateMachineData.LevelDataBase.LevelList)
            {
                var levelPair = StateMachineData.LevelDataBase.Get(levelNumber);
                var levelData = levelPair.LevelData;
                var levelName = levelPair.LevelName;
                GUILayout.BeginHorizontal();

                GUILayout.Label(levelName,
                    GUILayout.Width(150f));

                if (GUILayout.Button(
                    "U",
                    GUILayout.Width(30f)))
                {
                    StateMachineData.LevelDataBase.Move(levelNumber, -1);
                }

                if (GUILayout.Button(
                    "D",
                    GUILayout.Width(30f)))
                {
                    StateMachineData.LevelDataBase.Move(levelNumber, 1);
                }

                if (GUILayout.Button(
                    "R",
                    GUILayout.Width(30f)))
                {
                    SetRenameLevelState(levelPair);
                }

                if (GUILayout.Button(
                    "X",
                    GUILayout.Width(30f)))
                {
                    SetDeleteLevelState(levelPair);
                }

                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// The field passed by ref is written directly. The row already selected draws a marked
        /// button whose click is ignored, and any other row's blank button selects that row.
        /// </summary>
        private void DotGui(ref LevelNumber SelectedLevelNumber, LevelNumber levelNumber)
        {
            if (CompareHelper.IsEqual(levelNumber, SelectedLevelNumber))
            {
                GUILayout.Button(
                    "Х",
                    GUILayout.Width(20f));
            }
            else
            {
                if (GUILayout.Button(
                    " ",
                    GUILayout.Width(20f)))
                {
                    SelectedLevelNumber = levelNumber;
                }
            }
        }

        /// <summary>
        /// Each row shows two dot columns, the name, the caption, a SWAP button on the two selected
        /// rows only, the grid size and, after Check all, the cached result.
        /// </summary>
        private void ManageModeGui()
        {
            foreach (var levelNumber in StateMachineData.LevelDataBase.LevelList)
            {
                var levelPair = StateMachineData.LevelDataBase.Get(levelNumber);
                var levelData = levelPair.LevelData;
                var levelName = levelPair.LevelName;
                GUILayout.BeginHorizontal();

                DotGui(ref SelectedLevelNumber1, levelNumber);
                DotGui(ref SelectedLevelNumber2, levelNumber);

                GUILayout.Label(levelName,
                    GUILayout.Width(100f));

                GUILayout.Label(levelData.Caption,
                    GUILayout.Width(100f));

                if (CompareHelper.IsEqual(
                        levelNumber,
                        SelectedLevelNumber1)
                    ||
                    CompareHelper.IsEqual(
                        levelNumber,
                        SelectedLevelNumber2))
                {
                    if (GUILayout.Button(
                        "SWAP",
                        GUILayout.Width(60f)))
                    {
                        StateMachineData.LevelDataBase.Swap(
                            SelectedLevelNumber1,
                            SelectedLevelNumber2);

                        Helper.Swap(ref SelectedLevelNumber1,
                            ref SelectedLevelNumber2);
                    }
                }
                else
                {
                    GUILayout.Button(
                        "  ",
                        GUILayout.Width(60f));
                }

                GUILayout.Label(
                    $"({levelData.LevelGrid.RowCount},{levelData.LevelGrid.ColumnCount})",
                    GUILayout.Width(60f)
                );

                // A star marks rows whose sublevel equals GameplayHelper.BonusSubevelIndex.
                var sublevelBonusInfo = levelNumber.Sublevel == GameplayHelper.BonusSubevelIndex ? "*" : " ";

                if (LevelCheckDictionary.ContainsKey(levelData))
                {
                    var levelCheck = LevelCheckDictionary[levelData];

                    if (levelCheck.Completeness)
                    {
                        // 65 is the character code of 'A', so the letter grades the number of
                        // colours used: 3 colours shows 'A', 4 shows 'B' and 5 shows 'C'.
                        GUILayout.Label(
                            $"OK   {(char) (65 + levelData.ColorUsedCount - 3)} - {levelCheck.IterationCount}  {sublevelBonusInfo}",
                            GUILayout.Width(80f)
                        );
                    }
                    else
                    {
                        GUILayout.Label(
                            $"BAD   {(char) (65 + levelData.ColorUsedCount - 3)} - {levelCheck.IterationCount}  {sublevelBonusInfo}",
                            GUILayout.Width(80f)
                        );
                    }

                    // The group column is blank when the group check passed, which keeps the
                    // columns aligned.
                    if (levelCheck.GroupCheckResult == false)
                    {
                        GUILayout.Label(
                            $"GROUP ERORR",
                            GUILayout.Width(100f)
                        );
                    }
                    else
                    {
                        GUILayout.Label(
                            "        ",
                            GUILayout.Width(100f)
                        );
                    }
                }

                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// Each level is a button that opens it for editing. A star is added to the name when
        /// ExistChanges is set.
        /// </summary>
        private void SelectModeGui()
        {
            foreach (var levelNumber in StateMachineData.LevelDataBase.LevelList)
            {
                var levelPair = StateMachineData.LevelDataBase.Get(levelNumber);
                var levelData = levelPair.LevelData;
                var levelName = levelPair.LevelName;
                GUILayout.BeginHorizontal();

                if (
                    GUILayout.Button(
                        levelName + (levelData.ExistChanges ? "*" : string.Empty),
                        GUILayout.Width(150f)))
                {
                    SetEditLevelState(levelPair);
                }

                GUILayout.Label(levelData.Caption);

                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// The current mode is drawn in angle brackets, and clicking a button switches the list
        /// below.
        /// </summary>
        private void ModeButton(string text, ModeType modeType)
        {
            if (GUILayout.Button(
                Mode == modeType ? $"<{text}>" : text,
                GUILayout.Width(100f))
            )
            {
                Mode = modeType;
            }
        }

        /// <summary>
        /// The selection screen: a back-to-menu button, the mode bar (which in Manage mode adds the
        /// check toggles and batch buttons), the scrolling list for the chosen mode, the Create row
        /// and SAVE ALL.
        /// </summary>
        private void SelectLevelGui()
        {
            if (GUILayout.Button(
                "BACk TO MENU",
                GUILayout.Height(50f)))
            {
                GameplayHelper.SetMainMenuState(StateMachine);
            }

            GUILayout.BeginHorizontal();

            ModeButton("Select", ModeType.Select);
            ModeButton("File", ModeType.File);
            ModeButton("Manage", ModeType.Manage);

            GUILayout.Space(20f);

            // The toggles and the batch Check all and Sort all buttons are shown only in Manage
            // mode.
            if (Mode == ModeType.Manage)
            {
                ExpertMode = GUILayout.Toggle(ExpertMode, "expert mode");
                SeparateColor = GUILayout.Toggle(SeparateColor, "separate color");

                if (GUILayout.Button(
                    "Check all"))
                {
                    CheckAll();
                }

                if (GUILayout.Button(
                    "Sort all"))
                {
                    SortAll();
                }
            }

            GUILayout.EndHorizontal();
            Scroll = GUILayout.BeginScrollView(Scroll, GUILayout.Width(600f));

            switch (Mode)
            {
                case ModeType.Select:
                    SelectModeGui();
                    break;
                case ModeType.File:
                    FileModeGui();
                    break;
                case ModeType.Manage:
                    ManageModeGui();
                    break;
            }

            GUILayout.EndScrollView();
            GUILayout.Space(20f);
            GUILayout.BeginHorizontal();

            Level = GUILayout.TextField(
                Level,
                GUILayout.Width(50f));

            Sublevel = GUILayout.TextField(
                Sublevel,
                GUILayout.Width(50f));

            // Builds a LevelNumber from the two parsed fields, asks the database to create it and
            // opens the new level in the edit state.
            if (GUILayout.Button(
                "Create",
                GUILayout.Width(150f)))
            {
                var levelSet = new Index1<LevelSet>(int.Parse(Level));
                var sublevelSet = new Index1<SublevelSet>(int.Parse(Sublevel));
                var levelNumber = new LevelNumber(levelSet, sublevelSet);
                var levelPair = StateMachineData.LevelDataBase.Create(levelNumber);
                SetEditLevelState(levelPair);
            }

            GUILayout.EndHorizontal();

            if (GUILayout.Button(
                "SAVE ALL",
                GUILayout.Width(150f)))
            {
                StateMachineData.LevelDataBase.Save();
            }
        }

        /// <summary>
        /// The edit screen is laid out in columns: size and caption fields, action buttons, check
        /// controls and results, then slot move controls for a non-empty slot.
        /// </summary>
        private void EditLevelGui()
        {
            GUILayout.BeginHorizontal();

            {
                GUILayout.BeginVertical();

                GUILayout.Label("SetColor used: " + LevelPair.LevelData.ColorUsedCount);

                GUILayout.BeginHorizontal();
                GUILayout.Label("Caption: ");

                Caption = GUILayout.TextField(
                    Caption,
                    GUILayout.Width(100f)
                );

                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Label("Row: ");

                RowCount = GUILayout.TextField(
                    RowCount,
                    GUILayout.Width(100f));

                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Label("Column: ");

                ColumnCount = GUILayout.TextField(
                    ColumnCount,
                    GUILayout.Width(100f));

                GUILayout.EndHorizontal();


                // The old grid manager is destroyed before the resize so that its scene objects go
                // away. A new one is then built from the resized LevelData.
                if (GUILayout.Button(
                    "RESIZE",
                    GUILayout.Width(150f)))
                {
                    var rowCount = int.Parse(RowCount);
                    var columnCount = int.Parse(ColumnCount);
                    EditorGridManager.Destroy();
                    LevelPair.LevelData.Resize(rowCount, columnCount);

                    EditorGridManager = new EditorGridManager(
                        StateMachineData.ResourceReferenceManager,
                        LevelPair.LevelData,
                        EditorSceneHierarchy);
                }

                GUILayout.EndVertical();
            }

            {
                GUILayout.BeginVertical();
                GUILayout.Space(10f);

                {
                    if (GUILayout.Button(
                        "CLOSE",
                        GUILayout.Width(150f)))
                    {
                        SetSelectLevelState();
                    }

                    if (GUILayout.Button(
                        "SAVE ALL",
                        GUILayout.Width(150f)))
                    {
                        StateMachineData.LevelDataBase.Save();
                    }

                    // PLAY and SHOW both hand the level to GameplayHelper.SetMosaicState; they
                    // differ only in the first flag, which is false for PLAY and true for SHOW.
                    if (GUILayout.Button(
                        "PLAY",
                        GUILayout.Width(150f)))
                    {
                        GameplayHelper.SetMosaicState(StateMachine, LevelPair, false, true);
                    }

                    if (GUILayout.Button(
                        "SORT",
                        GUILayout.Width(150f)))
                    {
                        // Sorting reorders the colour slots, so the last check's result is dropped
                        // and the slot buttons and the cells are both redrawn afterwards.
                        LevelCheck = null;
                        LevelProgress = null;
                        LevelPair.LevelData.SortColor();
                        RefreshButtonColor();
                        EditorGridManager.RefreshCells();
                        RefreshUnknown();
                    }
                }

                GUILayout.EndVertical();
            }

            GUILayout.Space(20f);

            {
                GUILayout.BeginVertical();
                ExpertMode = GUILayout.Toggle(ExpertMode, "expert mode");
                SeparateColor = GUILayout.Toggle(SeparateColor, "separate color");

                // Runs the bot check in Expert or Normal mode according to the toggle, stores both
                // the result and its LevelProgress, and marks the unknown cells for the selected
                // slot.
                if (GUILayout.Button(
                    "CHECK",
                    GUILayout.Width(150f),
                    GUILayout.Height(50f)))
                {
                    LevelCheck = BotController.CheckLevel(LevelPair.LevelData, LevelPair.LevelNumber,
                        ExpertMode ? GameplayMode.Expert : GameplayMode.Normal,
                        out LevelProgress, StateMachineData.DataBase, SeparateColor);

                    RefreshUnknown();
                }

                if (LevelCheck != null)
                {
                    // Clear is only recorded here and applied at the end of the block, because the
                    // labels below still read LevelCheck; setting it to null earlier would throw
                    // on the IterationCount read.
                    bool clear = false;

                    // SHOW and Clear appear only when the check failed for completeness or for
                    // groups.
                    if (LevelCheck.Completeness == false || LevelCheck.GroupCheckResult == false)
                    {
                        GUILayout.BeginHorizontal();
                        if (GUILayout.Button(
                            "SHOW",
                            GUILayout.Width(150f)))
                        {
                            GameplayHelper.SetMosaicState(StateMachine, LevelPair, true, true);
                        }

                        if (GUILayout.Button(
                            "Clear",
                            GUILayout.Width(150f)))
                        {
                            clear = true;
                        }

                        GUILayout.EndHorizontal();
                    }

                    GUILayout.Label("iteration count: " + LevelCheck.IterationCount);

                    if (LevelCheck.Completeness == true && LevelCheck.GroupCheckResult == true)
                    {
                        GUILayout.Label("OK");
                    }

                    if (LevelCheck.Completeness == false)
                    {
                        GUILayout.Label("Completeness: BAD");

                        foreach (var unknownCell in LevelCheck.UnknownCellDict)
                        {
                            if (unknownCell.Value.Any())
                            {
                                // The slot key is shown 1-based, so slot 0 prints as Color 1.
                                GUILayout.Label(
                                    $"Color {unknownCell.Key.Value + 1} not completed. Unknown cell count = {unknownCell.Value.Count}");
                            }
                        }
                    }

                    if (LevelCheck.GroupCheckResult == false)
                    {
                        GUILayout.Label(
                            "Group check: BAD"
                        );
                    }

                    if (clear)
                    {
                        LevelCheck = null;
                        LevelProgress = null;
                        RefreshUnknown();
                    }
                }


                GUILayout.EndVertical();
            }

            // The move controls and the slot's colour count appear only while a non-empty slot is
            // selected.
            if (LevelPair != null && GameplayHelper.NotEmptyColor(EditorPanelGui.SelectedColorButtonIndex))
            {
                {
                    GUILayout.BeginHorizontal();

                    // The button is tested first, so it is still drawn at the lowest slot; the
                    // bound test only blocks a move past the end. The same holds for >> at
                    // MaxIndex.
                    if (GUILayout.Button(
                        $"<<")
                        && EditorPanelGui.SelectedColorButtonIndex != SetInfoHelper.LevelColorSlot.MinIndex)
                    {
                        MoveColor(-1);
                    }

                    GUILayout.Label(
                        LevelPair.LevelData.GetColorCount(EditorPanelGui.SelectedColorButtonIndex).ToString()
                    );

                    if (GUILayout.Button(
                        $">>"
                    )
                        && EditorPanelGui.SelectedColorButtonIndex != SetInfoHelper.LevelColorSlot.MaxIndex)
                    {
                        MoveColor(1);
                    }

                    GUILayout.EndHorizontal();
                }
            }

            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Selects the neighbouring slot, exchanges the two slots in LevelData and redraws the
        /// cells and buttons. For example, with slot 2 selected and a delta of +1, the panel
        /// selects 3 and SwapColor(2, 3) runs, so the selection follows the swapped colour.
        /// </summary>
        private void MoveColor(int indexDeta)
        {
            var selectedIndex = EditorPanelGui.SelectedColorButtonIndex;
            var neighbourIndex =EditorPanelGui.SelectedColorButtonIndex.Plus(indexDeta);
            EditorPanelGui.OnColorButtonClick(EditorPanelGui.SelectedColorButtonIndex.Plus(indexDeta));
            LevelPair.LevelData.SwapColor(selectedIndex, neighbourIndex);
            EditorGridManager.RefreshCells();
            RefreshButtonColor();
        }

        private void PaletteGui()
        {
        }

        /// <summary>
        /// Tears down the open level: the grid manager is destroyed, the level, progress and check
        /// references are set to null and both panels are hidden.
        /// </summary>
        private void SetSelectLevelState()
        {
            if (EditorGridManager != null)
            {
                EditorGridManager.Destroy();
                EditorGridManager = null;
            }

            State = StateType.SelectLevel;
            LevelPair = null;
            LevelProgress = null;
            LevelCheck = null;
            EditorPanelGui.SetActive(false);
            PalettePanelGui.SetActive(false);
        }

        /// <summary>
        /// Only records the level and switches screens. No grid is built for the delete or rename
        /// dialogs.
        /// </summary>
        private void SetDeleteLevelState(LevelPair levelPair)
        {
            LevelPair = levelPair;
            State = StateType.DeleteLevel;
        }

        private void SetRenameLevelState(LevelPair levelPair)
        {
            LevelPair = levelPair;
            LevelName = levelPair.LevelName;
            State = StateType.RenameLevel;
        }

        /// <summary>
        /// An existing grid manager is reused, which is the case on return from the palette. The
        /// text fields are refilled from the level, the slot buttons are recoloured and the lowest
        /// slot is selected.
        /// </summary>
        private void SetEditLevelState(LevelPair levelPair)
        {
            if (EditorGridManager == null)
            {
                EditorGridManager = new EditorGridManager(
                    StateMachineData.ResourceReferenceManager,
                    levelPair.LevelData,
                    EditorSceneHierarchy);
            }

            LevelPair = levelPair;
            // These copies overwrite any unsaved text typed into the fields before the state was
            // re-entered.
            Caption = LevelPair.LevelData.Caption;
            RowCount = LevelPair.LevelData.LevelGrid.RowCount.ToString();
            ColumnCount = LevelPair.LevelData.LevelGrid.ColumnCount.ToString();
            State = StateType.EditLevel;
            RefreshButtonColor();
            // The first slot is selected on entry, which also refreshes the unknown marks and
            // group counters for it.
            OnColorButtonClick(SetInfoHelper.LevelColorSlot.MinIndex);
            EditorPanelGui.SetActive(true);
            PalettePanelGui.SetActive(false);
        }

        /// <summary>
        /// The edit panel and the grid stay up while the palette panel is shown on top.
        /// </summary>
        private void SetPaletteState()
        {
            State = StateType.Pallete;
            PalettePanelGui.SetActive(true);
        }

        /// <summary>
        /// Re-entering the edit state with the same level reuses its grid and selects the lowest
        /// slot again.
        /// </summary>
        public void OnPaletteCloseButtonClick()
        {
            SetEditLevelState(LevelPair);
        }

        public void OnPaletteColorButtonClick(Index1<PaletteSlot> index1)
        {
            PalettePanelGui.OnColorButtonClick(index1);
        }

        public void OnPaletteSetColorButtonClick()
        {
            PalettePanelGui.OnSetColorButtonClick();
        }

        /// <summary>
        /// If a non-empty level slot and a palette slot (IsJust) are both selected, the palette
        /// colour is stored in that level slot, and the button and cells are recoloured. Either
        /// way, control then returns to the edit state.
        /// </summary>
        public void OnPaletteSelectButtonClick()
        {
            if (GameplayHelper.NotEmptyColor(EditorPanelGui.SelectedColorButtonIndex))
            {
                if (PalettePanelGui.SelectedColorButtonIndex.IsJust)
                {
                    var colorCrystalIndex = PalettePanelGui.GetSelectedColorCrystal();

                    LevelPair.LevelData.ColorCrystalArray.Set(EditorPanelGui.SelectedColorButtonIndex,
                        colorCrystalIndex);

                    EditorPanelGui.SetButtonColor(
                        EditorPanelGui.SelectedColorButtonIndex,
                        colorCrystalIndex);

                    EditorGridManager.RefreshCells();
                }
            }

            SetEditLevelState(LevelPair);
        }

        /// <summary>
        /// Clears the cache and checks every level with the current toggle values; each level's
        /// progress output is discarded. An entry is keyed by the level's LevelData object.
        /// </summary>
        private void CheckAll()
        {
            LevelCheckDictionary.Clear();

            foreach (var levelNumber in StateMachineData.LevelDataBase.LevelList)
            {
                var levelPair = StateMachineData.LevelDataBase.Get(levelNumber);
                LevelProgress levelProgress = null;

                var levelCheck = BotController.CheckLevel(levelPair.LevelData, levelPair.LevelNumber,
                    ExpertMode ? GameplayMode.Expert : GameplayMode.Normal, out levelProgress,
                    StateMachineData.DataBase, SeparateColor);

                LevelCheckDictionary.Add(levelPair.LevelData, levelCheck);
            }
        }

        /// <summary>
        /// Cached check results are dropped, and every level's colour slots are sorted in the
        /// stored data.
        /// </summary>
        private void SortAll()
        {
            LevelCheckDictionary.Clear();

            foreach (var levelNumber in StateMachineData.LevelDataBase.LevelList)
            {
                var levelPair = StateMachineData.LevelDataBase.Get(levelNumber);

                levelPair.LevelData.SortColor();
            }
        }

        /// <summary>
        /// The list shown on the selection screen, chosen with ModeButton.
        /// </summary>
        private enum ModeType
        {
            Select,
            File,
            Manage,
        }

        /// <summary>
        /// The screen OnGui draws. Only EditLevel also acts in OnUpdate.
        /// </summary>
        private enum StateType
        {
            SelectLevel,
            RenameLevel,
            DeleteLevel,
            EditLevel,
            Pallete,
        }
    }
}
