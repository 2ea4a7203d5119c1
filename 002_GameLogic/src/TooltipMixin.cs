/*
 * Shows a tooltip after the pointer has rested on an interactable element for TooltipTime, and
 * hides it when the hover ends. A VersionBool tracks hover, so the timer starts on the frame hover
 * begins and stops on the frame it ends. The tooltip is shown at most once per hover. Literal
 * Text, when not null, takes priority over the localized TooltipText.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic {
	public class TooltipMixin {
		const float TooltipTime = 1;
		readonly ClickableGui ClickableGui;
		LocalizedTextType TooltipText;
		string Text;
		readonly IStateMachineShowTooltipPanel StateMachine;
		VersionBool OverVersion = new VersionBool();
		bool TooltipShowed;
		readonly SimpleAnimator Timer = new SimpleAnimator(TooltipTime);


		public TooltipMixin(LocalizedTextType tooltipText, IStateMachineShowTooltipPanel stateMachine, ClickableGui clickableGui) {
			TooltipText = tooltipText;
			StateMachine = stateMachine;
			ClickableGui = clickableGui;
		}
		
		public TooltipMixin(string text, IStateMachineShowTooltipPanel stateMachine, ClickableGui clickableGui) {
			Text = text;
			StateMachine = stateMachine;
			ClickableGui = clickableGui;
		}
		
		
		public virtual void OnUpdate(float elapse) {
			// Hover only counts while the element is interactable, so disabling it ends the hover.
			OverVersion.Set(ClickableGui.GetOver() && ClickableGui.GetInteractable());
			
			if (OverVersion.BecomeTrue()) {
				Timer.Start();
			}
			if (OverVersion.BecomeFalse()) {
				Timer.Stop();
			}
			Timer.OnUpdate(elapse);
			// TooltipShowed keeps a finished timer from re-showing the panel on every later frame.
			if (Timer.Finished && !TooltipShowed) {
				if (Text != null) {
					StateMachine.ShowTooltipPanel(Text,LinearSpaceHelper.GetMouseRealPosition());
				}
				else {
					StateMachine.ShowTooltipPanel(TooltipText,LinearSpaceHelper.GetMouseRealPosition());
				}
				TooltipShowed = true;
			}
			
			// Hides the panel on the first frame hover is false and resets the flag, so the next
			// hover can show the tooltip again.
			if (TooltipShowed && !OverVersion.CurrnetValue) {
				StateMachine.HideTooltipPanel();
				TooltipShowed = false;
			}
		}

		public void SetTooltipText(string text) {
			Text = text;
		}

		public void SetTooltipText(LocalizedTextType tooltipText) {
			TooltipText = tooltipText;
		}
	}
}
