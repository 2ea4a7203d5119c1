/*
 * Shows an achievement pop-up that fades in and out. Find wraps the scene object named
 * AchievementPanelGui. Show fills the icon, message and caption for an achievement index and
 * starts the fade-in, and Hide starts the fade-out. OnUpdate must run every frame: it advances the
 * Visible fade value, applies it as canvas-group alpha and switches the object on or off only when
 * the value crosses zero. The OK button's click goes to the listener passed to SetListener.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic {
	public class AchievementPanelGui : GameObjectGui {
		readonly DataBase DataBase;
		readonly AchievementPanelGui.IListener Listener;
		readonly TooltipAnimButtonGui OkButton;
		readonly SpriteReferenceMono SpriteReferenceMono;
		readonly MoveableBool Visible = new MoveableBool(false);
		readonly GameObjectGui Frame;
		readonly ImageGui AchievementIcon;
		readonly TextGui MessageText;
		readonly TextGui CaptionText;
		
		AchievementPanelGui(DataBase dataBase, IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(gameObject) {
			DataBase = dataBase;
			SpriteReferenceMono = GameObject.GetComponent<SpriteReferenceMono>();

			OkButton = new TooltipAnimButtonGui(LocalizedTextType.GuiAchievementPanelOk, stateMachine, GetChild("OkButton"));
			Frame = new GameObjectGui(GetChild("Frame"));
			AchievementIcon = new ImageGui(Frame.GetChild("AchievementIcon"));
			MessageText = new TextGui(GetChild("MessageText"));
			CaptionText = new TextGui(GetChild("CaptionText"));

			Visible.SetSpeed(3f);
		}
		
		public static AchievementPanelGui Find(DataBaseLib.DataBase dataBase, IStateMachineShowTooltipPanel stateMachine) {
			var gameObject = RenderHelper.Find("AchievementPanelGui");
			return new AchievementPanelGui(dataBase, stateMachine, gameObject);

		}

		public void OnUpdate(float elapse) {
			Visible.OnUpdate(elapse);
			OkButton.OnUpdate(elapse);
			
			// Activation changes only when the fade value enters or leaves zero. The object
			// therefore stays active for the whole fade-out and is switched off once alpha reaches
			// zero.
			if (Visible.IsZeroVersion.Changed) {
				SetActive(Visible.NoZero());
			}
			SetCanvasGroupAlpha(Visible.ValueFloat);
		}
		
		
		public void Show(Index1<AchievementSet> achievementIndex) {
			var achievementTable = DataBaseHelper.GetAchievement(DataBase, achievementIndex);
			
			// Only the target is set here. The visible fade happens over later OnUpdate calls.
			Visible.Set(true);
			
			var achievementSpriteName = AchievementSpriteName(achievementIndex);
			var sprite = SpriteReferenceMono.GetSprite(achievementSpriteName);
			AchievementIcon.SetSprite(sprite);
			AchievementIcon.SetSize(LinearSpaceHelper.GetSize(sprite));

			MessageText.SetText(DataBase.GetLocalizedText(LocalizedTextType.GuiAchievementPanelMessage));
			CaptionText.SetText(achievementTable.GetCaption());
			
			// The sound plays on every Show call, even if the panel is already visible.
			SoundManager.Instance.Play(SoundType.GuiYeah);
		}
		
		public void Hide() {
			Visible.Set(false);
		}
		
		public bool IsVisble() {
			return Visible.NoZero();
		}

		public void SetListener(IListener listener) {
			OkButton.SetClickAction(listener.OnAchievementOkButtonClick, SoundType.ButtonActive);
		}
		
		static string AchievementSpriteName(Index1<AchievementSet> achievementIndex) {
			// The number passed to Helper.Digit2 is one more than the index value. For example,
			// index value 4 passes 5.
			return $"10_achievements_{Helper.Digit2(achievementIndex.Value + 1)}";
		}
		
		public interface IListener {
			void OnAchievementOkButtonClick();
		}
	}
}
