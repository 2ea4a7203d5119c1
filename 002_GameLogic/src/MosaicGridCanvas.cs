/*
 * Builds the mosaic screen's buttons from a prefab placed under the grid, and finds each button by
 * its child name. Until SetListener is called, the buttons have no actions and no cell events are
 * sent. After that, each frame OnUpdate updates every button. It then casts a ray from the mouse
 * onto the grid's plane and tells the listener the cell under the mouse. It reports a left click
 * on that cell only while MosaicEyeController allows the buttons.
 */
using System.Collections.Generic;
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The mosaic screen's buttons, made under the grid: a colour button per colour slot, a bonus
    /// button per bonus type, the paint and dot mode buttons and the settings button. It also tells
    /// its listener the cell under the mouse and a click on it.
    /// </summary>
    public class MosaicGridCanvas : Canvas
    {
        public interface IListener
        {
            /// <summary>
            /// The cell may lie off the grid.
            /// </summary>
            void OnCellOver(Index2<LevelGrid> cellCoord);
            void OnCellClick(Index2<LevelGrid> cellCoord);
            void OnColorButtonClick(Index1<LevelColorSlot> colorIndex);
            void OnModeButtonClick(ClickMode clickMode);
            void OnBonusButtonClick(BonusType bonusType);
            void OnSettingsButtonClick();
        }

        /// <summary>
        /// One colour button for each colour slot, indexed by slot. The controller hides the slots
        /// its level does not use.
        /// </summary>
        public readonly Array1<LevelColorSlot, ColorButtonGui> ColorButton = new Array1<LevelColorSlot, ColorButtonGui>(SetInfoHelper.LevelColorSlot);
        /// <summary>
        /// One button for each bonus type. Bonuses the player does not own get hidden buttons.
        /// </summary>
        public readonly Dictionary<BonusType, BonusGui> BonusButton = new Dictionary<BonusType, BonusGui>();
        private readonly TooltipAnim2ButtonGui ColorModeButton;
        private readonly TooltipAnim2ButtonGui DotModeButton;
        private readonly TooltipAnimButtonGui SettingsButton;
        private readonly MosaicEyeController MosaicEyeController;
        /// <summary>
        /// Its transform gives the plane and local space used to find the cell under the mouse.
        /// </summary>
        private readonly GameObject GridGameObject;
        /// <summary>
        /// Stays null until SetListener, and OnUpdate sends no cell events while it is null.
        /// </summary>
        private IListener Listener;

        private MosaicGridCanvas(IStateMachineShowTooltipPanel stateMachine, MosaicEyeController mosaicEyeController, GameObject gridGameObject, GameObject gameObject)
            : base(gameObject)
        {
            MosaicEyeController = mosaicEyeController;
            GridGameObject = gridGameObject;
            foreach (var colorIndex in ColorButton.TraverseIndex())
            {
                // The child's name is built from the slot index, so the prefab needs a
                // "ColorButton_" child for every slot.
                ColorButton[colorIndex] = new ColorButtonGui(LocalizedTextType.None, stateMachine, GetChild("ColorButton_" + colorIndex));
            }
            foreach (var bonusType in SetInfoHelper.BonusType)
            {
                // Likewise, one "Bonus" child is needed for each bonus type name.
                BonusButton[bonusType] = new BonusGui(LocalizedTextType.None, stateMachine, mosaicEyeController, GetChild("Bonus" + bonusType));
            }
            ColorModeButton = new TooltipAnim2ButtonGui(LocalizedTextType.None, stateMachine, GetChild("ColorModeButton"));
            DotModeButton = new TooltipAnim2ButtonGui(LocalizedTextType.None, stateMachine, GetChild("DotModeButton"));
            SettingsButton = new TooltipAnimButtonGui(LocalizedTextType.Settings, stateMachine, GetChild("SettingsButton"));
        }

        public static MosaicGridCanvas Create(IStateMachineShowTooltipPanel stateMachine, MosaicEyeController mosaicEyeController, GameObject gridGameObject)
        {
            var gameObject = RenderHelper.CreateGameObject("Gameplay/MosaicGridCanvasPref");
            // With worldPositionStays false, the prefab keeps its local placement relative to the
            // grid.
            gameObject.transform.SetParent(gridGameObject.transform, false);
            return new MosaicGridCanvas(stateMachine, mosaicEyeController, gridGameObject, gameObject);
        }

        public void SetListener(IListener listener)
        {
            Listener = listener;
            foreach (var colorIndex in ColorButton.TraverseIndex())
            {
                // Gives each lambda its own slot index to call back with.
                var colorIndexLocal = colorIndex;
                ColorButton[colorIndex].SetClickAction(() => listener.OnColorButtonClick(colorIndexLocal), SoundType.ButtonClick);
            }
            foreach (var bonusButton in BonusButton)
            {
                var bonusType = bonusButton.Key;
                // Bonus buttons use a different click sound from the other buttons.
                bonusButton.Value.SetClickAction(() => listener.OnBonusButtonClick(bonusType), SoundType.ButtonActive);
            }
            ColorModeButton.SetClickAction(() => listener.OnModeButtonClick(ClickMode.SetColor), SoundType.ButtonClick);
            DotModeButton.SetClickAction(() => listener.OnModeButtonClick(ClickMode.SetDot), SoundType.ButtonClick);
            SettingsButton.SetClickAction(listener.OnSettingsButtonClick, SoundType.ButtonClick);
        }

        public void SetMode(ClickMode clickMode)
        {
            // Only one of the two mode buttons appears selected.
            ColorModeButton.SetSelected(clickMode == ClickMode.SetColor);
            DotModeButton.SetSelected(clickMode == ClickMode.SetDot);
        }

        /// <summary>
        /// Clicks on the grid count only while the buttons are available.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            foreach (var colorButton in ColorButton)
            {
                colorButton.OnUpdate(elapse);
            }
            foreach (var bonusButton in BonusButton.Values)
            {
                bonusButton.OnUpdate(elapse);
            }
            ColorModeButton.OnUpdate(elapse);
            DotModeButton.OnUpdate(elapse);
            SettingsButton.OnUpdate(elapse);

            // Without a main camera, the mouse cannot be mapped to a cell, so no cell events are
            // sent.
            var camera = Camera.main;
            if (Listener == null || camera == null)
            {
                return;
            }
            var cellCoord = GetMouseCellCoord(camera);
            // Sent every frame, even when the mouse is off the grid. The listener decides what to
            // do with such cells.
            Listener.OnCellOver(cellCoord);
            // Only the frame the left button goes down counts, so holding it does not repeat the
            // click.
            if (Input.GetMouseButtonDown(0) && MosaicEyeController.ButtonsAvailable)
            {
                Listener.OnCellClick(cellCoord);
            }
        }

        /// <summary>
        /// Where the mouse ray meets the grid's plane.
        /// </summary>
        private Index2<LevelGrid> GetMouseCellCoord(Camera camera)
        {
            var ray = camera.ScreenPointToRay(Input.mousePosition);
            // The ray parameter at which it reaches the grid's z. With the origin at z = -10, a
            // direction z of 1 and the grid at z = 0, it is 10.
            float distance = (GridGameObject.transform.position.z - ray.origin.z) / ray.direction.z;
            // The hit point is turned into the grid's local space and then into a cell coordinate.
            return GridHelper.ToCellCoord(GridGameObject.transform.InverseTransformPoint(ray.origin + ray.direction * distance));
        }
    }
}
