/*
 * Base for effect renderers that need an effect controller: it keeps the controller for subclasses
 * and passes the process on to FxProcessRender.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public abstract class ControllerFxProcessRender : FxProcessRender
    {
        protected readonly IMosaicFxController MosaicFxController;

        protected ControllerFxProcessRender(IMosaicFxController mosaicFxController, FxProcess stateFxProcess) : base(stateFxProcess)
        {
            MosaicFxController = mosaicFxController;
        }
    }
}
