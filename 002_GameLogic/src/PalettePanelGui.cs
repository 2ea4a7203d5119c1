/*
 * Drives the palette editing panel: one button per palette slot painted with that slot's colour,
 * red, green and blue input fields, and Set, Select and Close buttons. Clicks are passed to an
 * IListener given to SetListener. Selection and colour changes happen in OnColorButtonClick and
 * OnSetColorButtonClick. Setting a colour writes it through PaletteData, which saves it, and
 * repaints that slot's button.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utils;


namespace GameLogic
{
    public class PalettePanelGui : GameObjectGui
    {
        private readonly PaletteData PaletteData;

        private readonly GameObjectGui Selection;
        private readonly Array1<PaletteSlot, ButtonGui> ColorButton;
        private readonly ColorInputFieldGui RedInputFieldGui;
        private readonly ColorInputFieldGui GreenInputFieldGui;
        private readonly ColorInputFieldGui BlueInputFieldGui;

        private readonly ButtonGui SetButton;

        private readonly ButtonGui SelectButton;
        private readonly ButtonGui CloseButton;

        private ButtonGui SelectedColorButton;

        /// <summary>
        /// The selected slot, or nothing until a colour button has been clicked.
        /// </summary>
        public Maybe<Index1<PaletteSlot>> SelectedColorButtonIndex { get; private set; }

        public PalettePanelGui(PaletteData paletteData, GameObject gameObject)
            : base(gameObject)
        {
            PaletteData = paletteData;

            Selection = new GameObjectGui(GetChild("Selection"));
            SetButton = new ButtonGui(GetChild("SetColorButton"));
            SelectButton = new ButtonGui(GetChild("SelectButton"));
            CloseButton = new ButtonGui(GetChild("CloseButton"));

            // Buttons are found by the child name ColorButton_ followed by the slot's Value, e.g.
            // ColorButton_0 for value 0, and are painted from PaletteData right away.
            ColorButton = new Array1<PaletteSlot, ButtonGui>(SetInfoHelper.PaletteSlot);            
            foreach(var i in ColorButton.TraverseIndex())
            {
                ColorButton.Set(i, new ButtonGui(GetChild("ColorButton_" + i.Value)));
                RefreshButtonColor(i);
            }

            RedInputFieldGui = new ColorInputFieldGui(GetChild("RedInputField"));
            GreenInputFieldGui = new ColorInputFieldGui(GetChild("GreenInputField"));
            BlueInputFieldGui = new ColorInputFieldGui(GetChild("BlueInputField"));

            // The panel starts with its selection highlight hidden.
            Selection.SetActive(false);
            SelectedColorButtonIndex.SetToNull();
        }

        public void SetListener(IListener listener)
        {
            foreach (var pair in ColorButton.TraverseWithIndex())
            {
                // The index is copied into a local so that each closure reports its own slot.
                var index = pair.Index;
                pair.Object.SetClickAction(() => listener.OnPaletteColorButtonClick(index), SoundType.Wipe);
            }
            SetButton.SetClickAction(() => listener.OnPaletteSetColorButtonClick(), SoundType.Wipe);
            CloseButton.SetClickAction(() => listener.OnPaletteCloseButtonClick(), SoundType.Wipe);
            SelectButton.SetClickAction(() => listener.OnPaletteSelectButtonClick(), SoundType.Wipe);
        }

        /// <summary>
        /// Builds the panel from the scene object named PalettePanel.
        /// </summary>
        public static PalettePanelGui Find(PaletteData paletteData)
        {
            GameObject gameObject = RenderHelper.Find("PalettePanel");
            return new PalettePanelGui(paletteData, gameObject);
        }

        private void RefreshButtonColor(Index1<PaletteSlot> index1)
        {
            ColorButton.Get(index1).SetImageColor(PaletteData.GetColor(index1));
        }

        /// <summary>
        /// Does nothing until a slot has been selected; the colour built from the three fields has
        /// alpha 1, is saved by PaletteData.SetColor and is then shown on the slot's button.
        /// </summary>
        public void OnSetColorButtonClick()
        {
            if (SelectedColorButtonIndex.IsJust)
            {
                var color = new Color(RedInputFieldGui.GetValue(), GreenInputFieldGui.GetValue(), BlueInputFieldGui.GetValue());
                PaletteData.SetColor(SelectedColorButtonIndex.Value, color);
                RefreshButtonColor(SelectedColorButtonIndex.Value);
            }
        }
        public void OnColorButtonClick(Index1<PaletteSlot> index1)
        {
            // Records the selection, moves the highlight to the button's virtual position and
            // fills the fields with the slot's current red, green and blue.
            SelectedColorButton = ColorButton.Get(index1);
            SelectedColorButtonIndex = ArrayHelper.Just(index1);
            Vector2 position = SelectedColorButton.GetVirtualPosition();
            Selection.SetVirtualPosition(position);
            Selection.SetActive(true);
            var color = PaletteData.GetColor(index1);
            RedInputFieldGui.SetValue(color.r);
            GreenInputFieldGui.SetValue(color.g);
            BlueInputFieldGui.SetValue(color.b);
            RefreshButtonColor(index1);
        }

        /// <summary>
        /// Expects a selected slot, that is SelectedColorButtonIndex.IsJust.
        /// </summary>
        public Index1<PaletteSlot> GetSelectedColorCrystal()
        {
            return SelectedColorButtonIndex.Value;
        }

        /// <summary>
        /// Receives the panel's four kinds of button click; each colour button reports its own slot
        /// index.
        /// </summary>
        public interface IListener
        {
            void OnPaletteCloseButtonClick();
            void OnPaletteColorButtonClick(Index1<PaletteSlot> index1);
            void OnPaletteSetColorButtonClick();
            void OnPaletteSelectButtonClick();
        }
    }
}
