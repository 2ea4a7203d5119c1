/*
 * Shows the big main-levels-complete message and flags itself for destruction in the same start
 * call, so the process ends at once without waiting for the message. Update and destroy do
 * nothing.
 */
using UnityEngine;
using DataBaseLib;

namespace GameLogic
{
    public class ShowMainLevelsCompleteFxProcessRender : LevelMenuFxProcessRender
    {
        private readonly ShowMainLevelsCompleteFxProcess ShowMainLevelsCompleteFxProcess;
        
        public ShowMainLevelsCompleteFxProcessRender(ILevelMenuFxController levelMenuFxController, ShowMainLevelsCompleteFxProcess stateFxProcess) : base(levelMenuFxController, stateFxProcess)
        {
            ShowMainLevelsCompleteFxProcess = stateFxProcess;
        }

        public override void OnStartProcess()
        {
            LevelMenuFxController.ShowMessage(LocalizedTextType.Message_MainLevelsComplete, MessagePanelGui.PanelSize.Big);
            SetNeedDestroy();
        }

        public override void OnUpdateProcess(float elapse)
        {
        }

        public override void OnDestroyProcess()
        {
        }
    }
}
