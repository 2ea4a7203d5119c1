using System;
using System.Linq;
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Lookups into the content tables by the game's index types.
    /// </summary>
    public static class DataBaseHelper
    {
        public static LevelTable GetLevel(DataBase dataBase, Index1<LevelSet> levelIndex)
        {
            return dataBase.GetLevel(levelIndex.Value);
        }

        public static AchievementTable GetAchievement(DataBase dataBase, Index1<AchievementSet> achievementIndex)
        {
            var value = dataBase.AchievementTable.Values.FirstOrDefault(a => a.Index == achievementIndex.Value);
            if (value == null)
            {
                throw new Exception(string.Format("Can not find achievement with index '{0}'", achievementIndex));
            }
            return value;
        }

        /// <summary>
        /// Logs the money all levels pay once against the cost of every item and bonus upgrade.
        /// </summary>
        public static void LogBalance(DataBase dataBase)
        {
            int income = dataBase.LevelTable.Values.Sum(l => l.MoneyMain * GameplayHelper.MainSublevelCount + l.MoneyBonus + l.MoneyPuzzle);
            int itemCost = dataBase.ItemTable.Values.Sum(i => i.Price);
            int bonusCost = dataBase.BonusTable.Values.Sum(b => b.PriceL2 + b.PriceL3);
            Debug.Log(string.Format("BALANCE: levels pay {0}, items cost {1}, bonus upgrades cost {2}", income, itemCost, bonusCost));
        }
    }
}
