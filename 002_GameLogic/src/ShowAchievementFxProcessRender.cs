/*
 * Shows the achievement panel for the stored index at start and keeps the process alive until that
 * panel reports it is no longer visible, so the effect lasts exactly as long as the panel. Finish
 * is never called, and destroy has nothing to clean up.
 */
using UnityEngine;
using DataBaseLib;

namespace GameLogic
{
    public class ShowAchievementFxProcessRender : LevelMenuFxProcessRender
    {
        private readonly ShowAchievementFxProcess ShowAchievementFxProcess;

        public ShowAchievementFxProcessRender(ILevelMenuFxController levelMenuFxController, ShowAchievementFxProcess stateFxProcess) : base(levelMenuFxController, stateFxProcess)
        {
            ShowAchievementFxProcess = stateFxProcess;
        }

        public override void OnStartProcess()
        {
            LevelMenuFxController.AchievementPanelGui.Show(ShowAchievementFxProcess.AchievementIndex);
        }

        public override void OnUpdateProcess(float elapse)
        {
            if (!LevelMenuFxController.AchievementPanelGui.IsVisble())
            {
                SetNeedDestroy();
            }
        }

        public override void OnDestroyProcess()
        {
        }
    }
}
