using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The game's log. Log writes at once; LogFrame keeps its lines for the current frame only and
    /// Error prints them with the exception, so a run does not print a line a frame.
    /// </summary>
    public class LogMessager
    {
        private readonly List<string> FrameLines = new List<string>();
        private bool Quitted;

        public void Log(LogMessageType type, string message, string argument = null)
        {
            Debug.Log(Format(type, message, argument));
        }

        public void LogFrame(LogMessageType type, string message, string argument = null)
        {
            FrameLines.Add(Format(type, message, argument));
        }

        /// <summary>
        /// Called at the start of each frame: the previous frame's lines are dropped.
        /// </summary>
        public void OnUpdate()
        {
            FrameLines.Clear();
        }

        public void Error(string message, Exception exception, object context)
        {
            foreach (string line in FrameLines)
            {
                Debug.LogError(line);
            }
            Debug.LogError(string.Format("{0}{1} ({2})", message, exception, context));
        }

        /// <summary>
        /// Safe to call more than once; only the first call writes.
        /// </summary>
        public void OnApplicationQuit()
        {
            if (!Quitted)
            {
                Quitted = true;
                Debug.Log("Application quit");
            }
        }

        private static string Format(LogMessageType type, string message, string argument)
        {
            return argument == null ? string.Format("[{0}] {1}", type, message) : string.Format("[{0}] {1} {2}", type, message, argument);
        }
    }
}
