/*
 * Dialog that asks for a new player name. It has a localized caption, an input field, Create and
 * Close buttons, and an error area. While the dialog is visible, every change to the text is
 * checked through the outer profile listener's CheckPlayerName, and the result enables or disables
 * Create and shows or hides a localized error. Create passes the current text to the inner
 * listener, and Close notifies it. On mobile the dialog sits 250 units higher on y.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic
{
    public class NameRequestPanelGui : WindowPanelGui
    {
        public interface IListener
        {
            void OnProfileNameOkButtonClick(string name);
            void OnProfileNameCloseButtonClick();
        }

        /// <summary>
        /// This is the outer profile listener, used only to validate names. It stays null until
        /// SetListener runs, so Show, or an update after a text change, must not come before that.
        /// </summary>
        private ProfilePanelGui.IListener Listener;
        private readonly ILocalizer Localizer;
        private readonly GameObjectGui CaptionFrame2;
        private readonly TextGui Caption2;
        private readonly GameObjectGui ErrorFrame;
        private readonly TextGui ErrorText;
        private readonly InputFieldGui NameInputField;
        private readonly TooltipAnimButtonGui NameOkButton;
        private readonly TooltipAnimButtonGui NameCloseButton;

        public NameRequestPanelGui(IStateMachineShowTooltipPanel stateMachine, ILocalizer localizer, GameObject gameObject) : base(gameObject)
        {
            Localizer = localizer;

            CaptionFrame2 = new GameObjectGui(GetChild("CaptionFrame2"));
            Caption2 = new TextGui(CaptionFrame2.GetChild("Caption2"));
            NameInputField = new InputFieldGui(GetChild("NameInputField"));
            NameOkButton = new TooltipAnimButtonGui(LocalizedTextType.Create, stateMachine, GetChild("NameOkButton"));
            NameCloseButton = new TooltipAnimButtonGui(LocalizedTextType.Close, stateMachine, GetChild("NameCloseButton"));

            ErrorFrame = new GameObjectGui(GetChild("ErrorFrame"));
            ErrorText = new TextGui(ErrorFrame.GetChild("ErrorText"));

            Caption2.SetText(localizer.GetLocalizedText(LocalizedTextType.NameYourPlayer));
            NameInputField.SetDefaultText(localizer.GetLocalizedText(LocalizedTextType.EnterName));
        }

        /// <summary>
        /// profileListener is kept for CheckPlayerName. listener gets the OK and close clicks, and
        /// OK passes the field text as it is at click time.
        /// </summary>
        public void SetListener(ProfilePanelGui.IListener profileListener, IListener listener)
        {
            Listener = profileListener;
            NameOkButton.SetClickAction(() => listener.OnProfileNameOkButtonClick(NameInputField.Text), SoundType.ButtonClick);
            NameCloseButton.SetClickAction(listener.OnProfileNameCloseButtonClick, SoundType.ButtonClick);
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);

            NameOkButton.OnUpdate(elapse);
            NameCloseButton.OnUpdate(elapse);
            NameInputField.OnUpdate();

            // Revalidates only while visible and only after the field reports a change, then
            // clears the flag. The name check therefore runs once per edit, not every frame.
            if (VisibleValue.ValueBool && NameInputField.Changed)
            {
                RefrshNameOkButton();
                NameInputField.ResetChanged();
            }
        }

        /// <summary>
        /// Focuses the field on the suggested name, and enableClose sets whether Close can be
        /// clicked. Validation runs at once so the Create button matches the prefilled text.
        /// </summary>
        public void Show(bool enableClose, string name)
        {
            SetVisible(true);
            NameInputField.SetFocus(name);
            NameCloseButton.SetInteractable(enableClose);
            RefrshNameOkButton();
        }

        public void Hide()
        {
            SetVisible(false);
        }

        /// <summary>
        /// Maps the listener's verdict onto the UI. Ok enables Create and hides the error. Empty
        /// and ExistName disable Create and show their own localized error. Any other value throws
        /// ImpossibleCaseException.
        /// </summary>
        private void RefrshNameOkButton()
        {
            switch (Listener.CheckPlayerName(NameInputField.Text))
            {
                case ProfilePanelGui.CreateProfileResult.Ok:
                    NameOkButton.SetAvailable(true);
                    NameOkButton.SetInteractable(true);
                    ErrorText.SetActive(false);
                    ErrorFrame.SetActive(false);
                    break;
                case ProfilePanelGui.CreateProfileResult.Empty:
                    NameOkButton.SetAvailable(false);
                    NameOkButton.SetInteractable(false);
                    ErrorText.SetActive(true);
                    ErrorText.SetText(Localizer.GetLocalizedText(LocalizedTextType.EmptyNameError));
                    ErrorFrame.SetActive(true);
                    break;
                case ProfilePanelGui.CreateProfileResult.ExistName:
                    NameOkButton.SetAvailable(false);
                    NameOkButton.SetInteractable(false);
                    ErrorText.SetActive(true);
                    ErrorText.SetText(Localizer.GetLocalizedText(LocalizedTextType.UsedNameError));
                    ErrorFrame.SetActive(true);
                    break;
                default:
                    throw new ImpossibleCaseException();
            }
        }

        /// <summary>
        /// On mobile, (0, -250) is subtracted from the base position, which adds 250 to y: a base
        /// of (0, 100) becomes (0, 350). Other platforms keep the base position.
        /// </summary>
        protected override Vector2 GetPosition(Vector2 startPosition, float visible)
        {
            if (PlatformHelper.IsMobile())
            {
                return base.GetPosition(startPosition, visible) - new Vector2(0.0f, -250.0f);
            }

            return base.GetPosition(startPosition, visible);
        }
    }
}
