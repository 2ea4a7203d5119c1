/*
 * Serves IResourceLoader reads from engine resources: the path's extension is dropped, its
 * directory kept, and ResourcePath put in front before Resources.Load. Text and byte reads go
 * through LoadRelyable, which throws when nothing loads and logs each load that works; Exists only
 * tests whether an asset loads, and writes always throw.
 */
using System;
using System.IO;
using DataBaseLib;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Reads text assets bundled as engine resources; a resource path has no extension. Resources
    /// cannot be written.
    /// </summary>
    public class UnityResourceLoader : IResourceLoader
    {
        private readonly string ResourcePath;
        private readonly LogMessager LogMessager;

        public UnityResourceLoader(string resourcePath, LogMessager logMessager)
        {
            ResourcePath = resourcePath;
            LogMessager = logMessager;
        }

        public bool Exists(string path)
        {
            return Load(path) != null;
        }

        public string ReadAllText(string path)
        {
            return LoadRelyable(path).text;
        }

        public byte[] ReadAllBytes(string path)
        {
            return LoadRelyable(path).bytes;
        }

        public void WriteAllText(string path, string contents)
        {
            throw new NotSupportedException(string.Format("Resource '{0}' can not be written", path));
        }

        private TextAsset Load(string path)
        {
            string directory = Path.GetDirectoryName(path);
            string name = Path.GetFileNameWithoutExtension(path);
            // ResourcePath is put in front as is, with no separator: "Data/items.txt" under
            // "Config/" loads "Config/Data/items", and a path with no directory loads just its
            // name.
            return Resources.Load<TextAsset>(ResourcePath + (string.IsNullOrEmpty(directory) ? name : directory + "/" + name));
        }

        private TextAsset LoadRelyable(string path)
        {
            TextAsset textAsset = Load(path);
            if (textAsset == null)
            {
                // The message shows ResourcePath plus the path as given, extension included, not
                // the name that was looked up.
                throw new Exception(string.Format("File '{0}' not found", ResourcePath + path));
            }
            LogMessager.Log(LogMessageType.StateMachine, "Resource loaded", ResourcePath + path);
            return textAsset;
        }
    }
}
