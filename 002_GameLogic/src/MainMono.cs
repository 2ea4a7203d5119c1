/*
 * Unity component that forwards the engine's lifecycle callbacks to one StateMachine held in a
 * static field. Start initialises the machine, or only logs when a later scene load finds it
 * already initialised. Update drives the machine each frame and logs, then rethrows, any
 * exception. OnGUI draws its error log and its GUI, and destroy and quit events are passed on to
 * it.
 */
using System;
using DataBaseLib;
using UnityEngine;

namespace GameLogic
{
    public class MainMono : MonoBehaviour
    {
        private bool Interupted;

        public bool RescaleGui;

        private bool ShowGui = true;

        #region Global Settings

        public bool StartGame;

        #endregion
        
        /// <summary>
        /// Being static, the machine persists across scene loads. The property creates it lazily on
        /// first access.
        /// </summary>
        public static StateMachine _stateMachine;
        private StateMachine StateMachine
        {
            get
            {
                if (_stateMachine == null)
                {
                    _stateMachine = new StateMachine();
                }
                return _stateMachine;
            }
        }

        public static Language GetLanguage()
        {
            // Reads the static field directly rather than through the lazy property, so the
            // machine must already exist.
            return _stateMachine.StateMachineData.ApplicationConfig.Language;
        }

        private void Start()
        {
            if (StartGame)
            {
                // If an existing machine is already initialised, as on a scene reload, only the
                // load is logged. Otherwise the machine's initial state is set up.
                if (StateMachine.Inited)
                {
                    StateMachine.StateMachineData.LogMessager.Log(LogMessageType.StateMachine, "Scene loaded");
                }
                else
                {
                    StateMachine.InitState();
                }
            }

        }

        private void Update()
        {
            float elapse = Time.deltaTime;

            try
            {
                if (!Interupted)
                {
                    StateMachine.OnUpdate(elapse);
                }
            }
            catch (Exception exception)
            {
                // Logs the exception with the current phase, then rethrows it so it still reaches
                // Unity.
                StateMachine.StateMachineData.LogMessager.Error("Exception: ", exception, StateMachine.Phase);
                throw;
            }
        }

        private void OnGUI()
        {
            if (Interupted)
            {
                return;
            }

            if (!ShowGui)
            {
                return;
            }

            if (StateMachine != null && StateMachine.ErrorLog != null)
            {
                GUILayout.Label(StateMachine.ErrorLog);
            }

            StateMachine.OnGui();
        }

        private void OnDestroy()
        {
            StateMachine.OnDestroy();
        }

        private void OnApplicationQuit()
        {
            StateMachine.OnApplicationQuit();
            StateMachine.StateMachineData.LogMessager.OnApplicationQuit();
        }

        private void OnApplicationPause(bool pause)
        {
        }
    }
}
