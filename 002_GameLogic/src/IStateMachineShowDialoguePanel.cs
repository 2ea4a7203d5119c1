/*
 * Shows a dialogue with an OK callback and an optional Cancel callback, or a message panel of a
 * given size with an optional close callback.
 */
using System;

namespace GameLogic
{
    public interface IStateMachineShowDialoguePanel
    {
        void ShowDialoguePanel(string text, Action onOk, Action onCancel);
        void ShowDialoguePanel(string text, Action onOk);
        void ShowMessagePanel(string text, MessagePanelGui.PanelSize size, Action onClose);
        void ShowMessagePanel(string text, MessagePanelGui.PanelSize size);
    }
}
