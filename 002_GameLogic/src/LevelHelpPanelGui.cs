/*
 * Shows a help text panel that fades in and out. Show sets the text and turns visibility on, Hide
 * turns it off, and OnUpdate must run every frame to step the fade, apply it as canvas-group alpha
 * and deactivate the object once it is fully faded. Find wraps an existing scene object named
 * "LevelHelpPanelGui", and Create instantiates the prefab under a given canvas.
 */
using UnityEngine;
using Utils;
namespace GameLogic
{
	public partial class LevelHelpPanelGui : GameObjectGui
	{
		private readonly IListener Listener;
		private readonly TextGui Description;
		private readonly MoveableBool Visible = new MoveableBool(false);
		private LevelHelpPanelGui(GameObject gameObject) : base(gameObject)
		{
			Description = new TextGui(GetChild("Description"));
			// Fade speed 3; the panel starts inactive until Show and OnUpdate raise its value
			// above zero.
			Visible.SetSpeed(3);
			SetActive(false);
		}
		public void Show(string text)
		{
			Description.SetText(text);
			Visible.Set(true);
		}
		public void Hide()
		{
			Visible.Set(false);
		}
		public static LevelHelpPanelGui Find()
		{
			var gameObject = RenderHelper.Find("LevelHelpPanelGui");

			return new LevelHelpPanelGui(gameObject);
		}
		public static LevelHelpPanelGui Create(GameObject canvas)
		{
			var gameObject = RenderHelper.CreateGameObject("Gui/LevelHelpPanelGui");
			var levelHelpPanelGui = new LevelHelpPanelGui(gameObject);
			levelHelpPanelGui.SetParent(canvas);
			return levelHelpPanelGui;
		}
		public void OnUpdate(float elapse)
		{
			Visible.OnUpdate(elapse);
			SetCanvasGroupAlpha(Visible.ValueFloat);
			SetActive(Visible.NoZero());

		}
		public void SetListener(IListener listener)
		{

		}

		public interface IListener
		{
		}
	}
}
