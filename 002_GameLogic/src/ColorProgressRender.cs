/*
 * Renders the row and column progress of one color. The constructor builds one line renderer for
 * every row and every column of a ColorProgress, all given the same controller, grid object and
 * color. OnUpdate, SetVisible and Find pass each call on to those line renderers. Find maps a
 * group progress back to the renderer that draws it. Destroy only raises the Destroyed flag.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class ColorProgressRender : IRender
    {
        public readonly MosaicEyeController MosaicEyeController;

        public readonly ColorProgress ColorProgress;

        public readonly Array1<LevelRow, LineProgressRender<LevelRow>> RowProgressRender;

        public readonly Array1<LevelColumn, LineProgressRender<LevelColumn>> ColumnProgressRender;

        public ColorProgressRender(MosaicEyeController mosaicEyeController, ColorProgress colorProgress, GameObject gridGameObject, Color color)
        {
            MosaicEyeController = mosaicEyeController;
            ColorProgress = colorProgress;

            // Sized from the progress lists' SetInfo, so renderer indices match progress indices
            // one to one.
            RowProgressRender = new Array1<LevelRow, LineProgressRender<LevelRow>>(colorProgress.RowProgressList.SetInfo);
            foreach (var rowIndex in RowProgressRender.TraverseIndex())
            {
                // Each renderer receives the LineProgress at the same index, together with the
                // shared controller, grid object and color.
                RowProgressRender[rowIndex] = new LineProgressRender<LevelRow>(mosaicEyeController, ColorProgress.RowProgressList.Get(rowIndex), gridGameObject, color);
            }

            ColumnProgressRender = new Array1<LevelColumn, LineProgressRender<LevelColumn>>(colorProgress.ColumnProgressList.SetInfo);
            foreach (var columnIndex in ColumnProgressRender.TraverseIndex())
            {
                ColumnProgressRender[columnIndex] = new LineProgressRender<LevelColumn>(mosaicEyeController, ColorProgress.ColumnProgressList.Get(columnIndex), gridGameObject, color);
            }
        }

        public bool Destroyed
        {
            get;
            private set;
        }

        /// <summary>
        /// Columns are updated before rows here, while SetVisible and Find handle rows first.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            foreach (var lineProgressRender in ColumnProgressRender)
            {
                lineProgressRender.OnUpdate(elapse);
            }

            foreach (var lineProgressRender in RowProgressRender)
            {
                lineProgressRender.OnUpdate(elapse);
            }
        }

        public void SetVisible(bool visible)
        {
            foreach (var lineProgressRender in RowProgressRender)
            {
                lineProgressRender.SetVisible(visible);
            }

            foreach (var lineProgressRender in ColumnProgressRender)
            {
                lineProgressRender.SetVisible(visible);
            }
        }

        public void Destroy()
        {
            // A second call leaves the flag set and does nothing else.
            if (!Destroyed)
            {
                Destroyed = true;
            }
        }

        /// <summary>
        /// Searches rows first, then columns, and returns the first renderer any line reports for
        /// the group. Null means no line of this color draws that group.
        /// </summary>
        public GroupProgressRender Find(GroupProgress groupProgress)
        {
            foreach (var lineProgressRender in RowProgressRender)
            {
                var groupProgressRender = lineProgressRender.Find(groupProgress);
                if (groupProgressRender != null)
                {
                    return groupProgressRender;
                }
            }
            foreach (var lineProgressRender in ColumnProgressRender)
            {
                var groupProgressRender = lineProgressRender.Find(groupProgress);
                if (groupProgressRender != null)
                {
                    return groupProgressRender;
                }
            }
            return null;
        }
    }
}
