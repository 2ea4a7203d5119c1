/*
 * Shows a tooltip at a real-screen position, from either localized text or a plain string, and
 * hides it again.
 */
using DataBaseLib;
using Utils;

namespace GameLogic
{
    public interface IStateMachineShowTooltipPanel
    {
        void ShowTooltipPanel(LocalizedTextType text, XVector2<RealScreenSpace> position);
        void ShowTooltipPanel(string text, XVector2<RealScreenSpace> position);
        void HideTooltipPanel();
    }
}
