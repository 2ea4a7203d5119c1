/*
 * Builds the profile list window. It has a caption, OK, Create and Remove buttons, and one button
 * per ProfileSet slot, and it starts hidden. SetListener splits the clicks: OK, Remove and slot
 * clicks go to the outer profile listener, and Create goes to the inner listener. SetProfile fills
 * a slot with a name and a selected flag. SetEnableOk and SetEnableCreateButton toggle the OK and
 * Create buttons.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic
{
    public class MainProfilePanelGui : WindowPanelGui
    {
        public interface IListener
        {
            void OnProfileCreateButtonClick();
        }

        private readonly TextGui Caption;
        private readonly GameObjectGui CaptionFrame;
        private readonly TooltipAnimButtonGui OkButton;
        private readonly AnimButtonGui CreateButton;
        private readonly AnimButtonGui RemoveButton;
        private readonly SpriteReferenceMono SpriteReferenceMono;
        private readonly ColorListMono ColorListMono;

        /// <summary>
        /// Holds one button per slot in the ProfileSet range; ProfileButtonGui.Set hides a slot
        /// that has no profile.
        /// </summary>
        private readonly Array1<ProfileSet, ProfileButtonGui> ProfileButton;

        public MainProfilePanelGui(IStateMachineShowTooltipPanel stateMachine, ILocalizer localizer, GameObject gameObject) : base(gameObject)
        {
            CaptionFrame = new GameObjectGui(GetChild("CaptionFrame"));
            Caption = new TextGui(CaptionFrame.GetChild("Caption"));

            CreateButton = new AnimButtonGui(GetChild("CreateButton"));
            RemoveButton = new AnimButtonGui(GetChild("RemoveButton"));
            OkButton = new TooltipAnimButtonGui(LocalizedTextType.Ok, stateMachine, GetChild("OkButton"));

            SpriteReferenceMono = GameObject.GetComponent<SpriteReferenceMono>();
            ColorListMono = GameObject.GetComponent<ColorListMono>();

            ProfileButton = new Array1<ProfileSet, ProfileButtonGui>(SetInfoHelper.ProfileSet);
            // Each slot binds to a child named "ProfileButton_" followed by the index's string
            // form, so the scene needs one such child per slot.
            foreach (var index in ProfileButton.TraverseIndex())
            {
                ProfileButton[index] = new ProfileButtonGui(GetChild("ProfileButton_" + index));
            }

            Caption.SetText(localizer.GetLocalizedText(LocalizedTextType.Profiles));
            CreateButton.SetText(localizer.GetLocalizedText(LocalizedTextType.Create));
            RemoveButton.SetText(localizer.GetLocalizedText(LocalizedTextType.Delete));

            // Starts hidden; ProfilePanelGui shows it through SetVisible.
            SetVisible(false);
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);

            OkButton.OnUpdate(elapse);
            CreateButton.OnUpdate(elapse);
            RemoveButton.OnUpdate(elapse);
                
            foreach (var profileButton in ProfileButton)
            {
                profileButton.OnUpdate(elapse);
            }
        }

        /// <summary>
        /// OK, Remove and the profile slots go to the outer profileListener. Create goes to
        /// listener, which opens the name request first.
        /// </summary>
        public void SetListener(ProfilePanelGui.IListener profileListener, IListener listener)
        {
            OkButton.SetClickAction(profileListener.OnProfileOkButtonClick, SoundType.ButtonClick);
            CreateButton.SetClickAction(listener.OnProfileCreateButtonClick, SoundType.ButtonClick);
            RemoveButton.SetClickAction(profileListener.OnProfileRemoveButtonClick, SoundType.ButtonClick);

            foreach (var index in ProfileButton.TraverseIndex())
            {
                // The index is copied so each closure reports its own slot.
                var indexLocal = index;
                ProfileButton[indexLocal].SetClickAction(() => profileListener.OnProfileProfileButtonClick(indexLocal), SoundType.ButtonClick);
            }
        }

        /// <summary>
        /// A null name hides and disables the slot, and selected switches it to the enabled sprite
        /// and colour.
        /// </summary>
        public void SetProfile(Index1<ProfileSet> index, string name, bool selected)
        {
            ProfileButton[index].Set(name, selected);
        }

        public void SetEnableOk(bool interactable)
        {
            OkButton.SetInteractable(interactable);
        }

        /// <summary>
        /// Switches between two sprites from SpriteReferenceMono and between ColorListMono colours
        /// 1 (enabled) and 0 (disabled). Interactable and available are then set together, so the
        /// look and the behaviour always match.
        /// </summary>
        public void SetEnableCreateButton(bool interactable)
        {
            if (interactable)
            {
                CreateButton.SetSprite(SpriteReferenceMono.GetSprite("09_008"));
                CreateButton.SetTextColor(ColorListMono.GetColor(1));
            }
            else
            {
                CreateButton.SetSprite(SpriteReferenceMono.GetSprite("09_019"));
                CreateButton.SetTextColor(ColorListMono.GetColor(0));
            }

            CreateButton.SetInteractable(interactable);
            CreateButton.SetAvailable(interactable);
        }
    }
}
