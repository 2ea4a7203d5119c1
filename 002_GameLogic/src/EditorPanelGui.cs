/*
 * Finds the EditorPanel scene object and wraps its children: a ColorButton_N for each colour slot,
 * an EmptyColorButton, a PaletteButton and a Selection mark. SetListener wires every button to the
 * listener. OnColorButtonClick records the chosen slot and moves Selection onto that slot's
 * button. SetButtonColor tints a slot's button with a palette colour.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The editor's panel: a button for each of the level's colour slots, tinted with its palette
    /// colour, and one for the empty slot, with a selection mark on the selected one, and the
    /// palette button.
    /// </summary>
    public class EditorPanelGui : GameObjectGui
    {
        public interface IListener
        {
            void OnColorButtonClick(Index1<LevelColorSlot> index);
            void OnPaletteButtonClick();
        }

        private readonly PaletteData PaletteData;
        private readonly GameObjectGui Selection;
        private readonly Array1<LevelColorSlot, ButtonGui> ColorButton;
        private readonly ButtonGui EmptyColorButton;
        private readonly ButtonGui PaletteButton;

        /// <summary>
        /// Set only by OnColorButtonClick; a button click goes to the listener, not to this
        /// property.
        /// </summary>
        public Index1<LevelColorSlot> SelectedColorButtonIndex { get; private set; }

        private EditorPanelGui(PaletteData paletteData, GameObject gameObject) : base(gameObject)
        {
            PaletteData = paletteData;
            Selection = new GameObjectGui(GetChild("Selection"));
            PaletteButton = new ButtonGui(GetChild("PaletteButton"));
            EmptyColorButton = new ButtonGui(GetChild("EmptyColorButton"));
            ColorButton = new Array1<LevelColorSlot, ButtonGui>(SetInfoHelper.LevelColorSlot);
            foreach (var index in ColorButton.TraverseIndex())
            {
                // Child names follow the slot value, so slot 2 is found as ColorButton_2.
                ColorButton.Set(index, new ButtonGui(GetChild("ColorButton_" + index.Value)));
            }
        }

        public static EditorPanelGui Find(PaletteData paletteData)
        {
            return new EditorPanelGui(paletteData, RenderHelper.Find("EditorPanel"));
        }

        public void SetListener(IListener listener)
        {
            foreach (var index in ColorButton.TraverseIndex())
            {
                // Copied on each pass so that each button's lambda keeps its own slot index.
                var indexLocal = index;
                ColorButton[index].SetClickAction(() => listener.OnColorButtonClick(indexLocal), SoundType.Wipe);
            }
            // The empty button reports the empty colour slot through the same listener method as
            // the colour buttons.
            EmptyColorButton.SetClickAction(() => listener.OnColorButtonClick(LevelColorSlot.EmptyColor()), SoundType.Wipe);
            PaletteButton.SetClickAction(listener.OnPaletteButtonClick, SoundType.Wipe);
        }

        public void OnColorButtonClick(Index1<LevelColorSlot> index)
        {
            SelectedColorButtonIndex = index;
            // An empty index selects EmptyColorButton instead of an entry in ColorButton.
            var button = GameplayHelper.IsEmptyColor(index) ? EmptyColorButton : ColorButton[index];
            Selection.SetVirtualPosition(button.GetVirtualPosition());
        }

        public void SetButtonColor(Index1<LevelColorSlot> index, Index1<PaletteSlot> paletteSlotIndex)
        {
            ColorButton[index].SetImageColor(PaletteData.GetColor(paletteSlotIndex));
        }
    }
}
