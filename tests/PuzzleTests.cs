/*
 * Plays the puzzle mini-games through simulated mouse input. Each UI test enters a puzzle from a
 * PuzzleTable row with EnterPuzzle, finds tiles by name prefix under PuzzleGameObject, and sends
 * clicks and drags through Input and PlayerLoop frames. Each one ends in ClaimTheWin, which checks
 * the reward and the return to the level menu. The sliding and shift tests read the board as an
 * array giving the current cell of each home, plan the moves with the breadth-first Solve and
 * replay them as drags. The last test drives an FxController directly and checks the order in
 * which chained effects finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseLib;
using GameLogic;
using UnityEngine;
using Utils;
using Xunit;

namespace Tests
{
    public class PuzzleTests
    {
        /// <summary>
        /// Every test enters this level number in level set 1. ClaimTheWin checks stars against it,
        /// and the start settings are built from its Level.
        /// </summary>
        static readonly LevelNumber PuzzleNumber = new LevelNumber(new Index1<LevelSet>(1), GameplayHelper.PuzzleSubevelIndex);

        /// <summary>
        /// From the main menu with a profile into the puzzle of a shipped PuzzleTable row, with the
        /// puzzle scene's objects built as it loads.
        /// </summary>
        static void EnterPuzzle(int puzzleTableId)
        {
            MainMenuTests.EnterWithProfile("Alice");
            // Loads the three tile prefabs and reads each MeshCollider before the puzzle state is
            // entered; the results are discarded.
            foreach (var prefab in new[] { "Puzzle/PuzzleTilePref", "Puzzle/PuzzleTileMemoryPref", "Puzzle/PuzzleTileColliderPref" })
            {
                Resources.Load<GameObject>(prefab).GetComponent<MeshCollider>();
            }
            // The start settings come from the chosen PuzzleTable row, so the row id picks which
            // kind of puzzle the test gets.
            var startSettings = PuzzleHelper.GetPuzzleStartSetting(Game.Data.DataBase.PuzzleTable[puzzleTableId], PuzzleNumber.Level);
            MainMono._stateMachine.SetPuzzleState(PuzzleNumber, startSettings, "mosaicBackground01");
            Game.RunUntilScene("puzzleState");
            // The GUI objects are made by path only after the scene has loaded; the puzzle code
            // then looks them up by these names.
            foreach (var path in new[]
            {
                "Canvas", "PuzzlePanelGui/PuzzleFrame", "PuzzleTopRightPanelGui/CloseButton", "PuzzleTopLeftPanelGui/InfoButton",
                "PuzzleHelpPanelGui/OkButton", "PuzzleHelpPanelGui/Description", "PuzzleCompletedPanelGui/Button",
                "PuzzleWinPanelGui/OkButton", "PuzzleWinPanelGui/MoneyPanelGui/Text", "PuzzleWinPanelGui/Description",
                "ZtmPanelGui", "BlackZtmPanelGui", "MosaicNumberText", "CenterGameObject/PuzzleGameObject"
            })
            {
                Game.Make(path);
            }
            // MouseAt converts through Camera.main, so a camera has to exist. Placing it at z −10
            // leaves the puzzle at z 0 in front of it.
            var camera = Game.Make("Main Camera");
            camera.transform.localPosition = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>().orthographicSize = 10;
            // Gives the puzzle 30 frames to lay out its tiles before any test reads their
            // positions.
            PlayerLoop.RunFrames(30);
        }

        /// <summary>
        /// Keeps only active direct children whose local x and y scale are both exactly 1, so tiles
        /// still scaling in or out are skipped. "Tile_" and "TileCollider_" never match each
        /// other's prefix.
        /// </summary>
        static List<GameObject> Tiles(string prefix)
        {
            var puzzle = GameObject.Find("PuzzleGameObject").transform;
            return Enumerable.Range(0, puzzle.childCount).Select(i => puzzle.GetChild(i).gameObject)
                .Where(tile => tile.activeSelf && tile.name.StartsWith(prefix) && tile.transform.localScale.x == 1 && tile.transform.localScale.y == 1).ToList();
        }

        /// <summary>
        /// The tile named after that home cell.
        /// </summary>
        static GameObject Tile(string prefix, int row, int column)
        {
            // The match is by prefix, so Single throws if no tile matches, or if the name also
            // matches a longer one such as _0_10 next to _0_1.
            return Tiles(prefix + row + "_" + column).Single();
        }

        static Index2<RealCoord> CellOf(GameObject tile)
        {
            // Gives the cell a tile stands on now, taken from its local position.
            return PuzzleHelper.GetCoord<RealCoord>(tile.transform.localPosition);
        }

        static Index2<RealCoord> HomeOf(GameObject tile)
        {
            // The home cell is read from the name. "Tile_1_2" or "TileCollider_1_2" gives row 1,
            // column 2.
            var parts = tile.name.Split('_');
            return new Index2<RealCoord>(int.Parse(parts[1]), int.Parse(parts[2]));
        }

        static void MouseAt(Vector3 worldPosition)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(worldPosition);
        }

        /// <summary>
        /// Holds the button for one frame and then waits settleFrames, so any swap or flip
        /// animation has finished before the next action.
        /// </summary>
        static void Click(GameObject target, int settleFrames)
        {
            MouseAt(target.transform.position);
            Input.SetMouseButton(0, true);
            PlayerLoop.RunFrames(1);
            Input.SetMouseButton(0, false);
            PlayerLoop.RunFrames(settleFrames);
        }

        /// <summary>
        /// The pointer moves to the target while the button is still held, and is released one
        /// frame later. The 60 frames afterwards let the slide settle.
        /// </summary>
        static void Drag(Vector3 from, Vector3 to)
        {
            MouseAt(from);
            Input.SetMouseButton(0, true);
            PlayerLoop.RunFrames(1);
            MouseAt(to);
            PlayerLoop.RunFrames(1);
            Input.SetMouseButton(0, false);
            PlayerLoop.RunFrames(60);
        }

        /// <summary>
        /// The completed panel appears once the effects are done; its click pays the reward once
        /// and the win panel's OK goes back to the level menu.
        /// </summary>
        static void ClaimTheWin()
        {
            var completedPanel = Game.Get("PuzzleCompletedPanelGui");
            // Waits at most 600 frames for the panel. If it never shows, the loop just ends and
            // the money assertion below fails.
            for (int frame = 0; frame < 600 && !completedPanel.activeSelf; frame++)
            {
                PlayerLoop.RunFrames(1);
            }
            // Points at the button and waits 30 frames before pressing it.
            MouseAt(Game.Get("PuzzleCompletedPanelGui/Button").transform.position);
            PlayerLoop.RunFrames(30);
            Input.SetMouseButton(0, true);
            PlayerLoop.RunFrames(1);
            Input.SetMouseButton(0, false);
            PlayerLoop.RunFrames(60);
            // A fresh profile ends with 30 money and 3 stars on PuzzleNumber, and the win panel
            // shows the same 30.
            Assert.Equal(30, Game.Data.ProfileManager.CurrentProfile.Money);
            Assert.Equal(3, Game.Data.ProfileManager.CurrentProfile.GetStarCount(PuzzleNumber));
            Assert.Equal("30", Game.Get("PuzzleWinPanelGui/MoneyPanelGui/Text").GetComponent<UnityEngine.UI.Text>().text);

            // Moves the pointer far off screen before the OK button is clicked by path.
            Input.mousePosition = new Vector3(-1000, -1000, 0);
            Game.Click("PuzzleWinPanelGui/OkButton");
            Game.RunUntilScene("levelMenuState");
            // Money is unchanged after leaving, so the reward was paid only once.
            Assert.Equal(30, Game.Data.ProfileManager.CurrentProfile.Money);
        }

        /// <summary>
        /// The shortest way from a layout (the cell of each tile) to the one where every tile is
        /// home (tile i at cell i), as the moves given for each layout.
        /// </summary>
        static List<TMove> Solve<TMove>(int[] start, Func<int[], IEnumerable<(TMove Move, int[] Next)>> moves)
        {
            // Layouts are keyed by their comma-joined cells, and the goal is "0,1,…,n−1". Each
            // layout maps to the layout it was first reached from and to the move used, with null
            // as the start's predecessor. Because the search is breadth first, that first arrival
            // is always by the fewest moves.
            var goal = string.Join(",", Enumerable.Range(0, start.Length));
            var from = new Dictionary<string, (string Previous, TMove Move)> { [string.Join(",", start)] = (null, default(TMove)) };
            var queue = new Queue<int[]>(new[] { start });
            // If the start is already the goal, the loop never runs and the path is empty. If the
            // goal can't be reached, the queue runs dry and Dequeue throws.
            while (!from.ContainsKey(goal))
            {
                var layout = queue.Dequeue();
                foreach (var (move, next) in moves(layout))
                {
                    if (!from.ContainsKey(string.Join(",", next)))
                    {
                        from[string.Join(",", next)] = (string.Join(",", layout), move);
                        queue.Enqueue(next);
                    }
                }
            }
            var path = new List<TMove>();
            // Walks back from the goal through the Previous keys until it reaches the start. Each
            // move is inserted at the front, so the list comes out in play order. For example, a
            // start of [1,0] with one swap records "0,1" ← ("1,0", swap) and returns [swap].
            for (var key = goal; from[key].Previous != null; key = from[key].Previous)
            {
                path.Insert(0, from[key].Move);
            }
            return path;
        }

        [Fact]
        public void SwapTilesIntoPlaceAndASecondClickOnTheSameTileDeselects()
        {
            EnterPuzzle(1);
            var first = Tile("Tile_", 0, 0);
            var second = Tile("Tile_", 0, 1);
            var (firstCell, secondCell) = (CellOf(first), CellOf(second));
            Click(first, 5);
            Click(first, 5);
            Click(second, 90);
            Assert.Equal((firstCell, secondCell), (CellOf(first), CellOf(second)));
            Click(second, 5);

            // Each swap puts the tile home. A tile that is already home is never the occupant of
            // another tile's home cell, so later swaps never undo earlier ones. Cells are read
            // live, so each step sees the swaps before it.
            foreach (var tile in Tiles("Tile_").OrderBy(t => t.name))
            {
                if (CellOf(tile) != HomeOf(tile))
                {
                    var occupant = Tiles("Tile_").Single(t => CellOf(t) == HomeOf(tile));
                    Click(tile, 5);
                    Click(occupant, 100);
                }
            }
            ClaimTheWin();
        }

        [Fact]
        public void MemoryCardsThatDoNotMatchTurnBackAndMatchingOnesAreSolved()
        {
            EnterPuzzle(2);
            var cards = Tiles("TileCollider_");
            // Two cards count as the same image when their first shared materials have the same
            // name.
            Func<GameObject, string> image = card => card.GetComponent<MeshRenderer>().sharedMaterials[0].name;
            var faceDown = cards[0].transform.localRotation;
            var other = cards.First(card => image(card) != image(cards[0]));
            Click(cards[0], 5);
            Click(other, 150);
            // Rotations are compared through ToString, which rounds the components, so small float
            // drift after the flip back doesn't fail the test.
            Assert.Equal(faceDown.ToString(), cards[0].transform.localRotation.ToString());

            // Assumes each image appears on exactly two cards; the first and last card of each
            // group are opened together.
            foreach (var pair in cards.GroupBy(image))
            {
                Click(pair.First(), 5);
                Click(pair.Last(), 150);
            }
            ClaimTheWin();

            // A seeded model of the same puzzle, with no scene, is used to check that the second
            // effect of a mismatched pair can't start as soon as the move is made.
            var progress = new Puzzle2Progress(new System.Random(1), (Puzzle2StartSettings)PuzzleHelper.GetPuzzleStartSetting(Game.Data.DataBase.PuzzleTable[2], PuzzleNumber.Level));
            var firstCard = progress.Array.TraverseIndex().First();
            progress.Open(firstCard);
            var failProcesses = progress.Open(progress.Array.TraverseIndex().First(card => progress.Array[card] != progress.Array[firstCard])).TraverseFxProcess().ToList();
            Assert.False(failProcesses[1].CanStart());
        }

        [Fact]
        public void RotatedTilesTurnedHomeWinTheRotatePuzzle()
        {
            EnterPuzzle(3);
            foreach (var tile in Tiles("Tile_"))
            {
                // |w| of a quaternion is cos(angle/2), so it is 1 when the tile is upright. The
                // loop stops within about 16° of upright, and Abs covers q and −q, which are the
                // same rotation. Each tile gets at most three clicks.
                for (int click = 0; click < 3 && Math.Abs(tile.transform.localRotation.w) < 0.99f; click++)
                {
                    Click(tile, 60);
                }
            }
            ClaimTheWin();
        }

        [Fact]
        public void SlidingTilesIntoTheHoleWinsAndATileWithNoHoleBesideItStays()
        {
            EnterPuzzle(4);
            const int columnCount = 3;
            // Board of 2×3 cells, numbered row·3+column. The tiles are keyed by their home number,
            // and home 5 has no tile because it is the hole.
            var tiles = Tiles("Tile_").ToDictionary(tile => HomeOf(tile).Row * columnCount + HomeOf(tile).Column);
            Func<int, GameObject> collider = cell => Tiles("TileCollider_" + cell / columnCount + "_" + cell % columnCount).Single();
            Func<int[]> layout = () =>
            {
                // The array is indexed by home and holds the current cell. The missing home 5 gets
                // −1 at first and is then set to the single free cell, which is the hole.
                var cells = Enumerable.Range(0, 6).Select(home => tiles.ContainsKey(home) ? CellOf(tiles[home]).Row * columnCount + CellOf(tiles[home]).Column : -1).ToArray();
                cells[5] = Enumerable.Range(0, 6).Except(cells).Single();
                return cells;
            };

            var start = layout();
            // Finds a tile that is not next to the hole. Dragging it onto a neighbour, dragging a
            // hole-side tile far off the board, or clicking the hole must all leave the layout
            // unchanged.
            var stuck = Enumerable.Range(0, 6).First(cell => cell != start[5] && !Near(cell, start[5]));
            var neighbour = Enumerable.Range(0, 6).First(cell => Near(cell, stuck) && cell != start[5]);
            Drag(collider(stuck).transform.position, collider(neighbour).transform.position);
            Assert.Equal(start, layout());
            Drag(collider(Enumerable.Range(0, 6).First(cell => Near(cell, start[5]))).transform.position, new Vector3(100, 100, 0));
            Click(collider(start[5]), 60);
            Assert.Equal(start, layout());

            // The moves from a layout are the cells next to the hole. The tile in that cell goes
            // into the hole, and the hole takes its cell. For example, [0,1,2,3,5,4] has its hole
            // at 4; moving cell 5 sends home 4 to cell 4 and gives the goal.
            var path = Solve(start, cells => Enumerable.Range(0, 6).Where(cell => Near(cell, cells[5])).Select(cell =>
            {
                var next = (int[])cells.Clone();
                next[Array.IndexOf(cells, cell)] = cells[5];
                next[5] = cell;
                return (cell, next);
            }));
            foreach (var cell in path)
            {
                // The hole is read again before each drag, because every slide moves it.
                Drag(collider(cell).transform.position, collider(layout()[5]).transform.position);
            }
            Assert.Equal(Enumerable.Range(0, 6), layout());
            ClaimTheWin();
        }

        static bool Near(int cell1, int cell2)
        {
            // Manhattan distance 1 on a 3-column grid. Cells 2 and 3 are consecutive but not near:
            // their rows differ by 1 and their columns by 2, a distance of 3.
            return Math.Abs(cell1 / 3 - cell2 / 3) + Math.Abs(cell1 % 3 - cell2 % 3) == 1;
        }

        [Fact]
        public void ShiftingRowsAndColumnsRoundTheLoopWinsTheShiftPuzzle()
        {
            EnterPuzzle(5);
            const int rowCount = 2;
            const int columnCount = 3;
            // Only names with exactly two underscores count as board tiles; other children sharing
            // the prefix are left out.
            var tiles = Tiles("Tile_").Where(tile => tile.name.Count(c => c == '_') == 2).ToDictionary(tile => HomeOf(tile).Row * columnCount + HomeOf(tile).Column);
            Func<int[]> layout = () => Enumerable.Range(0, 6).Select(home => CellOf(tiles[home]).Row * columnCount + CellOf(tiles[home]).Column).ToArray();

            var path = Solve(layout(), cells =>
                from line in Enumerable.Range(0, rowCount + columnCount)
                from step in new[] { -1, 1 }
                select ((line, step), cells.Select(cell => line < rowCount
                    ? (cell / columnCount == line ? line * columnCount + (cell % columnCount + step + columnCount) % columnCount : cell)
                    : (cell % columnCount == line - rowCount ? (cell / columnCount + step + rowCount) % rowCount * columnCount + cell % columnCount : cell)).ToArray()));
            var tileWidth = Game.Get("CenterGameObject").transform.localScale.x;
            var tileHeight = Game.Get("CenterGameObject").transform.localScale.y;
            foreach (var (line, step) in path)
            {
                var current = layout();
                // Any tile now in the line can be dragged to shift it. A row moves one tile width
                // along x, and a positive column step is dragged toward negative y.
                var home = Enumerable.Range(0, 6).First(h => line < rowCount ? current[h] / columnCount == line : current[h] % columnCount == line - rowCount);
                var from = tiles[home].transform.position;
                var to = line < rowCount ? from + new Vector3(step * tileWidth, 0, 0) : from - new Vector3(0, step * tileHeight, 0);
                Drag(from, to);
            }
            Assert.Equal(Enumerable.Range(0, 6), layout());
            ClaimTheWin();
        }

        class ChainFxController : FxController
        {
            public override FxProcessRender GetFxProcessRender(FxProcess fxProcess)
            {
                // Dummy processes get a dummy render. Any other type is cast to TimeoutFxProcess,
                // so another kind of process would throw InvalidCastException.
                return fxProcess is DummyFxProcess ? new DummyFxProcessRender((DummyFxProcess)fxProcess) : (FxProcessRender)new TimeoutFxProcessRender((TimeoutFxProcess)fxProcess);
            }
        }

        [Fact]
        public void AChainOfEffectsRunsInOrderAndAJoinMayWaitOnAListHoldingItself()
        {
            var moveResult = new MoveResult();
            var first = moveResult.Add(new TimeoutFxProcess(0.5f, FxProcess.GroupType.PuzzleSimple));
            var join = moveResult.Add(new DummyFxProcess());
            // The join waits on every process in the list at this point, which includes the join
            // itself. The test checks that this still finishes rather than blocking.
            join.StartAfter(moveResult.TraverseFxProcess());
            var last = moveResult.Add(new TimeoutFxProcess(0.5f, FxProcess.GroupType.PuzzleSimple));
            last.StartAfter(join);
            var fxController = new ChainFxController();
            fxController.Execute(moveResult);

            var finishedOrder = new List<FxProcess>();
            // Thirty steps of 0.1 s give 3 s of simulated time against the 0.5 + 0.5 s chain. Each
            // process is recorded the first update it is seen finished.
            for (int frame = 0; frame < 30 && fxController.InProcess(); frame++)
            {
                fxController.OnUpdate(0.1f);
                finishedOrder.AddRange(new FxProcess[] { first, join, last }.Where(p => p.Finished && !finishedOrder.Contains(p)));
            }
            Assert.False(fxController.InProcess());
            Assert.Equal(new FxProcess[] { first, join, last }, finishedOrder);
        }
    }
}
