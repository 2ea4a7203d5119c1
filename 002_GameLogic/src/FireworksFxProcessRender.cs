/*
 * Plays the fireworks over time. OnUpdateProcess starts bursts through the controller as time
 * passes and asks to be destroyed after the fade, and OnDestroyProcess removes every burst.
 */
using System.Collections.Generic;

namespace GameLogic
{
    /// <summary>
    /// Launches a burst every half second, alternating the two kinds, and clears them all two
    /// seconds after the last.
    /// </summary>
    public class FireworksFxProcessRender : FxProcessRender
    {
        private const int BurstCount = 6;
        private const float BurstInterval = 0.5f;
        private const float FadeTime = 2;

        private readonly IFireworkFxController FireworkFxController;
        private readonly List<IFxObject> FxObjectList = new List<IFxObject>();
        private float Time;

        public FireworksFxProcessRender(IFireworkFxController fireworkFxController, FireworksFxProcess stateFxProcess) : base(stateFxProcess)
        {
            FireworkFxController = fireworkFxController;
        }

        public override void OnStartProcess()
        {
        }

        public override void OnUpdateProcess(float elapse)
        {
            Time += elapse;
            // The loop catches up after a long frame: at Time 1.2, bursts 0, 1 and 2 (due at 0,
            // 0.5 and 1.0) all start in that frame.
            while (FxObjectList.Count < BurstCount && Time >= FxObjectList.Count * BurstInterval)
            {
                // The list count is also the burst index, so the kinds go 0, 1, 0, 1, 0, 1.
                FxObjectList.Add(FireworkFxController.Fireworks(FxObjectList.Count % 2));
            }
            // The last burst is due at 5 × 0.5 = 2.5 seconds, so the render ends at 4.5 seconds.
            if (Time >= (BurstCount - 1) * BurstInterval + FadeTime)
            {
                SetNeedDestroy();
            }
        }

        public override void OnDestroyProcess()
        {
            foreach (var fxObject in FxObjectList)
            {
                fxObject.Destroy();
            }
        }
    }
}
