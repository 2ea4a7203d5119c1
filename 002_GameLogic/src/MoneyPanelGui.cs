using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Shows an amount of money in its child "Text", counting up to a new amount.
    /// </summary>
    public class MoneyPanelGui : GameObjectGui
    {
        private const float CountTime = 1;

        private readonly TextGui Text;
        private readonly MoveableFloat Money = new MoveableFloat(0);

        public MoneyPanelGui(GameObject gameObject) : base(gameObject)
        {
            Text = new TextGui(GetChild("Text"));
        }

        public void ShowReward(int moneyStart, int moneyEnd)
        {
            Money.Set(moneyStart);
            Money.MoveToWithConstTime(moneyEnd, CountTime, t => t);
            Text.SetText(moneyStart.ToString());
        }

        public void OnUpdate(float elapse)
        {
            Money.OnUpdate(elapse);
            Text.SetText(((int)System.Math.Round(Money.Current)).ToString());
        }
    }
}
