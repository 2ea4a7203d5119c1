using System.IO;
using System.Linq;
using System.Text;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// One picture: the colour slot of every cell (or the empty colour), the palette slot each
    /// colour slot is drawn with, and a caption. Write and Read keep it in the level file, cells as
    /// one row token each ('.' empty, '0'..'9' a slot).
    /// </summary>
    public class LevelData
    {
        private const string CaptionToken = "caption";
        private const string SizeToken = "size";
        private const string CrystalToken = "crystal";
        private const string RowToken = "row";
        private const char EmptyCellChar = '.';

        public LevelGrid LevelGrid { get; private set; }
        public Array2<LevelGrid, Index1<LevelColorSlot>> CellColor { get; private set; }
        public readonly Array1<LevelColorSlot, Index1<PaletteSlot>> ColorCrystalArray;
        public string Caption;

        /// <summary>
        /// The level as last read or saved; null for a level never saved.
        /// </summary>
        private string SavedText;

        /// <summary>
        /// An empty grid; colour slot i is drawn with palette slot i.
        /// </summary>
        public LevelData(int rowCount, int columnCount)
        {
            Caption = ".";
            ColorCrystalArray = new Array1<LevelColorSlot, Index1<PaletteSlot>>(SetInfoHelper.LevelColorSlot);
            foreach (var colorIndex in ColorCrystalArray.TraverseIndex())
            {
                ColorCrystalArray.Set(colorIndex, new Index1<PaletteSlot>(colorIndex.Value));
            }
            Resize(rowCount, columnCount);
        }

        public Index1<LevelColorSlot> Get(Index2<LevelGrid> cellCoord)
        {
            return CellColor.Get(cellCoord);
        }

        public void Set(Index2<LevelGrid> cellCoord, Index1<LevelColorSlot> colorIndex)
        {
            CellColor.Set(cellCoord, colorIndex);
        }

        public bool InRange(Index2<LevelGrid> cellCoord)
        {
            return LevelGrid.InRange(cellCoord);
        }

        /// <summary>
        /// Keeps the cells that fit in the new size; new cells are empty.
        /// </summary>
        public void Resize(int rowCount, int columnCount)
        {
            var levelGrid = new LevelGrid(rowCount, columnCount);
            var cellColor = new Array2<LevelGrid, Index1<LevelColorSlot>>(levelGrid);
            foreach (var cellCoord in levelGrid)
            {
                cellColor.Set(cellCoord, CellColor != null && LevelGrid.InRange(cellCoord) ? CellColor.Get(cellCoord) : LevelColorSlot.EmptyColor());
            }
            LevelGrid = levelGrid;
            CellColor = cellColor;
        }

        public int GetColorCount(Index1<LevelColorSlot> colorIndex)
        {
            return CellColor.Count(c => c == colorIndex);
        }

        public int ColorUsedCount
        {
            get
            {
                return ColorCrystalArray.TraverseIndex().Count(c => GetColorCount(c) > 0);
            }
        }

        /// <summary>
        /// True when the level differs from the file as last read or saved.
        /// </summary>
        public bool ExistChanges
        {
            get
            {
                return ToText() != SavedText;
            }
        }

        /// <summary>
        /// Exchanges two colour slots: their cells and their palette slots, so the picture looks
        /// the same.
        /// </summary>
        public void SwapColor(Index1<LevelColorSlot> colorIndex1, Index1<LevelColorSlot> colorIndex2)
        {
            foreach (var cellCoord in LevelGrid)
            {
                var colorIndex = CellColor.Get(cellCoord);
                if (colorIndex == colorIndex1)
                {
                    CellColor.Set(cellCoord, colorIndex2);
                }
                else if (colorIndex == colorIndex2)
                {
                    CellColor.Set(cellCoord, colorIndex1);
                }
            }

            var colorCrystal = ColorCrystalArray.Get(colorIndex1);
            ColorCrystalArray.Set(colorIndex1, ColorCrystalArray.Get(colorIndex2));
            ColorCrystalArray.Set(colorIndex2, colorCrystal);
        }

        /// <summary>
        /// Renumbers the colour slots by cell count, most used first, ties by the old order;
        /// unused slots go last. The picture looks the same.
        /// </summary>
        public void SortColor()
        {
            var order = ColorCrystalArray.TraverseIndex().OrderByDescending(GetColorCount).ThenBy(c => c.Value).ToList();
            var colorCrystalList = order.Select(c => ColorCrystalArray.Get(c)).ToList();
            var newColorIndex = new Array1<LevelColorSlot, Index1<LevelColorSlot>>(ColorCrystalArray.SetInfo);
            foreach (var i in Helper.Traverse(order.Count))
            {
                var colorIndex = ColorCrystalArray.SetInfo.MinIndex.Plus(i);
                newColorIndex.Set(order[i], colorIndex);
                ColorCrystalArray.Set(colorIndex, colorCrystalList[i]);
            }

            foreach (var cellCoord in LevelGrid)
            {
                var colorIndex = CellColor.Get(cellCoord);
                if (colorIndex != LevelColorSlot.EmptyColor())
                {
                    CellColor.Set(cellCoord, newColorIndex.Get(colorIndex));
                }
            }
        }

        /// <summary>
        /// Writes caption, size, the palette slot of each colour slot, then one token per row.
        /// Whitespace in the caption is written as '_', and an empty caption as one '_'.
        /// </summary>
        public void Write(TextWriter writer)
        {
            writer.WriteLine("{0} {1}", CaptionToken, Caption.Length == 0 ? "_" : string.Join("_", Caption.Split()));
            writer.WriteLine("{0} {1} {2}", SizeToken, LevelGrid.RowCount, LevelGrid.ColumnCount);
            writer.WriteLine("{0} {1}", CrystalToken, string.Join(" ", ColorCrystalArray.Select(c => c.Value)));
            foreach (var row in LevelGrid.LevelRow)
            {
                var rowText = new StringBuilder();
                foreach (var column in LevelGrid.LevelColumn)
                {
                    var colorIndex = CellColor.Get(new Index2<LevelGrid>(row.Value, column.Value));
                    rowText.Append(colorIndex == LevelColorSlot.EmptyColor() ? EmptyCellChar : (char)('0' + colorIndex.Value));
                }
                writer.WriteLine("{0} {1}", RowToken, rowText);
            }
        }

        /// <summary>
        /// Reads what Write writes; '_' in the caption becomes a space.
        /// </summary>
        public static LevelData Read(StringParser parser)
        {
            parser.ReadString(CaptionToken);
            var caption = parser.ReadString().Replace('_', ' ');
            parser.ReadString(SizeToken);
            var rowCount = int.Parse(parser.ReadString());
            var columnCount = int.Parse(parser.ReadString());

            var levelData = new LevelData(rowCount, columnCount);
            levelData.Caption = caption;

            parser.ReadString(CrystalToken);
            foreach (var colorIndex in levelData.ColorCrystalArray.TraverseIndex())
            {
                levelData.ColorCrystalArray.Set(colorIndex, new Index1<PaletteSlot>(int.Parse(parser.ReadString())));
            }

            foreach (var row in levelData.LevelGrid.LevelRow)
            {
                parser.ReadString(RowToken);
                var rowText = parser.ReadString();
                foreach (var column in levelData.LevelGrid.LevelColumn)
                {
                    var cellChar = rowText[column.Value];
                    levelData.Set(new Index2<LevelGrid>(row.Value, column.Value),
                        cellChar == EmptyCellChar ? LevelColorSlot.EmptyColor() : new Index1<LevelColorSlot>(cellChar - '0'));
                }
            }

            levelData.MarkSaved();
            return levelData;
        }

        /// <summary>
        /// Takes the current state as the saved one, so ExistChanges is false until the next edit.
        /// </summary>
        public void MarkSaved()
        {
            SavedText = ToText();
        }

        private string ToText()
        {
            var writer = new StringWriter();
            Write(writer);
            return writer.ToString();
        }
    }
}
