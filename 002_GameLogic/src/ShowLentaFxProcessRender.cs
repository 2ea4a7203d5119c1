/*
 * Animates a star gain on a sublevel box in timed steps driven by OnUpdateProcess. A one-time
 * sparkle step plays a sound and adds a scatter for each newly earned star among stars 1 to 3.
 * Past one second the process finishes, and past two it asks to be destroyed. On destroy,
 * whichever scatters were created are removed.
 */
using UnityEngine;
using DataBaseLib;

namespace GameLogic
{
    public class ShowLentaFxProcessRender : LevelMenuFxProcessRender
    {
        private readonly ShowLentaFxProcess ShowLentaStateFxProcess;

        private float Time;
        private IFxObject FxObject1;
        private IFxObject FxObject2;
        private IFxObject FxObject3;

        /// <summary>
        /// Guards the sparkle step so it runs only once, on the first update past 0.35 seconds.
        /// </summary>
        private bool NeedShowSparcle = true;

        public ShowLentaFxProcessRender(ILevelMenuFxController levelMenuFxController, ShowLentaFxProcess stateFxProcess) : base(levelMenuFxController, stateFxProcess)
        {
            ShowLentaStateFxProcess = stateFxProcess;
        }

        public override void OnStartProcess()
        {
            LevelBoxGui levelBoxGui = LevelMenuFxController.LevelBoxContainerGui.LevelBoxGuiArray.Get(ShowLentaStateFxProcess.LevelNumber.Sublevel);
            // The old count is shown at once; the new one comes with the sparkles, at 0.35
            // seconds.
            levelBoxGui.ShowStar(ShowLentaStateFxProcess.StarOldCount, false);
        }

        private void ShowSparcle()
        {
            LevelBoxGui levelBoxGui = LevelMenuFxController.LevelBoxContainerGui.LevelBoxGuiArray.Get(ShowLentaStateFxProcess.LevelNumber.Sublevel);
            levelBoxGui.ShowStar(ShowLentaStateFxProcess.StarNewCount, false);

            ShowSparcle(ref FxObject1, 1, levelBoxGui);
            ShowSparcle(ref FxObject2, 2, levelBoxGui);
            ShowSparcle(ref FxObject3, 3, levelBoxGui);

            SoundManager.Instance.Play(SoundType.Sparcle);
        }

        private void ShowSparcle(ref IFxObject fxObject, int star, LevelBoxGui levelBox)
        {
            // A star sparkles only if it was not held before and is held now. With old 1 and new
            // 3, stars 2 and 3 sparkle and star 1 does not. With equal counts none sparkle, but
            // the sound still plays.
            if (ShowLentaStateFxProcess.StarOldCount < star && ShowLentaStateFxProcess.StarNewCount >= star)
            {
                Vector3 worldPosition = levelBox.GetStarPosition(star);
                worldPosition.z -= 1;
                fxObject = F3DHelper.CreateStarScatter(1, null, worldPosition);
            }
        }

        public override void OnUpdateProcess(float elapse)
        {
            Time += elapse;

            if (Time > 0.35f && NeedShowSparcle)
            {
                ShowSparcle();
                NeedShowSparcle = false;
            }

            if (Time > 1)
            {
                Finish();
            }

            if (Time > 2)
            {
                SetNeedDestroy();
            }
        }

        /// <summary>
        /// A field stays null when its star did not sparkle or the sparkle step never ran, which is
        /// why each one is checked.
        /// </summary>
        public override void OnDestroyProcess()
        {
            if (FxObject1 != null)
            {
                FxObject1.Destroy();
            }
            if (FxObject2 != null)
            {
                FxObject2.Destroy();
            }
            if (FxObject3 != null)
            {
                FxObject3.Destroy();
            }
        }
    }
}
