/*
 * Sweeps a diagonal highlight line across the grid with a LineRenderer. OnUpdate advances a clock,
 * turns it into a sweep distance, and places the line's two ends on the grid edges at that
 * distance. The line shows only while SetVisible(true) holds and the distance lies within the
 * grid, and SetVisible(true) also restarts the clock at -10.
 */
using UnityEngine;
using Utils;
using DataBaseLib;

namespace GameLogic
{
    public class LineSpecular
    {
        private readonly MosaicSceneHierarchy MosaicSceneHierarchy;
        private readonly GameObject GameObject;
        private readonly LevelData LevelData;
        private float Time;
        private bool Visible;

        public LineSpecular(MosaicSceneHierarchy mosaicSceneHierarchy, LevelData levelData)
        {
            LevelData = levelData;
            MosaicSceneHierarchy = mosaicSceneHierarchy;
            GameObject = RenderHelper.CreateGameObject("Gameplay/LineSpecularPref");
            GameObject.transform.SetParent(MosaicSceneHierarchy.GridGameObject.transform);
            GameObject.transform.localPosition = Vector3.zero;
            GameObject.transform.localScale = RenderHelper.FloatToScale(1f);
            GameObject.transform.localRotation = Quaternion.identity;
            GameObject.SetActive(false);
        }

        public void OnUpdate(float elapse)
        {
            Time += elapse;
            var alpha = GetSpeculatAlpha();
            var a = new Vector2(0, alpha);
            var b = new Vector2(alpha, 0);
            // Each end walks along one edge and turns the corner once the distance passes that
            // edge's length. With 8 rows, 10 columns and alpha 12, a becomes (2, 10) and b becomes
            // (8, 4).
            if (alpha > LevelData.LevelGrid.ColumnCount) a = new Vector2(alpha - LevelData.LevelGrid.ColumnCount, LevelData.LevelGrid.ColumnCount);
            if (alpha > LevelData.LevelGrid.RowCount) b = new Vector2(LevelData.LevelGrid.RowCount, alpha - LevelData.LevelGrid.RowCount);

            if (alpha < 0 || alpha > LevelData.LevelGrid.ColumnCount + LevelData.LevelGrid.RowCount)
            {
                GameObject.SetActive(false);
                return;
            }
            
            if (!Visible)
            {
                GameObject.SetActive(false);
                return;
            }
            GameObject.SetActive(true);
            // The ends are shifted back half a cell and pushed 0.2 apart on both axes in opposite
            // directions. They are then converted from grid-local to world positions before being
            // given to the LineRenderer.
            GameObject.GetComponent<LineRenderer>().SetPosition(0, MosaicSceneHierarchy.LocalPositionToWorldPosition(GridHelper.ToVector3Local((a.x - 0.5f) - 0.2f, (a.y - 0.5f) + 0.2f, 0.2f)));
            GameObject.GetComponent<LineRenderer>().SetPosition(1, MosaicSceneHierarchy.LocalPositionToWorldPosition(GridHelper.ToVector3Local((b.x - 0.5f) + 0.2f, (b.y - 0.5f) - 0.2f, 0.2f)));
        }

        private float GetSpeculatAlpha()
        {
            // The sweep distance is ten times the clock taken modulo 20.
            return Helper.Mod(Time, 20f) * 10f;
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
            if (visible)
            {
                Time = -10f;
            }
        }
    }
}
