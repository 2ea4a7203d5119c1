/*
 * Draws the paywall with immediate-mode GUILayout on each OnGui call. A click on the unlock button
 * asks the PurchaseManager to buy, and its boolean answer picks the message. Because the message
 * is stored in a field, it is drawn again on every later frame. Back returns to the level menu.
 */
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The paywall, drawn with GUILayout: buying "unlock all levels" through the store's billing,
    /// and a message with its answer.
    /// </summary>
    public class PaywallState : State
    {
        private string Message;

        public PaywallState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
        }

        public override void OnGui()
        {
            GUILayout.Label("All level sets");
            if (GUILayout.Button("Unlock all levels", GUILayout.Width(360), GUILayout.Height(50)))
            {
                Message = StateMachineData.PurchaseManager.BuyUnlockAllLevels(StateMachineData.SettingsManager)
                    ? "Paid: all level sets are unlocked."
                    : "Not paid: nothing has changed.";
            }
            if (Message != null)
            {
                GUILayout.Label(Message);
            }
            if (GUILayout.Button("Back", GUILayout.Width(180), GUILayout.Height(50)))
            {
                GameplayHelper.SetLevelMenuState(StateMachine, ProfileManager);
            }
        }
    }
}
