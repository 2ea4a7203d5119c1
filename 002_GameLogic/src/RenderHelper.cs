/*
 * Shared Unity helpers for finding and creating scene objects, loading assets from Resources,
 * blending colours and vectors, and picking a screen resolution. Finder methods throw when an
 * object or component is missing, while asset loaders only log an error and return null, so
 * callers must check. RefreshResolution runs only on non-mobile platforms. It filters the
 * resolutions the screen offers by display size and aspect ratio and takes the largest by area,
 * and on the windowed path it scales that choice down before applying it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utils;   


namespace GameLogic
{
    public static class RenderHelper
    {
        public const float WindowShowSpeed = 3f;
        public const float PanelMoveSpeed = 1f;

        /// <summary>
        /// Searches the whole scene by name with GameObject.Find, which skips inactive objects, and
        /// turns a miss into an exception naming the object.
        /// </summary>
        public static GameObject Find(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null)
            {
                throw new Exception(string.Format("Can not find GameObject '{0}'", name));
            }
            return go;
        }

        public static GameObject GetChild(this GameObject go, string name)
        {
            GameObject result = go.GetChildNullable(name);
            if (result == null)
            {
                throw new Exception(string.Format("Can not find GameObject '{0}' into GameObject '{1}'", name, go.name));
            }
            return result;
        }

        /// <summary>
        /// Looks only at direct children, in sibling order, and returns the first whose name
        /// matches exactly; grandchildren are never found and a miss gives null.
        /// </summary>
        public static GameObject GetChildNullable(this GameObject go, string name)
        {
            foreach (int index in Enumerable.Range(0, go.transform.childCount))
            {
                var childTransform = go.transform.GetChild(index);
                if (childTransform.name == name)
                {
                    return childTransform.gameObject;
                }
            }
            return null;
        }

        public static void DestroyGameObject(GameObject go)
        {
            UnityEngine.Object.Destroy(go);
        }

        /// <summary>
        /// Destroys each item's GameObject, then empties the list; Unity destroys objects at the
        /// end of the frame, so they linger until then.
        /// </summary>
        public static void DestroyAndClear<T>(this List<T> list) where T : GameObjectGui
        {
            foreach (T t in list)
            {
                DestroyGameObject(t.GameObject);
            }
            list.Clear();
        }

        public static Color WhiteColor(float alpha)
        {
            return new Color(1.0f, 1.0f, 1.0f, alpha);
        }

        /// <summary>
        /// Maps 0–255 channels to Unity's 0–1 range, e.g. (255, 128, 0, 255) gives (1, 0.502, 0,
        /// 1).
        /// </summary>
        public static Color Color(int r, int g, int b, int a)
        {
            return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
        }

        public static GameObject CreateEmptyGameObject(string name)
        {
            return new GameObject(name);
        }

        /// <summary>
        /// A missing prefab makes LoadGameObject return null and Instantiate fail; the failure is
        /// logged with the prefab name and thrown again.
        /// </summary>
        public static GameObject CreateGameObject(string prefab)
        {
            try
            {
                return GameObject.Instantiate(LoadGameObject(prefab));
            }
            catch (Exception exception)
            {
                Debug.LogError("Try to instantiate prefab: " + prefab);
                Debug.LogError(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Resources paths are relative to a Resources folder and given without extension; a miss
        /// is logged and null is returned.
        /// </summary>
        public static GameObject LoadGameObject(string name)
        {
            GameObject gameObject = Resources.Load<GameObject>(name);
            if (gameObject == null)
            {
                Debug.LogError(string.Format("Unable to load gameObject '{0}'", name));
            }
            return gameObject;
        }

        public static Vector3 FloatToScale(this float value)
        {
            return new Vector3(value, value, value);
        }

        public static Vector2 Interpolate(float progress, Vector2 position1, Vector2 position2)
        {
            return new Vector2(
                Helper.Interpolate(progress, position1.x, position2.x),
                Helper.Interpolate(progress, position1.y, position2.y));
        }

        /// <summary>
        /// Blends each component separately with Helper.Interpolate at the same progress.
        /// </summary>
        public static Vector3 Interpolate(float progress, Vector3 position1, Vector3 position2)
        {
            return new Vector3(
                Helper.Interpolate(progress, position1.x, position2.x),
                Helper.Interpolate(progress, position1.y, position2.y),
                Helper.Interpolate(progress, position1.z, position2.z));
        }

        public static Color Interpolate(float progress, Color color1, Color color2)
        {
            return new Color(
                Helper.Interpolate(progress, color1.r, color2.r),
                Helper.Interpolate(progress, color1.g, color2.g),
                Helper.Interpolate(progress, color1.b, color2.b),
                Helper.Interpolate(progress, color1.a, color2.a));
        }

        public static Font LoadFont(string name)
        {
            Font font = Resources.Load<Font>(name);
            if (font == null)
            {
                Debug.LogError(string.Format("Unable to load Font {0}", Helper.Envelope(name)));
            }
            return font;
        }

        public static Texture2D LoadTexture(string name)
        {
            Texture2D texture = Resources.Load<Texture2D>(name);
            if (texture == null)
            {
                Debug.LogError(string.Format("Unable to load Texture2D {0}", Helper.Envelope(name)));
            }
            return texture;
        }

        public static Sprite LoadSprite(string name)
        {
            Sprite sprite = Resources.Load<Sprite>(name);
            if (sprite == null)
            {
                Debug.LogError(string.Format("Unable to load sprite {0}", Helper.Envelope(name)));
            }
            return sprite;
        }

        public static Material LoadMaterial(string name)
        {
            Material material = Resources.Load<Material>(name);
            if (material == null)
            {
                Debug.LogError(string.Format("Unable to load material '{0}'", name));
            }
            return material;
        }

        /// <summary>
        /// A large sibling index places the object last among its siblings, and UI draws later
        /// siblings over earlier ones.
        /// </summary>
        public static void DrawOnTop(this GameObject gameObject)
        {
            gameObject.transform.SetSiblingIndex(10000);
        }

        public static AudioClip LoadAucioClip(string name)
        {
            AudioClip audioClip = Resources.Load<AudioClip>(name);
            if (audioClip == null)
            {
                Debug.LogError(string.Format("Unable to load audioClip '{0}'", name));
            }
            return audioClip;
        }
        
        /// <summary>
        /// Unlike GetComponent, a missing component throws with the type and object names instead
        /// of returning null.
        /// </summary>
        public static T GetComponentRelyable<T>(this GameObject gameObject)
        {
            T result = gameObject.GetComponent<T>();
            if (result == null)
            {
                throw new Exception(string.Format("There is no component '{0}' on gameObject '{1}'", typeof(T).Name, gameObject.name));
            }
            return result;
        }

        /// <summary>
        /// Bounds for accepted aspect ratios, both inclusive: from 4:3 up to 16:9.
        /// </summary>
        private static readonly RationalNumber MinAspectRation = new RationalNumber(4, 3);
        private static readonly RationalNumber MaxAspectRation = new RationalNumber(16, 9);

        /// <summary>
        /// Does nothing on mobile. The chosen resolution is applied to the screen and passed to
        /// LinearSpaceHelper.Init with the same size; if none qualifies, only a log line is written
        /// and the current resolution stays.
        /// </summary>
        public static void RefreshResolution(bool fullScreen)
        {
            if (!PlatformHelper.IsMobile())
            {
                Ref<Resolution> resolution = fullScreen ? GetFullScreenResolution() : GetNotFullScreenResolution();
                if (!resolution.IsNull)
                {
                    Debug.Log(string.Format("SET RESOLUTION: resolution {0}x{1}  (fullscreen = {2})", resolution.Value.width, resolution.Value.height, fullScreen));
                    Screen.SetResolution(resolution.Value.width, resolution.Value.height, fullScreen);
                    LinearSpaceHelper.Init(resolution.Value.width, resolution.Value.height);
                }
                else
                {
                    Debug.Log("SET RESOLUTION: Apropriate resolution not found");  
                }
            }
        }

        /// <summary>
        /// Targets the main display's native size, keeps offered resolutions no larger on either
        /// side and within the aspect bounds, and returns the one with the largest area. On a
        /// 1920x1080 display, 2560x1080 is too wide, 1280x1024 fails the ratio check and 1920x1080
        /// wins.
        /// </summary>
        private static Ref<Resolution> GetFullScreenResolution()
        {
            Resolution aimResolution = new Resolution();
            aimResolution.width = Display.main.systemWidth;
            aimResolution.height = Display.main.systemHeight;
            List<Resolution> checkedList = 
                (from resolultion in Screen.resolutions.Where(LessOrEqual(aimResolution)) 
                    where GoodResolution(resolultion) select resolultion).ToList();
            return checkedList.Select(r => new Ref<Resolution>(r)).Maximize(r => r.Value.width * r.Value.height);
        }

        /// <summary>
        /// Scales the full-screen choice to 75% per side, truncated, so 1920x1080 becomes 1440x810,
        /// a size that need not be in Screen.resolutions; a null result is passed through
        /// unchanged.
        /// </summary>
        private static Ref<Resolution> GetNotFullScreenResolution()
        {
            Ref<Resolution> fullResolultion = GetFullScreenResolution();
            if (fullResolultion.IsNull)
            {
                return fullResolultion;
            }
            fullResolultion.Value.width = (int)((float)fullResolultion.Value.width * .75f);
            fullResolultion.Value.height = (int)((float)fullResolultion.Value.height * .75f);
            return fullResolultion;
        }

        private static Func<Resolution, bool> LessOrEqual(Resolution resolution)
        {
            return res => res.width <= resolution.width && res.height <= resolution.height;
        } 

        /// <summary>
        /// Comparison is by cross-multiplying: 1280x1024 gives 1280 times 3 = 3840 against 4 times
        /// 1024 = 4096, so it is narrower than 4:3 and rejected.
        /// </summary>
        private static bool GoodResolution(Resolution resolution)
        {
            var aspectRation = new RationalNumber(resolution.width, resolution.height);
            return CompareHelper.GreaterOrEqual(aspectRation, MinAspectRation) && CompareHelper.LessOrEqual(aspectRation, MaxAspectRation);
        }

    }
}
