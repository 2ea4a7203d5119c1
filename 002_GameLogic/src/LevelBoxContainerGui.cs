/*
 * Manages a container of level boxes, one per SublevelSet index, with a caption line above them.
 * The whole container fades through a MoveableBool that OnUpdate applies as canvas-group alpha,
 * and OnUpdate also updates every box. Show and Hide switch every box's interactability before
 * starting the fade. SetListener sends each box's normal and inactive clicks to the listener
 * together with that box's index.
 */
using System.Linq;
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic {
	public class LevelBoxContainerGui : GameObjectGui {
		readonly LevelBoxContainerGui.IListener Listener;
		readonly GameObjectGui Container;
		public readonly GameObjectGui CaptionLine;
		readonly TextGui CaptionText;
		readonly float CaptionLineHeight;
		public readonly Array1<SublevelSet, LevelBoxGui> LevelBoxGuiArray;
		readonly MoveableBool Visible = new MoveableBool(true);

		LevelBoxContainerGui(ILocalizer localizer, IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(gameObject) {
			Container = new GameObjectGui(GetChild("Container"));
			CaptionLine = new GameObjectGui(Container.GetChild("CaptionLine"));
			CaptionText = new TextGui(CaptionLine.GetChild("CaptionText"));
			// The caption line's height is read once here, so SetCaption changes only the width.
			CaptionLineHeight = CaptionLine.GetVirtualSize().y;
			LevelBoxGuiArray = new Array1<SublevelSet, LevelBoxGui>(SetInfoHelper.SublevelSet);
			// Boxes are created from the last index down to the first. Each one is stored at its
			// own index, so the array order is unaffected.
			foreach (var levelBoxIndex in Enumerable.Reverse(LevelBoxGuiArray.TraverseIndex())) {
				LevelBoxGuiArray[levelBoxIndex] = LevelBoxGui.Create(localizer, stateMachine, Container, levelBoxIndex);
			}
			Visible.SetSpeed(2f);
		}
		
		public static LevelBoxContainerGui Find(ILocalizer localizer, IStateMachineShowTooltipPanel stateMachine) {
			var gameObject = RenderHelper.Find("LevelBoxContainerGui");
			return new LevelBoxContainerGui(localizer, stateMachine, gameObject);
		}
		
		public static LevelBoxContainerGui Create(ILocalizer localizer, IStateMachineShowTooltipPanel stateMachine, GameObject canvas) {
			var gameObject = RenderHelper.CreateGameObject("Gui/LevelBoxContainerGui");
			var gui = new LevelBoxContainerGui(localizer, stateMachine, gameObject);
			gui.SetParent(canvas);

			return gui;
		}
		
		
		public void OnUpdate(float elapse) {
			Visible.OnUpdate(elapse);
			Container.SetCanvasGroupAlpha(Visible.ValueFloat);
			foreach (var guiObject in LevelBoxGuiArray) {
				guiObject.OnUpdate(elapse);
			}
		}
		
		public void SetListener(IListener listener) {
			foreach (var pair in LevelBoxGuiArray.TraverseWithIndex()) {
				var index = pair.Index;
				// Each lambda captures this box's index, so a click reports which box was pressed.
				pair.Object.SetClickAction(() => {
					listener.OnLevelButtonClick(index);
				}, () => {
					listener.OnLevelButtonClickInactive(index);
				}, SoundType.ButtonActive, SoundType.BubbleBurst2);
			}
		}

		public void Show() {
			foreach (var guiObject in LevelBoxGuiArray) {
				guiObject.SetInteractable(true);
			}
			Visible.Set(true);
		}
		
		/// <summary>
		/// Boxes stop accepting input at once, while the container keeps fading out over the
		/// following updates.
		/// </summary>
		public void Hide() {
			foreach (var guiObject in LevelBoxGuiArray) {
				guiObject.SetInteractable(false);
			}
			Visible.Set(false);
		}
		
		public void ShowInstantly() {
			// This skips the fade. Unlike Show, it leaves the boxes' interactability unchanged.
			Visible.Set(true, true);
		}
		
		public void SetCaption(string text) {
			CaptionText.SetText(text);
			CaptionLine.SetVirtualSize(new Vector2(CaptionText.Width + 700, CaptionLineHeight));
		}
		
		public interface IListener {
			void OnLevelButtonClick(Index1<SublevelSet> index);
			void OnLevelButtonClickInactive(Index1<SublevelSet> index);
		}
	}
}
