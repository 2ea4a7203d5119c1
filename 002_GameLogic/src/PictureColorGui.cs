/*
 * Small crystal image placed on one grid cell of a picture, with its rest position taken from the
 * cell coordinate. While the over flag is set, OnUpdate shakes and tilts it around that rest
 * position; otherwise it snaps back with no rotation.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class PictureColorGui : ImageGui
    {
        private readonly ImageGui Color;
        private readonly Index2<LevelGrid> CellCoord;
        private readonly Vector2 Position;

        public PictureColorGui(SpriteReferenceMono spriteReferenceMono, Index1<PaletteSlot> paletteSlotIndex, GameObjectGui parent, Index2<LevelGrid> cellCoord,
            GameObject gameObject) : base(gameObject)
        {
            CellCoord = cellCoord;

            SetParent(parent);
            // Value2 becomes x and the negated Value1 becomes y, at ten units per cell, so rows
            // run downward; cell (2, 3) lands at (30, -20).
            Position = new Vector2(cellCoord.Value2, -cellCoord.Value1) * 10;

            SetVirtualPosition(Position);

            Color = new ImageGui(GetChild("Color"));
            Color.SetActive(true);
            Color.SetSprite(spriteReferenceMono.GetSmallCrystalSprite(paletteSlotIndex));
        }

        public static PictureColorGui Create(SpriteReferenceMono spriteReferenceMono, Index1<PaletteSlot> paletteSlotIndex, GameObjectGui parent, Index2<LevelGrid> cellCoord)
        {
            return new PictureColorGui(spriteReferenceMono, paletteSlotIndex, parent, cellCoord, RenderHelper.CreateGameObject("Gui/PictureColorGui"));
        }

        public void OnUpdate(float time, bool over)
        {
            if (over)
            {
                // Time is slowed threefold and the shift is scaled by ten to match the cell
                // spacing. The cell coordinate is passed in, so the shake is computed per cell.
                Vector2 shake = MosaicCellRender.GetShakeShift(CellCoord, time / 3) * 10;
                float shake_angle = MosaicCellRender.GetShakeRotation(CellCoord, time / 3) * 1;

                SetVirtualPosition(Position + shake);
                SetRotation(shake_angle);
            }
            else
            {
                SetVirtualPosition(Position);
                SetRotation(0);
            }
        }
    }
}
