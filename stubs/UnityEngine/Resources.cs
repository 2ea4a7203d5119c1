// Stand-in for the engine: assets, as blank placeholders (none ship).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each load gives a placeholder named after the last part of its path; loading the same path
    /// again gives the same object.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> Loaded = new Dictionary<(Type, string), Object>();

        /// <summary>
        /// A GameObject placeholder is an empty object in no scene whose GetComponent of an engine
        /// component gives a new blank one; a Texture2D is 1x1; an AudioClip is silent and 0 long.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!Loaded.TryGetValue((typeof(T), path), out Object asset) || asset.Destroyed)
            {
                asset = CreatePlaceholder(typeof(T));
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                Loaded[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }

        public static T GetBuiltinResource<T>(string path) where T : Object
        {
            return Load<T>(path);
        }

        private static Object CreatePlaceholder(Type type)
        {
            if (type == typeof(GameObject))
            {
                return new GameObject(null, true) { IsPlaceholder = true };
            }
            if (type == typeof(Texture2D))
            {
                return new Texture2D(1, 1, TextureFormat.RGBA32, false);
            }
            return (Object)Activator.CreateInstance(type, true);
        }
    }
}
