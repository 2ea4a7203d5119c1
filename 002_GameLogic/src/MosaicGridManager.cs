/*
 * Builds and animates the visual grid of a mosaic puzzle level. The constructor creates one cell
 * render per grid cell, a frame per row and column, and a progress render per color slot, then
 * lays out the background, the dividers between 5×5 blocks and the border lines. OnUpdate is
 * driven once per frame with the elapsed time. It advances the grid-center tweens and shake,
 * pushes colors published by the eye controller onto the grid sprites, and updates every cell with
 * a shift summed from active wave and impact modificators. Refresh methods redraw cells and lines
 * from LevelProgress for the currently selected color index, while AddWave, SetShakedCell and
 * AddGridShake feed state that the next OnUpdate consumes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using DataBaseLib;

namespace GameLogic
{
    public class MosaicGridManager : IRender
    {
        #region Fields
        private readonly MosaicSceneHierarchy MosaicSceneHierarchy;
        private readonly MosaicEyeController MosaicEyeController;
        private readonly LevelData LevelData;
        private readonly LevelProgress LevelProgress;

        /// <summary>
        /// Block size in cells: dividers are placed after every 5th row and column, and every 5th
        /// border line uses the "main" prefab.
        /// </summary>
        const int CrossStep = 5;
        /// <summary>
        /// Forwards to the canvas that the constructor creates, so it can be called any time after
        /// construction.
        /// </summary>
        public void SetListener(MosaicGridCanvas.IListener listener)
        {
            MosaicGridCanvas.SetListener(listener);
        }

        /// <summary>
        /// Cell renders indexed by grid coordinate; every slot is filled in the constructor.
        /// </summary>
        private readonly Array2<LevelGrid, MosaicCellRender> CellRender;
        private readonly Array1<LevelRow, LineFrame> RowFrame;
        private readonly Array1<LevelColumn, LineFrame> ColumnFrame;
        private readonly PaletteData PaletteData;

        /// <summary>
        /// The three sprite lists group renderers by which eye-controller color OnUpdate gives
        /// them: Total takes TotalVersionColor (only the background is added), Border takes
        /// BorderVersionColor, Cross takes LineColorVersion.
        /// </summary>
        private readonly List<SpriteRenderer> TotalSpriteRendererList = new List<SpriteRenderer>();
        private readonly List<SpriteRenderer> BorderSpriteRendererList = new List<SpriteRenderer>();
        public readonly List<SpriteRenderer> CrossSpriteRendererList = new List<SpriteRenderer>();
        public bool Destroyed { get; private set; }

        readonly ResourceReferenceManager ResourceReferenceManager;

        /// <summary>
        /// Center position and scale are tweened values; OnUpdate writes their current values to
        /// GridCenterGameObject every frame.
        /// </summary>
        private readonly MoveableVector3 CenterPosition = new MoveableVector3();
        private readonly MoveableFloat CenterScale = new MoveableFloat(0);
        /// <summary>
        /// Initial x scale of the grid center, used as the base for the zoom scales in ShowResult.
        /// </summary>
        readonly float CenterStartScale;

        readonly LineSpecular LineSpecular;

        /// <summary>
        /// Active wave and impact shifts; AddWave appends, OnUpdate removes entries once TimeExired
        /// reports true.
        /// </summary>
        public readonly List<PositionModificator> PositionModificatorList = new List<PositionModificator>();
        readonly MosaicFonRender MosaicFonRender;

        public readonly MosaicGridCanvas MosaicGridCanvas;

        readonly SimpleAnimator GridShakeAnimator = new SimpleAnimator(1);

        readonly Array1<LevelColorSlot, ColorProgressRender> ColorProgressRender;

        /// <summary>
        /// Starts at a coordinate outside any grid, so the first SetShakedCell call with a real
        /// cell always differs and rebuilds the shaked set.
        /// </summary>
        Index2<LevelGrid> ShakeCenterCellCoord = new Index2<LevelGrid>(-10, -10);
        readonly HashSet<Index2<LevelGrid>> ShakedCellCoordList = new HashSet<Index2<LevelGrid>>();

        #region Const
        /// <summary>
        /// A specular band sweeps the cells once every 20 time units, moving one diagonal every 0.2
        /// and lighting each cell for 1 unit.
        /// </summary>
        public const float ColorSpecularPeriod = 20;
        const float SpecularCoordTimeShift = 0.2f;
        const float SpecularLength = 1;
        #endregion

        /// <summary>
        /// Accumulated elapsed time since construction; drives the color specular and the shake
        /// wobble.
        /// </summary>
        float Time;
        #endregion

        public MosaicGridManager(ResourceReferenceManager resourceReferenceManager, IStateMachineShowTooltipPanel stateMachine, 
            MosaicSceneHierarchy mosaicSceneHierarchy, LevelData levelData, LevelProgress levelProgress, PaletteData paletteData,
            MosaicEyeController mosaicEyeController)
        {
            ResourceReferenceManager = resourceReferenceManager;
            MosaicEyeController = mosaicEyeController;
            MosaicSceneHierarchy = mosaicSceneHierarchy;
            PaletteData = paletteData;

            LevelData = levelData;
            LevelProgress = levelProgress;

            // Tweens start from the scene's own layout of the grid center, so nothing jumps on the
            // first update.
            CenterPosition.Set(MosaicSceneHierarchy.GridCenterGameObject.transform.localPosition);
            CenterStartScale = MosaicSceneHierarchy.GridCenterGameObject.transform.localScale.x;
            CenterScale.Set(CenterStartScale);

            LineSpecular = new LineSpecular(MosaicSceneHierarchy, LevelData);

            // The canvas is parented to the grid object and starts in the click mode stored in the
            // level progress.
            MosaicGridCanvas = GameLogic.MosaicGridCanvas.Create(stateMachine, MosaicEyeController, MosaicSceneHierarchy.GridGameObject);
            MosaicGridCanvas.SetMode(LevelProgress.ClickMode);

            CellRender = new Array2<LevelGrid, MosaicCellRender>(LevelData.LevelGrid);
            foreach (var cellCoord in CellRender.TraverseIndex())
            {
                CellRender[cellCoord] = new MosaicCellRender(resourceReferenceManager, cellCoord, mosaicEyeController, MosaicSceneHierarchy.GridGameObject);
            }

            RowFrame = new Array1<LevelRow, LineFrame>(LevelData.LevelGrid.LevelRow);
            foreach (var rowCoord in RowFrame.TraverseIndex())
            {
                RowFrame[rowCoord] = new LineFrame(LineType.Row, rowCoord.Value, MosaicSceneHierarchy.GridGameObject, MosaicEyeController);
            }

            ColumnFrame = new Array1<LevelColumn, LineFrame>(LevelData.LevelGrid.LevelColumn);
            foreach (var columnCoord in ColumnFrame.TraverseIndex())
            {
                ColumnFrame[columnCoord] = new LineFrame(LineType.Column, columnCoord.Value, MosaicSceneHierarchy.GridGameObject, MosaicEyeController);
            }

            // One progress render per color slot; its color comes from slot to crystal (LevelData)
            // to palette color.
            ColorProgressRender = new Array1<LevelColorSlot, ColorProgressRender>(LevelProgress.ColorProgressList.SetInfo);
            foreach (var colorIndex in ColorProgressRender.TraverseIndex())
            {
                var colorCrystal = LevelData.ColorCrystalArray.Get(colorIndex);
                var color = PaletteData.GetColor(colorCrystal);

                ColorProgressRender[colorIndex] = new ColorProgressRender(mosaicEyeController, levelProgress.ColorProgressList.Get(colorIndex),
                    MosaicSceneHierarchy.GridGameObject, color);
            }

            MosaicFonRender = new MosaicFonRender(MosaicSceneHierarchy.GridGameObject, LevelData);

            // Runs last because it only needs the grid's row and column counts and the grid
            // object, not the renders built above.
            GenerateCross();
        }

        /// <summary>
        /// Creates the static decoration sprites under GridGameObject and stores their renderers in
        /// the three lists so OnUpdate can recolor them later.
        /// </summary>
        private void GenerateCross()
        {

            // background
            var backgroundGameObject = RenderHelper.CreateGameObject("Gameplay/GridFramePref");
            backgroundGameObject.transform.SetParent(MosaicSceneHierarchy.GridGameObject.transform);
            // The background sits at the middle of the cell index range, e.g. 15 rows gives row 7,
            // and at z 4.1, beyond the borders at 4 and the dividers at 0.1.
            backgroundGameObject.transform.localPosition = 
                GridHelper.ToVector3Local((LevelData.LevelGrid.RowCount - 1) * 0.5f, (LevelData.LevelGrid.ColumnCount - 1) * 0.5f, 4.1f);
            backgroundGameObject.transform.localScale = RenderHelper.FloatToScale(1);

            var backgroundSpriteRenderer = backgroundGameObject.GetComponent<SpriteRenderer>();
            // The size covers the grid plus 1.2 cells in each dimension, a 0.6-cell margin on each
            // side.
            backgroundSpriteRenderer.size = GridHelper.AbsVector3(GridHelper.CellCoordShiftToVector3Local(
                new Vector2(LevelData.LevelGrid.RowCount + 1.2f, LevelData.LevelGrid.ColumnCount + 1.2f)));
            this.TotalSpriteRendererList.Add(backgroundSpriteRenderer);

            //cross
            var rowBlockCount = LevelData.LevelGrid.RowCount / CrossStep;
            var columnBlockCount = LevelData.LevelGrid.ColumnCount / CrossStep;

            // rowBlockCount - 1 inner dividers. For 15 rows there are 2, at row positions 4 and 9.
            foreach (var i in Helper.Traverse(rowBlockCount - 1))
            {
                var gameObject = RenderHelper.CreateGameObject("Gameplay/CrossHorisontalPref");
                gameObject.transform.SetParent(MosaicSceneHierarchy.GridGameObject.transform);
                // For i = 0 this divider sits at row 4, starting from the outer edge at column
                // -0.5, with x scale 4.5 (CrossStep - 0.5).
                gameObject.transform.localPosition = GridHelper.ToVector3Local((i + 1) * CrossStep - 1, -0.5f, 0.1f);
                gameObject.transform.localScale = new Vector3(CrossStep - 0.5f, 1, 1);

                var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                this.CrossSpriteRendererList.Add(spriteRenderer);
            }
            foreach (var i in Helper.Traverse(columnBlockCount - 1))
            {
                // Same as the horizontal dividers, with rows and columns swapped.
                var gameObject = RenderHelper.CreateGameObject("Gameplay/CrossVerticalPref");
                gameObject.transform.SetParent(MosaicSceneHierarchy.GridGameObject.transform);
                gameObject.transform.localPosition = GridHelper.ToVector3Local(-0.5f, (i + 1) * CrossStep - 1, 0.1f);
                gameObject.transform.localScale = new Vector3(1, CrossStep - 0.5f, 1);

                var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                this.CrossSpriteRendererList.Add(spriteRenderer);
            }

            foreach (var i in Helper.Traverse(rowBlockCount - 1))
            {
                foreach (var j in Helper.Traverse(columnBlockCount - 1))
                {
                    {
                        // Each inner block corner gets a center piece plus one horizontal and one
                        // vertical segment; for a 15×15 grid the corners are (4,4), (4,9), (9,4)
                        // and (9,9).
                        var gameObject = RenderHelper.CreateGameObject("Gameplay/CrossCenterPref");
                        gameObject.transform.SetParent(MosaicSceneHierarchy.GridGameObject.transform);
                        gameObject.transform.localPosition = GridHelper.ToVector3Local((i + 1) * CrossStep - 1, (j + 1) * CrossStep - 1, 0.1f);
                        gameObject.transform.localScale = RenderHelper.FloatToScale(1);

                        var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                        this.CrossSpriteRendererList.Add(spriteRenderer);
                    }

                    {
                        var gameObject = RenderHelper.CreateGameObject("Gameplay/CrossHorisontalPref");
                        gameObject.transform.SetParent(MosaicSceneHierarchy.GridGameObject.transform);
                        // The column works out to (j + 1) * CrossStep, one column past the corner
                        // piece, so the segment begins right after it.
                        gameObject.transform.localPosition = GridHelper.ToVector3Local((i + 1) * CrossStep - 1, (j + 1) * CrossStep - 0.5f + 0.5f, 0.1f);

                        // The segment after the last inner corner stretches to 4.5 to reach the
                        // grid edge; the others are 4 long and stop at the next corner. For 15
                        // columns, columnBlockCount is 3 and j == 1 is the last.
                        if (j == (columnBlockCount - 2))
                        {
                            gameObject.transform.localScale = new Vector3(CrossStep - 0.5f, 1, 1);
                        }
                        else
                        {
                            gameObject.transform.localScale = new Vector3(CrossStep - 1, 1, 1);
                        }

                        var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                        this.CrossSpriteRendererList.Add(spriteRenderer);
                    }

                    {
                        var gameObject = RenderHelper.CreateGameObject("Gameplay/CrossVerticalPref");
                        gameObject.transform.SetParent(MosaicSceneHierarchy.GridGameObject.transform);
                        gameObject.transform.localPosition = GridHelper.ToVector3Local((i + 1) * CrossStep - 0.5f + 0.5f, (j + 1) * CrossStep - 1, 0.1f);

                        // Same end-of-grid rule as above, checked on the row block index.
                        if (i == (rowBlockCount - 2))
                        {
                            gameObject.transform.localScale = new Vector3(1, CrossStep - 0.5f, 1);
                        }
                        else
                        {
                            gameObject.transform.localScale = new Vector3(1, CrossStep - 1, 1);
                        }

                        var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                        this.CrossSpriteRendererList.Add(spriteRenderer);
                    }
                }
            }

            // One line per cell boundary, so 15 rows give 16 lines at i - 0.5 = -0.5 … 14.5; those
            // with i = 0, 5, 10 and 15 use the main prefab.
            foreach (var i in Helper.Traverse(LevelData.LevelGrid.RowCount + 1))
            {
                var gameObject = i % CrossStep == 0 ? RenderHelper.CreateGameObject("Gameplay/BorderLineMainHorisontalPref"):
                    RenderHelper.CreateGameObject("Gameplay/BorderLineHorisontalPref");
                gameObject.transform.SetParent(MosaicSceneHierarchy.GridGameObject.transform);
                gameObject.transform.localPosition = GridHelper.ToVector3Local(i - 0.5f, -0.5f, 4f);
                gameObject.transform.localScale = RenderHelper.FloatToScale(1);

                var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                this.BorderSpriteRendererList.Add(spriteRenderer);
            }
            foreach (var i in Helper.Traverse(LevelData.LevelGrid.ColumnCount + 1))
            {
                var gameObject = i % CrossStep == 0 ? RenderHelper.CreateGameObject("Gameplay/BorderLineMainVerticalPref"):
                    RenderHelper.CreateGameObject("Gameplay/BorderLineVerticalPref");
                gameObject.transform.SetParent(MosaicSceneHierarchy.GridGameObject.transform);
                // Same scheme as the row lines, with the offset applied to the column coordinate.
                gameObject.transform.localPosition = GridHelper.ToVector3Local(-0.5f, -0.5f + i, 4f);
                gameObject.transform.localScale = RenderHelper.FloatToScale(1);

                var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                this.BorderSpriteRendererList.Add(spriteRenderer);
            }
        }

        /// <summary>
        /// Phase-shifts the time by the cell's diagonal (row + column) * 0.2, wraps it into the
        /// 20-unit period, and returns a pulse only during the first unit. Example: cell (3,2) has
        /// shift 1.0; at Time 21.5 the wrapped value is 0.5, so Impulse(0.5); at Time 23 it is 2,
        /// progress exceeds 1 and the result is 0.
        /// </summary>
        float GetColorSpeculatAlpha(Index2<LevelGrid> coord)
        {
            var shift = (coord.Value1 + coord.Value2) * SpecularCoordTimeShift;
            var x = Helper.Mod(Time - shift, ColorSpecularPeriod);
            var progress = x / SpecularLength;

            if (progress > 1)
            {
                return 0;
            }
            return Helper.Impulse(progress);
        }

        public void OnUpdate(float elapse)
        {
            // Time advances before anything reads it, so all cells in this frame share the same
            // value.
            Time += elapse;

            this.MosaicGridCanvas.OnUpdate(elapse);
            CenterPosition.OnUpdate(elapse);
            CenterScale.OnUpdate(elapse);

            this.LineSpecular.OnUpdate(elapse);
            MosaicFonRender.OnUpdate(elapse);

            // Applied after the tweens advance, so the transform shows this frame's values.
            MosaicSceneHierarchy.GridCenterGameObject.transform.localPosition = CenterPosition.Current;
            MosaicSceneHierarchy.GridCenterGameObject.transform.localScale = RenderHelper.FloatToScale(CenterScale.Current);

            // Colors are pushed only when the versioned value reports a change, not on every frame
            // for every sprite.
            if (this.MosaicEyeController.LineColorVersion.Changed)
            {
                var color = this.MosaicEyeController.LineColorVersion.CurrentValue;

                foreach (var spriteRenderer in this.CrossSpriteRendererList)
                {
                    spriteRenderer.color = color;
                }
            }
            if (this.MosaicEyeController.TotalVersionColor.Changed)
            {
                var totalColor = this.MosaicEyeController.TotalVersionColor.CurrentValue;

                foreach (var spriteRenderer in this.TotalSpriteRendererList)
                {
                    spriteRenderer.color = totalColor;
                }
            }
            if (this.MosaicEyeController.BorderVersionColor.Changed)
            {
                var borderColor = this.MosaicEyeController.BorderVersionColor.CurrentValue;

                foreach (var spriteRenderer in this.BorderSpriteRendererList)
                {
                    spriteRenderer.color = borderColor;
                }
            }

            // The shake vector is computed from the global Time, and its strength fades with the
            // animator's progress.
            GridShakeAnimator.OnUpdate(elapse);
            if (GridShakeAnimator.InProgress)
            {
                var shakeVector = GetShakeShift(Time, GridShakeAnimator.Progress);
                // When the animator reports Finished, the grid is placed exactly at GridConer, so
                // no fractional offset is left behind.
                if (GridShakeAnimator.Finished)
                {
                    this.MosaicSceneHierarchy.GridGameObject.transform.localPosition = this.MosaicSceneHierarchy.GridConer;
                }
                else
                {
                    this.MosaicSceneHierarchy.GridGameObject.transform.localPosition = this.MosaicSceneHierarchy.GridConer + shakeVector;    
                }
                
            }

            
            // Each cell gets the global Time, the frame's elapse, its summed modificator shift,
            // and whether it is in the current shaked set.
            foreach (var objectIndexPair in CellRender.TraverseWithIndex())
            {
                var mosaicCellRender = objectIndexPair.Object;

                mosaicCellRender.OnUpdate(Time, elapse, this.GetCellPositionShift(mosaicCellRender.CellCoord),
                    ShakedCellCoordList.Contains(mosaicCellRender.CellCoord));

                // The specular alpha is only pushed while TotalVisible is at one; otherwise cells
                // keep whatever alpha they last received.
                if (this.MosaicEyeController.TotalVisible.IsOne())
                {
                    mosaicCellRender.SetColorSpecularAlpha(GetColorSpeculatAlpha(objectIndexPair.Index));
                }
            }

            foreach (var rowFrame in RowFrame)
            {
                rowFrame.OnUpdate(elapse);
            }
            foreach (var columnFrame in ColumnFrame)
            {
                columnFrame.OnUpdate(elapse);
            }

            foreach (var lineRender in ColorProgressRender)
            {
                lineRender.OnUpdate(elapse);
            }

            // Modificators advance after the cells read their shifts, so cell offsets use the
            // modificator state from the previous update.
            foreach (var positionModificator in PositionModificatorList)
            {
                positionModificator.OnUpdate(elapse);
            }

            // Expired entries are dropped only after their final update has run this frame.
            PositionModificatorList.RemoveAll(p => p.TimeExired());
        }

        /// <summary>
        /// Adds the shift of every active modificator, so overlapping waves stack; with an empty
        /// list the result is the zero vector.
        /// </summary>
        Vector2 GetCellPositionShift(Index2<LevelGrid> cellCoord)
        {
            var result = new Vector2(0, 0);
            foreach (var positionModificator in PositionModificatorList)
            {
                result += positionModificator.GetShift(cellCoord);
            }
            return result;
        }


        /// <summary>
        /// The Destroyed flag makes repeat calls do nothing; only the cell renders are destroyed
        /// here.
        /// </summary>
        public void Destroy()
        {
            if (!Destroyed)
            {
                foreach (var mosaicCellRender in this.CellRender)
                {
                    mosaicCellRender.Destroy();
                }

                Destroyed = true;
            }
        }

        /// <summary>
        /// Same sequence as RefreshColorProgressRender, except every cell is emptied instead of
        /// redrawn from progress.
        /// </summary>
        public void RefreshClear()
        {
            RefreshLine();

            RefreshCellsClear();
            RefreshColor();
        }

        public void RefreshColorProgressRender()
        {
            RefreshLine();

            RefreshCells();
            RefreshColor();
        }

        /// <summary>
        /// Maps the selected color slot to its crystal and palette color and hands it to the eye
        /// controller.
        /// </summary>
        void RefreshColor()
        {
            var colorCrystal = LevelData.ColorCrystalArray.Get(LevelProgress.SelectedColorIndex);
            var color = PaletteData.GetColor(colorCrystal);
            this.MosaicEyeController.SetColor(color);
        }
        void RefreshLine()
        {
            //line
            foreach (var colorProgressRender in ColorProgressRender)
            {
                // Only the progress render whose color index matches the selected one is shown.
                colorProgressRender.SetVisible(CompareHelper.IsEqual(colorProgressRender.ColorProgress.ColorIndex, LevelProgress.SelectedColorIndex));
            }
        }

        void RefreshCellClear(Index2<LevelGrid> cellCoord)
        {
            //cell
            CellRender.Get(cellCoord).SetEmpty();
        }

        /// <summary>
        /// An opened cell shows its true color from LevelData. Otherwise the marks come from the
        /// selected color's progress: a mistake takes precedence over a dot, and neither gives an
        /// empty cell. Changing the selected color therefore changes which marks appear.
        /// </summary>
        public void RefreshCell(Index2<LevelGrid> cellCoord, bool animation, bool playSound)
        {
            var cell = CellRender.Get(cellCoord);

            if (LevelProgress.CellOpened.Get(cellCoord))
            {
                var colorIndex = LevelData.CellColor.Get(cellCoord);
                var colorCrystal = LevelData.ColorCrystalArray.Get(colorIndex);

                cell.SetColor(colorCrystal, animation, playSound, PaletteData.GetColor(colorCrystal));
            }
            else
            {
                if( LevelProgress.ColorProgressList.Get(LevelProgress.SelectedColorIndex).CellMistake.Get(cellCoord) )
                {
                    cell.SetDotMistake(animation);
                }
                else if (LevelProgress.ColorProgressList.Get(LevelProgress.SelectedColorIndex).CellDot.Get(cellCoord))
                {
                    cell.SetDot(animation, playSound);
                }
                else
                {
                    cell.SetEmpty();
                }
            }
        }

        /// <summary>
        /// The old cell is redrawn from progress without animation or sound, then the destination
        /// cell animates the move. A dot moves as a dot; otherwise the color shown is the
        /// destination cell's true color from LevelData.
        /// </summary>
        public BlastMoveFxObject BlastMove(Index2<LevelGrid> oldCellCoord, Index2<LevelGrid> newCellCoord, bool dot,
            Vector3 blastVector)
        {
            var toCell = CellRender.Get(newCellCoord);

            this.RefreshCell(oldCellCoord, false, false);

            if (dot)
            {
                return toCell.BlastMoveDot(oldCellCoord, blastVector);
            }

            var colorIndex = LevelData.CellColor.Get(newCellCoord);
            var colorCrystal = LevelData.ColorCrystalArray.Get(colorIndex);

            return toCell.BlastMoveColor(oldCellCoord, colorCrystal, PaletteData.GetColor(colorCrystal), blastVector);
        }

        /// <summary>
        /// Empties every cell, then refreshes all row and column progress renders.
        /// </summary>
        void RefreshCellsClear()
        {
            foreach (var cellRender in this.CellRender)
            {
                var cellCoord = cellRender.CellCoord;
                RefreshCellClear(cellCoord);
            }

            RefreshColorProgress();
        }
        public void RefreshCells()
        {
            // Redraws each cell from progress without animation or sound, then refreshes all row
            // and column progress renders.
            foreach (var cellRender in this.CellRender)
            {
                var cellCoord = cellRender.CellCoord;
                RefreshCell(cellCoord, false, false);
            }

            RefreshColorProgress();
        }
        public void RefreshColorProgress()
        {
            foreach (var colorProgressRender in this.ColorProgressRender)
            {
                this.Refresh(colorProgressRender);
            }
        }
        /// <summary>
        /// Refreshes every row and column progress render of one color.
        /// </summary>
        public void Refresh( ColorProgressRender colorProgressRender)
        {
            foreach (var rowProgressRender in colorProgressRender.RowProgressRender)
            {
                rowProgressRender.Refresh(); 
            }

            foreach (var columnProgressRender in colorProgressRender.ColumnProgressRender)
            {
                columnProgressRender.Refresh();
            }
        }

        public void AddWave(Index2<LevelGrid> cellCoord, float amplitude, PositionModificatorType positionModificatorType)
        {
            switch (positionModificatorType)
            {
                case PositionModificatorType.Wave:
                    PositionModificatorList.Add(new WavePositionModificator(amplitude, cellCoord));
                    break;
                case PositionModificatorType.Impact:
                    PositionModificatorList.Add(new ImpactPositionModificator(amplitude, cellCoord));
                    break;
                default:
                    // Any modificator type other than Wave or Impact throws.
                    throw new Exception();
            }
        }

        /// <summary>
        /// Restores the off-grid center, so the next SetShakedCell always rebuilds the set.
        /// </summary>
        public void ResetShakedCell()
        {
            ShakeCenterCellCoord = new Index2<LevelGrid>(-10, -10);
            ShakedCellCoordList.Clear();
        }
        public void SetShakedCell(Index2<LevelGrid> centerCellCoord, IEnumerable<IndexDelta2<LevelGrid>> shiftCellCoordList)
        {
            // The set is rebuilt only when the center changes; a repeat call with the same center
            // keeps the old set even if the offset list differs.
            if (!CompareHelper.IsEqual(ShakeCenterCellCoord, centerCellCoord))
            {
                ShakeCenterCellCoord = centerCellCoord;
                ShakedCellCoordList.Clear();

                foreach (var deltaCellCoord in shiftCellCoordList)
                {
                    var currentCellCoord = centerCellCoord.Plus(deltaCellCoord);
                    // Offsets that BonusAffectOnCell rejects are left out of the set.
                    if (this.LevelProgress.BonusAffectOnCell(currentCellCoord))
                    {
                        ShakedCellCoordList.Add(currentCellCoord);
                    }
                }
            }
        }

        public void AddGridShake()
        {
            GridShakeAnimator.Start();
        }

        /// <summary>
        /// Wobbles with amplitude 0.03 on two sine frequencies (45 and 60 rad per time unit) and
        /// fades linearly; at progress 0.5 the peak offset is 0.015, at 1 it is zero.
        /// </summary>
        static Vector3 GetShakeShift(float time, float progress)
        {
            return new Vector3(0.03f * Mathf.Sin(time * 45), 0.03f * Mathf.Sin(time * 60), 0) * (1 - progress);
        }

        public void ShowGrid()
        {
            this.MosaicEyeController.TotalVisible.Set(true);
            this.MosaicEyeController.BorderVisible.Set(true);
        }

        /// <summary>
        /// Both phases hide the line specular; any phase other than 1 or 2 does nothing more.
        /// </summary>
        public void ShowResult(int phase)
        {
            LineSpecular.SetVisible( false );

            switch (phase)
            {
                case 1:
                    SoundManager.Instance.Play(SoundType.Win);

                    foreach (var mosaicCellRender in CellRender)
                    {
                        mosaicCellRender.HideDot();
                    }

                    // The zoom is inversely proportional to the row count: with a start scale of 1
                    // and 15 rows, 18 / 15 = 1.2, eased over 0.5 toward the origin.
                    var phase1Scale = this.CenterStartScale * 18 / LevelProgress.LevelData.LevelGrid.RowCount;
                    CenterScale.MoveToWithConstTime(phase1Scale, 0.5f, Helper.Cos, false);
                    CenterPosition.MoveWithConstTime(new Vector3(0, 0, 0), 0.5f, Helper.Cos, false);
                    this.MosaicEyeController.BorderVisible.Set(false);

                    MosaicFonRender.Show();
                    break;
                case 2:
                    const float CenterPositionY = 4.4f;
                    // With a start scale of 1 and 15 rows, 7 / 15 ≈ 0.47, eased over 1 toward y =
                    // 4.4.
                    var phase2Scale = this.CenterStartScale * 7 / LevelProgress.LevelData.LevelGrid.RowCount;
                    CenterScale.MoveToWithConstTime(phase2Scale, 1f, Helper.Cos, false);
                    CenterPosition.MoveWithConstTime(new Vector3(0, CenterPositionY, 0), 1f, Helper.Cos, false);
                    this.MosaicEyeController.BorderVisible.Set(false);
                    break;
            }
        }

        /// <summary>
        /// Refreshes the group's render, then starts the completion specular on Count consecutive
        /// cells starting at TruePosition along the group's row or column, as resolved for the
        /// selected color. Returns the group render's wave explosion effect.
        /// </summary>
        public IFxObject SetGroupCompletion(GroupProgress groupProgress)
        {
            var groupProgressRender = Find(groupProgress);
            groupProgressRender.Refresh();

            LineCellInfo lineCellInfo = null;
            if (groupProgress.LineType == LineType.Row)
            {
                lineCellInfo = new RowCellInfo(new Index1<LevelRow>(groupProgress.LineIndex), LevelProgress.SelectedColorIndex,
                    LevelProgress);
            }
            else
            {
                lineCellInfo = new ColumnCellInfo(new Index1<LevelColumn>(groupProgress.LineIndex), LevelProgress.SelectedColorIndex,
                    LevelProgress);
            }

            foreach (var i in Helper.Traverse(groupProgress.Count))
            {
                var cellCoord = lineCellInfo.GetCellCoord(groupProgress.TruePosition + i);
                this.CellRender.Get(cellCoord).StartGroupCompletionSpecular();
            }

            return groupProgressRender.CreateWaveExplosion();
        }

        public void RemoveGroupCompletion(GroupProgress groupProgress)
        {
            var groupProgressRender = Find(groupProgress);
            groupProgressRender.Refresh();
        }

        /// <summary>
        /// Searches each color's progress renders and returns the first match; throws if no color
        /// holds the group.
        /// </summary>
        public GroupProgressRender Find(GroupProgress groupProgress)
        {
            foreach (var colorProgressRender in ColorProgressRender)
            {
                var findRes = colorProgressRender.Find(groupProgress);
                if (findRes != null)
                {
                    return findRes;
                }
            }

            throw new Exception();
        }

        public FigureFxObject SetFigureCompletion(FigureProgress figureProgress)
        {
            // A new effect object is created on each call; this manager keeps no reference to it.
            return new FigureFxObject(figureProgress, MosaicSceneHierarchy.GridGameObject);
        }

        public void ShowEmptyCell(Index2<LevelGrid> cellCoord, Vector2 shift, float timeout)
        {
            CellRender[cellCoord].ShowEmptyCell(shift, timeout);
        }

        /// <summary>
        /// Both this and ShowAll only toggle the line specular visibility.
        /// </summary>
        public void HideAllExectPicture()
        {
            LineSpecular.SetVisible(false);
        }

        public void ShowAll()
        {
            LineSpecular.SetVisible(true);
        }

        public void ShowLineSpecular()
        {
            LineSpecular.SetVisible(true);
        }
    }
}
