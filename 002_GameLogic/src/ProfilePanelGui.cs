/*
 * Coordinates profile selection and creation across two child windows: the profile list and the
 * name request dialog. ProfilePanelGui implements both children's inner listener interfaces.
 * Create requests and the dialog's Create and Close buttons come back to it. Other actions and
 * name checks go straight to the outer IListener. Creating a profile hides the list and opens the
 * dialog with a suggested name. Confirming a name hands it to the outer listener and hides both
 * windows; cancelling returns to the list. ProfileButtonGui and ProfileButtonMono style one slot
 * of the list.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Utils;
using Random = UnityEngine.Random;
using DataBaseLib;

namespace GameLogic
{
    public class ProfileButtonGui : AnimButtonGui
    {
        private readonly ProfileButtonMono ProfileButtonMono;

        public ProfileButtonGui(GameObject gameObject) : base(gameObject)
        {
            this.ProfileButtonMono = RenderHelper.GetComponentRelyable<ProfileButtonMono>(GameObject);
        }

        /// <summary>
        /// A null name hides and disables the slot and clears its text. selected picks the enabled
        /// sprite and colour and otherwise the disabled ones; this styling is applied even to a
        /// hidden slot.
        /// </summary>
        public void Set(string name, bool selected)
        {
            if (name != null)
            {
                SetActive(true);
                SetText(name);
                SetInteractable(true);
                SetAvailable(true);
            }
            else
            {
                SetActive(false);
                SetText(string.Empty);
                SetInteractable(false);
                SetAvailable(false);
            }

            if (selected)
            {
                SetSprite(ProfileButtonMono.SpriteEnabled);
                SetTextColor(ProfileButtonMono.ColorEnabled);
            }
            else
            {
                SetSprite(ProfileButtonMono.SpriteDisabled);
                SetTextColor(ProfileButtonMono.ColorDisabled);
            }
        }
    }

    /// <summary>
    /// Holds the sprites and colours assigned on the button object in the scene; ProfileButtonGui
    /// reads them when styling a slot.
    /// </summary>
    public class ProfileButtonMono : MonoBehaviour
    {
        public Sprite SpriteDisabled;
        public Sprite SpriteEnabled;
        public Color ColorDisabled;
        public Color ColorEnabled;
    }

    public class ProfilePanelGui : GameObjectGui, MainProfilePanelGui.IListener, NameRequestPanelGui.IListener
    {
        public enum CreateProfileResult
        {
            Ok,
            ExistName,
            Empty
        }

        public interface IListener
        {
            void OnProfileOkButtonClick();
            void OnProfileRemoveButtonClick();
            CreateProfileResult CheckPlayerName(string playerName);
            string GetNewPlayerName();
            void OnProfileCreateButtonClick(string playerName);
            void OnProfileProfileButtonClick(Index1<ProfileSet> index);
        }

        private readonly ILocalizer Localizer;
        public readonly MainProfilePanelGui MainProfilePanelGui;
        public readonly NameRequestPanelGui NameRequestPanelGui;
        private IListener Listener;

        private ProfilePanelGui(IStateMachineShowTooltipPanel stateMachine, ILocalizer localizer, GameObject gameObject) : base(gameObject)
        {
            Localizer = localizer;

            MainProfilePanelGui = new MainProfilePanelGui(stateMachine, localizer, GetChild("MainProfilePanel"));
            NameRequestPanelGui = new NameRequestPanelGui(stateMachine, localizer, GetChild("NameRequestPanel"));
        }

        public static ProfilePanelGui Find(IStateMachineShowTooltipPanel stateMachine, ILocalizer localizer)
        {
            var gameObject = RenderHelper.Find("ProfilePanelGui");
            return new ProfilePanelGui(stateMachine, localizer, gameObject);
        }

        /// <summary>
        /// Call this before any profile creation, because Create uses Listener. Each child gets
        /// both the outer listener and this panel.
        /// </summary>
        public void SetListener(IListener listener)
        {
            Listener = listener;
            MainProfilePanelGui.SetListener(listener, this);
            NameRequestPanelGui.SetListener(listener, this);
        }

        /// <summary>
        /// Hides the list and opens the dialog, prefilled with the listener's suggested name.
        /// </summary>
        private void Create(bool enableClose)
        {
            MainProfilePanelGui.SetVisible(false);
            NameRequestPanelGui.Show(enableClose, Listener.GetNewPlayerName());
        }

        public void OnUpdate(float elapse)
        {
            MainProfilePanelGui.OnUpdate(elapse);
            NameRequestPanelGui.OnUpdate(elapse);
        }

        /// <summary>
        /// Only the list follows this call; the name dialog keeps its own visibility.
        /// </summary>
        public void SetVisible(bool visible)
        {
            MainProfilePanelGui.SetVisible(visible);
        }

        /// <summary>
        /// Forced path with Close disabled, so the dialog can only be left through Create.
        /// </summary>
        public void CreateNewProfile()
        {
            Create(false);
        }

        public void OnProfileCreateButtonClick()
        {
            Create(true);
        }

        /// <summary>
        /// The name goes to the outer listener first. Both windows are then hidden rather than
        /// returning to the list.
        /// </summary>
        public void OnProfileNameOkButtonClick(string name)
        {
            Listener.OnProfileCreateButtonClick(name);
            NameRequestPanelGui.Hide();
            MainProfilePanelGui.SetVisible(false);
        }

        /// <summary>
        /// Cancelling returns to the profile list.
        /// </summary>
        public void OnProfileNameCloseButtonClick()
        {
            NameRequestPanelGui.Hide();
            MainProfilePanelGui.SetVisible(true);
        }
    }
}
