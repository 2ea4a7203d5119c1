/*
 * Drives the left and right level-navigation arrows, each inside its own animated panel, plus a
 * lock overlay on the right arrow. One MoveableBool, advanced in OnUpdate, supplies the alpha for
 * both the lock and the Disabled overlay and decides whether the lock is active. OnUpdate must run
 * every frame for the buttons and the lock to animate. The static _lockVisible holds the last lock
 * state, so a newly built panel starts in that state. Right-arrow clicks go to one listener method
 * normally and to another through the inactive callback.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic {
	public class LevelArrowPanelGui : GameObjectGui {
		readonly LevelArrowPanelGui.IListener Listener;
		readonly AnimGameObjectGui LeftPanel;
		readonly AnimGameObjectGui RightPanel;
		readonly TooltipAnimButtonGui LeftArrowButton;
		public readonly TooltipAnimButtonGui RightArrowButton;
		readonly GameObjectGui RightArrowDisabled;
		public readonly GameObjectGui RightArrowLock;
		readonly GameObjectGui RightArrowFramePart;
		readonly MoveableBool LockVisible = new MoveableBool(true);
		readonly Animator LockAnimator;
		/// <summary>
		/// This is shared by all instances. SetLockVisible and UnlockRightArrow write it and the
		/// constructor reads it, so the lock state survives when the panel is recreated.
		/// </summary>
		static bool _lockVisible = false;


		LevelArrowPanelGui(IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(gameObject) {
			LeftPanel = new AnimGameObjectGui(GetChild("LeftPanel"));
			RightPanel = new AnimGameObjectGui(GetChild("RightPanel"));
			LeftArrowButton = new TooltipAnimButtonGui(LocalizedTextType.GuiLeftArrowButton, stateMachine, LeftPanel.GetChild("LeftArrowButton"));
			RightArrowButton = new TooltipAnimButtonGui(LocalizedTextType.GuiRightArrowButton, stateMachine, RightPanel.GetChild("RightArrowButton"));
			RightArrowLock = new GameObjectGui(RightArrowButton.GetChild("Lock"));
			RightArrowDisabled = new GameObjectGui(RightArrowButton.GetChild("Disabled"));
			RightArrowFramePart = new GameObjectGui(RightArrowButton.GetChild("FramePart"));
			LockAnimator = RenderHelper.GetComponentRelyable<Animator>(RightArrowLock.GameObject);
			LockVisible.SetSpeed(6);
			
			// The second argument is the same immediate form that
			// LevelBoxContainerGui.ShowInstantly uses. It applies the remembered lock state at
			// once rather than fading to it.
			LockVisible.Set(_lockVisible, true);
		}

		public static LevelArrowPanelGui Find(IStateMachineShowTooltipPanel stateMachine) {
			var gameObject = RenderHelper.Find("LevelArrowPanelGui");
			return new LevelArrowPanelGui(stateMachine, gameObject);
		}
		
		public static LevelArrowPanelGui Create(IStateMachineShowTooltipPanel stateMachine, GameObject canvas) {
			var gameObject = RenderHelper.CreateGameObject("Gui/LevelArrowPanelGui");
			var gui = new LevelArrowPanelGui(stateMachine, gameObject);
			gui.SetParent(canvas);

			return gui;
		}
		
		
		/// <summary>
		/// Records the state for future instances, marks the right arrow unavailable while it is
		/// locked, and starts fading the lock in or out.
		/// </summary>
		public void SetLockVisible(bool rightLock) {
			_lockVisible = rightLock;
			RightArrowButton.SetAvailable(!rightLock);
			LockVisible.Set(rightLock);
		}
		
		public void OnUpdate(float elapse) {
			LockVisible.OnUpdate(elapse);
			
			LeftArrowButton.OnUpdate(elapse);
			RightArrowButton.OnUpdate(elapse);

			RightArrowLock.SetCanvasGroupAlpha(LockVisible.ValueFloat);
			// The lock is switched off only when its alpha is exactly zero, so a fade-out stays
			// visible until it ends.
			RightArrowLock.SetActive(LockVisible.NoZero());
			
			// The Disabled overlay follows the lock's fade but is never deactivated here.
			RightArrowDisabled.SetCanvasGroupAlpha(LockVisible.ValueFloat);
		}
		
		public void SetListener(IListener listener) {
			LeftArrowButton.SetClickAction(listener.OnLeftArrowButtonClick, SoundType.ButtonActive);
			RightArrowButton.SetClickAction(listener.OnRightArrowButtonClick, listener.OnRightArrowButtonClickInactive, SoundType.ButtonActive, SoundType.BubbleBurst2);
		}
		
		public void LeftArrowButtonShow() {
			LeftPanel.Show();
			LeftArrowButton.ShowAnimation();
		}
		
		public void RightArrowButtonShow() {
			RightPanel.Show();
			RightArrowButton.ShowAnimation();
		}

		
		public void LeftArrowButtonHide() {
			LeftPanel.Hide();
		}
		
		public void RightArrowButtonHide() {
			RightPanel.Hide();
		}
		
		public void LeftArrowButtonShowInstantly() {
			LeftPanel.ShowInstantly();
		}
		
		public void RightArrowButtonShowInstantly() {
			RightPanel.ShowInstantly();
		}
		
		
		/// <summary>
		/// Unlocking sets the idle animation bool, reactivates the button and makes it available.
		/// It also starts the lock fade-out and clears the shared state so later instances start
		/// unlocked.
		/// </summary>
		public void UnlockRightArrow() {
			RightArrowButton.SetBoolTrigger(AnimationTriggerType.IdleJimJim, true);
			
			RightArrowButton.SetActive(true);
			RightArrowButton.SetAvailable(true);
			
			LockVisible.Set(false);
			_lockVisible = false;
		}

		/// <summary>
		/// Trigger types other than Show and ShowInstantly do nothing.
		/// </summary>
		public void LeftArrowButtonPlay(AnimationTriggerType animationTriggerType) {
			switch (animationTriggerType) {
				case AnimationTriggerType.Show:
					LeftArrowButtonShow();
					break;
				case AnimationTriggerType.ShowInstantly:
					LeftArrowButtonShowInstantly();
					break;
			}
		}
		
		public void RightArrowButtonPlay(AnimationTriggerType animationTriggerType) {
			switch (animationTriggerType) {
				case AnimationTriggerType.Show:
					RightArrowButtonShow();
					// The lock plays its own Show animation with the arrow only while
					// LockVisible's bool value is true. ShowInstantly plays no lock animation.
					if (LockVisible.ValueBool) {
						AnimatorHelper.SetTrigger(LockAnimator, AnimationTriggerType.Show);
					}
					break;
				case AnimationTriggerType.ShowInstantly:
					RightArrowButtonShowInstantly();
					break;
			}
		}
		
		
		public interface IListener {
			void OnLeftArrowButtonClick();
			void OnRightArrowButtonClick();
			void OnRightArrowButtonClickInactive();
		}
	}
}
