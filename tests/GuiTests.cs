/*
 * Checks how ButtonGui routes clicks: a later click action replaces the earlier one, and while the
 * button is unavailable a click reaches only the inactive action, if one was given.
 */
using DataBaseLib;
using GameLogic;
using Xunit;

namespace Tests
{
    public class GuiTests
    {
        [Fact]
        public void AButtonKeepsOnlyItsLastClickActionAndAnUnavailableOneGoesToItsInactiveAction()
        {
            Game.Reset();
            // A bare state machine, with no game started, is enough for ButtonGui here.
            MainMono._stateMachine = new StateMachine();
            var button = new ButtonGui(Game.Make("Button"));
            int first = 0;
            int second = 0;
            int inactive = 0;

            button.SetClickAction(() => first++, SoundType.ButtonClick);
            button.SetClickAction(() => second++, SoundType.ButtonClick);
            Game.Click(button.GameObject);
            Assert.Equal((0, 1), (first, second));

            button.SetAvailable(false);
            Game.Click(button.GameObject);
            Assert.Equal(1, second);

            // With this overload, an unavailable click runs the inactive action, and once the
            // button is available again it runs the click action.
            button.SetClickAction(() => first++, () => inactive++, SoundType.ButtonClick, SoundType.BubbleBurst2);
            Game.Click(button.GameObject);
            button.SetAvailable(true);
            Game.Click(button.GameObject);
            Assert.Equal((1, 1, 1), (first, second, inactive));
        }
    }
}
