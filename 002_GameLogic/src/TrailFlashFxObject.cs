/*
 * Flashes an effect object for one second. Each OnUpdate adds elapse to Time and sets the scale to
 * Impulse(Time / 1) interpolated from 0 to 5, then holds it at 0 once Time passes 1.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class TrailFlashFxObject : SimpleFxObject
    {
        const float Duration = 1;
        const float MaxScale = 5;

        float Time = 0;
        public TrailFlashFxObject()
            : base("Forge3d/TrailFlash")
        {
        }

        public void OnUpdate(float elapse)
        {
            Time += elapse;
            float scale = Time > Duration ? 0 : (Time / Duration).Impulse().Interpolate(0, MaxScale);
            GameObject.transform.localScale = RenderHelper.FloatToScale(scale);
        }
    }
}
