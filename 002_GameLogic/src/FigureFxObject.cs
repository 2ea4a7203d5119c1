/*
 * Builds one trail flash for each cell of the figure under the grid object. It then passes every
 * frame's update and the final destroy on to each flash, so the caller holds only this one object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// A flash on every cell of a completed figure.
    /// </summary>
    public class FigureFxObject : IFxObject
    {
        private readonly List<TrailFlashFxObject> TrailFlashList = new List<TrailFlashFxObject>();

        public FigureFxObject(FigureProgress figureProgress, GameObject gridGameObject)
        {
            foreach (var cellCoord in figureProgress.CellCoordList)
            {
                var trailFlash = new TrailFlashFxObject();
                trailFlash.Transform.SetParent(gridGameObject.transform);
                // Depth -0.5 puts the flash in front of depth 0, since a smaller z is nearer in
                // the grid's space.
                trailFlash.Transform.localPosition = GridHelper.ToVector3Local(cellCoord, -0.5f);
                TrailFlashList.Add(trailFlash);
            }
        }

        public void OnUpdate(float elapse)
        {
            foreach (var trailFlash in TrailFlashList)
            {
                trailFlash.OnUpdate(elapse);
            }
        }

        public void Destroy()
        {
            foreach (var trailFlash in TrailFlashList)
            {
                trailFlash.Destroy();
            }
        }
    }
}
