/*
 * A background sprite for the finished picture, made as a child of the grid and placed behind its
 * centre. It stays transparent until Show, then fades in as OnUpdate follows the visibility.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The background behind the finished picture, hidden until Show and then fading in.
    /// </summary>
    public class MosaicFonRender
    {
        private readonly SpriteRenderer SpriteRenderer;
        private readonly MoveableBool Visible = new MoveableBool(false);

        public MosaicFonRender(GameObject gridGameObject, LevelData levelData)
        {
            var gameObject = RenderHelper.CreateGameObject("Gameplay/MosaicFonPref");
            gameObject.transform.SetParent(gridGameObject.transform);
            // Centred on the grid. For 5×5 the centre is at (2, 2), and the depth is 4.2.
            gameObject.transform.localPosition = GridHelper.ToVector3Local((levelData.LevelGrid.RowCount - 1) * 0.5f, (levelData.LevelGrid.ColumnCount - 1) * 0.5f, 4.2f);
            gameObject.transform.localScale = RenderHelper.FloatToScale(1);
            SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            // Covers the grid plus a margin of 1.2 cells in total on each axis.
            SpriteRenderer.size = GridHelper.AbsVector3(GridHelper.CellCoordShiftToVector3Local(new Vector2(levelData.LevelGrid.RowCount + 1.2f, levelData.LevelGrid.ColumnCount + 1.2f)));
            // Starts transparent, so nothing shows before Show.
            SpriteRenderer.color = RenderHelper.WhiteColor(0);
        }

        public void Show()
        {
            Visible.Set(true);
        }

        public void OnUpdate(float elapse)
        {
            Visible.OnUpdate(elapse);
            SpriteRenderer.color = RenderHelper.WhiteColor(Visible.ValueFloat);
        }
    }
}
