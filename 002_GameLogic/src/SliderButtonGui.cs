/*
 * A slider handle button that also counts as hovered whenever ForceOver is set; the slider
 * controller sets it for the whole drag.
 */
using UnityEngine;

namespace GameLogic
{
    public class SliderButtonGui : AnimButtonGui
    {
        public bool ForceOver;

        public SliderButtonGui(GameObject gameObject) : base(gameObject)
        {
        }

        public override bool GetOver()
        {   
            return base.GetOver() || ForceOver;
        }
    }
}
