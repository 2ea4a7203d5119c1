/*
 * Each GUI pass draws six fixed-size buttons in a column. A click switches the state machine,
 * either directly or, for the main and level menus, through GameplayHelper.
 */
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// A developer's menu, drawn with GUILayout: a button for each state that needs no argument.
    /// </summary>
    public class TestMenuState : State
    {
        public TestMenuState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
        }

        public override void OnGui()
        {
            if (Button("Splash screen"))
            {
                StateMachine.SetSplashScreenState();
            }
            if (Button("Main menu"))
            {
                GameplayHelper.SetMainMenuState(StateMachine);
            }
            if (Button("Level menu"))
            {
                // The level menu also needs the profile manager, which this state passes on from
                // its base.
                GameplayHelper.SetLevelMenuState(StateMachine, ProfileManager);
            }
            if (Button("Store"))
            {
                StateMachine.SetStoreState();
            }
            if (Button("Paywall"))
            {
                StateMachine.SetPaywallState();
            }
            if (Button("Editor"))
            {
                StateMachine.SetEditorState();
            }
        }

        /// <summary>
        /// All the buttons share one size, 180 by 50.
        /// </summary>
        private static bool Button(string text)
        {
            return GUILayout.Button(text, GUILayout.Width(180), GUILayout.Height(50));
        }
    }
}
