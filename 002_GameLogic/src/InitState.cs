/*
 * Startup state. On entry it refreshes the resolution using the current full-screen flag, switches
 * the state machine to the splash screen state and forces landscape orientation. It requests no
 * music.
 */
using DataBaseLib;

namespace GameLogic {
	public class InitState : State {
		public InitState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine) {
		}


		public override void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation) {
			RenderHelper.RefreshResolution(UnityEngine.Screen.fullScreen);
			StateMachine.SetSplashScreenState();
			OrientationHelper.SetScreenOrientationToLandscape();
		}

		public override MusicType GetMusicType() {
			return MusicType.None;
		}
	}
}
