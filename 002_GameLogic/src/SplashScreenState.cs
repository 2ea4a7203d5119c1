/*
 * Plays a sequence of splash images behind a fading overlay, then hands over to the main menu.
 * ZtmVisible drives the overlay's alpha each frame. On the frame its IsOneVersion turns true, the
 * next image is put on the quad and the overlay is told to clear. The overlay is raised again once
 * the image has been up for SplashScreenShowTime seconds, or on a click after it was told to
 * clear. Past the last image the state switches to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class SplashScreenState : State
    {
        private const int MaxSplashScreenCount = 5;
        private const int SplashScreenShowTime = 2;

        private readonly ImageGui SplashScreenZtm;
        private readonly List<Texture2D> SplashScreenList = new List<Texture2D>();
        private readonly MoveableBool ZtmVisible = new MoveableBool(false);
        private readonly GameObject SplashScreenQuad;

        private float Time;
        /// <summary>
        /// Starts at -1 so the first NextSplashScreen call shows index 0; with an empty list that
        /// first call goes straight to the main menu.
        /// </summary>
        private int CurrentSplashScreen = -1;
        
        public SplashScreenState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
            SplashScreenQuad = RenderHelper.Find("SplashScreenQuad");
            SplashScreenZtm = new ImageGui(RenderHelper.Find("SplashScreenZtm"));
            LoadAllSplashScreen();
            ZtmVisible.SetSpeed(RenderHelper.WindowShowSpeed);
            // Starts fully covered, so the first update finds the overlay down and shows the first
            // image by fading it out; with no splash images it goes to the main menu.
            ZtmVisible.Set(true, true); 
        }

        private void LoadAllSplashScreen()
        {
            if (PlatformHelper.IsAndroid())
            {
                LoadAllSplashScreenFormResources();
            }
            else
            {
                LoadAllSplashScreenFromStreamingAssets();
            }
        }

        /// <summary>
        /// Android uses two fixed textures from Resources; a missing one is logged and added as
        /// null.
        /// </summary>
        private void LoadAllSplashScreenFormResources()
        {
            SplashScreenList.Add(RenderHelper.LoadTexture("AndroidStreamingAssets/SplashScreen_1"));
            SplashScreenList.Add(RenderHelper.LoadTexture("AndroidStreamingAssets/SplashScreen_2"));
        }

        /// <summary>
        /// Stops at the first missing file, so if files 1, 2 and 4 exist only 1 and 2 are loaded.
        /// The 1x1 texture is a placeholder that LoadImage resizes to the decoded image.
        /// </summary>
        private void LoadAllSplashScreenFromStreamingAssets()
        {
            foreach (int index in Helper.Traverse(MaxSplashScreenCount))
            {
                string splashScreenName = SplashScreenName(index);
                if (StateMachineData.StreamingAssetsLoader.Exists(splashScreenName))
                {
                    byte[] bytes = StateMachineData.StreamingAssetsLoader.ReadAllBytes(splashScreenName);
                    Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                    texture.LoadImage(bytes);
                    SplashScreenList.Add(texture);
                }
                else
                {
                    break;
                }
            }
        }

        private string SplashScreenName(int index)
        {
            return string.Format("SplashScreen_{0}.jpg", index + 1);
        }

        private void SetSplashScreen(Texture2D texture)
        {
            SplashScreenQuad.GetComponent<Renderer>().material.SetTexture("_MainTex", texture);
            float aspectRatio = texture.width / (float)texture.height;
            float screenAspectRatio = Screen.width / (float) Screen.height;
            float scale = 1;
            if (screenAspectRatio > aspectRatio)
            {
                // e.g. a 4:3 image on a 16:9 screen gives scale = 1.333.
                scale = screenAspectRatio / aspectRatio;
            }
            // Height is scale and width is scale times the image ratio, so the image keeps its
            // shape; the 4:3-on-16:9 case gives 1.778 by 1.333.
            SplashScreenQuad.transform.localScale = new Vector3(scale * aspectRatio, scale, 1);
        }

        public override void OnUpdate(float elapse)
        {
            ZtmVisible.OnUpdate(elapse);
            Time += elapse;

            SplashScreenZtm.SetCanvasGroupAlpha(ZtmVisible.ValueFloat);
            if (ZtmVisible.IsOneVersion.BecomeTrue())
            {
                NextSplashScreen();
            }
            // A click only counts once the overlay has been told to clear, and Time keeps growing
            // until the next image resets it.
            if ((!ZtmVisible.ValueBool && Input.GetMouseButtonDown(0)) || Time >= SplashScreenShowTime)
            {
                ZtmVisible.Set(true);
            }
        }

        private void NextSplashScreen()
        {
            CurrentSplashScreen++;
            if (CurrentSplashScreen >= SplashScreenList.Count)
            {
                GameplayHelper.SetMainMenuState(StateMachine);
            }
            else
            {
                Time = 0;
                SetSplashScreen(SplashScreenList[CurrentSplashScreen]);
                ZtmVisible.Set(false);
            }
        }

        public override MusicType GetMusicType()
        {
            return MusicType.None;
        }
    }
}
