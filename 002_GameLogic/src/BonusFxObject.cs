/*
 * Spawns the effect object for a bonus. The bonus type picks a prefab path and the base class
 * creates the object from it. The constructor then caches the object's "Main" and "Trail" children
 * and the sprite renderer on "Main", so callers can move, tint or hide each part.
 */
using DataBaseLib;
using System;
using UnityEngine;

namespace GameLogic
{

    public class BonusFxObject : SimpleFxObject
    {
        public readonly GameObject MainGameObject;
        public readonly GameObject TrailGameObject;
        public readonly SpriteRenderer MainSpriteRenderer;

        public BonusFxObject(BonusType bonusType):
            base(GetPrefabName(bonusType))
        {
            MainGameObject = RenderHelper.GetChild(GameObject, "Main");
            TrailGameObject = RenderHelper.GetChild(GameObject, "Trail");
            MainSpriteRenderer = MainGameObject.GetComponent<SpriteRenderer>();
        }

        public static string GetPrefabName(BonusType bonusType)
        {
            switch (bonusType)
            {
                case BonusType.Eye:
                    return "Gameplay/BonusEyePref";
                case BonusType.Area:
                    return "Gameplay/BonusAreaPref";
                case BonusType.Money:
                    return "Gameplay/BonusMoneyPref";
                case BonusType.Life:
                    return "Gameplay/BonusLifePref";
                case BonusType.Fill:
                    return "Gameplay/BonusFillPref";
                case BonusType.Blast:
                    return "Gameplay/BonusBlastPref";

                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
