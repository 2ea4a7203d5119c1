/*
 * Each GUI pass reads the current profile, then draws a row per store slot, then a button per
 * bonus not yet at Level3, then Back. Purchases go through ProfileManager, and its result picks
 * the sound played. Items are found in the item table by index, and a slot with no matching item
 * is skipped.
 */
using System.Linq;
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The store, drawn with GUILayout: the profile's money, the items in the store's slots, each
    /// bought once, and the bonus upgrades. A purchase the money does not cover is refused.
    /// </summary>
    public class StoreState : State
    {
        private readonly StoreSlotSet StoreSlotSet = new StoreSlotSet();

        public StoreState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
        }

        public override void OnGui()
        {
            var profile = ProfileManager.CurrentProfile;
            GUILayout.Label(GetLocalizedText(LocalizedTextType.Store));
            GUILayout.Label("Money: " + profile.Money);

            foreach (var slot in StoreSlotSet)
            {
                var item = DataBase.ItemTable.Values.FirstOrDefault(i => i.Index == slot.Value);
                if (item == null)
                {
                    continue;
                }
                // An item the profile already owns shows as bought and offers no button.
                if (profile.ItemList.Contains(item.Index))
                {
                    GUILayout.Label(item.GetCaption() + ": bought");
                }
                else if (GUILayout.Button("Buy " + item.GetCaption() + " (" + item.Price + ")", GUILayout.Width(360), GUILayout.Height(50)))
                {
                    Purchase(ProfileManager.BuyItem(item));
                }
            }

            // Bonuses at Level3 get no button, and the label names the next level as the current
            // value plus one.
            foreach (var bonus in profile.BonusLevel.Where(b => b.Value != BonusLevelType.Level3))
            {
                var price = ProfileManager.GetUpgradePrice(bonus.Key, bonus.Value);
                // The price shown comes from the bonus's current level, before the upgrade is
                // made.
                if (GUILayout.Button("Upgrade " + bonus.Key + " to " + (bonus.Value + 1) + " (" + price + ")", GUILayout.Width(360), GUILayout.Height(50)))
                {
                    Purchase(ProfileManager.UpgradeBonus(bonus.Key));
                }
            }

            if (GUILayout.Button("Back", GUILayout.Width(180), GUILayout.Height(50)))
            {
                GameplayHelper.SetMainMenuState(StateMachine);
            }
        }

        private static void Purchase(bool bought)
        {
            SoundManager.Instance.Play(bought ? SoundType.Buy : SoundType.BuyRefused);
        }
    }
}
