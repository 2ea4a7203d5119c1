/*
 * Tests small render helpers outside any level: MoveableVector3 easing and VersionColor change
 * flags, the resolution choice in RenderHelper.RefreshResolution, GetChild and prefab instancing,
 * and CombineChildren merging child meshes when it starts.
 */
using System;
using GameLogic;
using UnityEngine;
using Utils;
using Xunit;

namespace Tests
{
    public class RenderHelperTests
    {
        [Fact]
        public void SmoothedValuesReachTheirTargets()
        {
            var position = new MoveableVector3();
            // With linear easing, an update of 0.25 puts the value halfway. A further 0.5 reaches
            // the target exactly, without going past it.
            position.MoveWithConstTime(new Vector3(2, 4, 6), 2, t => t, false);
            position.OnUpdate(0.25f);
            Assert.Equal(new Vector3(1, 2, 3), position.Current);
            position.OnUpdate(0.5f);
            Assert.Equal(new Vector3(2, 4, 6), position.Current);
            // Passing true sets the value at once, with no OnUpdate needed.
            position.MoveWithConstTime(Vector3.zero, 2, t => t, true);
            Assert.Equal(Vector3.zero, position.Current);

            var color = new VersionColor();
            // Changed reports whether the last Set differed from the value before. Setting the
            // same red again clears it, and a transparent black counts as a change.
            color.Set(new Color(1, 0, 0));
            Assert.True(color.Changed);
            Assert.Equal(new Color(1, 0, 0), color.CurrentValue);
            color.Set(new Color(1, 0, 0));
            Assert.False(color.Changed);
            color.Set(new Color(0, 0, 0, 0));
            Assert.True(color.Changed);
        }

        [Fact]
        public void KeepsOnlyResolutionsFrom4To3To16To9()
        {
            Assert.True(CompareHelper.Less(new RationalNumber(4, 3), new RationalNumber(16, 9)));
            // Rationals compare by value, so 8/6 equals 4/3.
            Assert.True(CompareHelper.IsEqual(new RationalNumber(8, 6), new RationalNumber(4, 3)));

            Display.main.systemWidth = 2560;
            Display.main.systemHeight = 1440;
            // The aspects are 4:3, about 2.37 (2560×1080), 16:10, 16:9 and 16:10 (2880×1800, wider
            // than the 2560×1440 display).
            Screen.resolutions = new[] { Resolution(800, 600), Resolution(2560, 1080), Resolution(1920, 1200), Resolution(1920, 1080), Resolution(2880, 1800) };

            RenderHelper.RefreshResolution(true);
            // Fullscreen lands on 1920×1200.
            Assert.Equal((1920, 1200, true), (Screen.width, Screen.height, Screen.fullScreen));

            RenderHelper.RefreshResolution(false);
            // Windowed mode gives 1440×900 and turns fullscreen off.
            Assert.Equal((1440, 900, false), (Screen.width, Screen.height, Screen.fullScreen));

            // 2560×1080 is wider than 16:9, and 1280×1024 is 1.25, below 4:3, so neither is kept.
            // Even a fullscreen request then falls back to the windowed 1440×900.
            Screen.resolutions = new[] { Resolution(2560, 1080), Resolution(1280, 1024) };
            RenderHelper.RefreshResolution(true);
            Assert.Equal((1440, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
        }

        static Resolution Resolution(int width, int height)
        {
            return new Resolution { width = width, height = height };
        }

        [Fact]
        public void FindsDirectChildrenAndCreatesPrefabInstances()
        {
            var panel = new GameObject("Panel");
            var button = new GameObject("Button");
            button.transform.SetParent(panel.transform);
            new GameObject("Label").transform.SetParent(button.transform);

            // Only direct children are found. The grandchild throws, and the message quotes both
            // the child's and the parent's names.
            Assert.Same(button, panel.GetChild("Button"));
            var exception = Assert.Throws<Exception>(() => panel.GetChild("Label"));
            Assert.Contains("'Label'", exception.Message);
            Assert.Contains("'Panel'", exception.Message);

            var instance = RenderHelper.CreateGameObject("Gui/LevelBox");
            // CreateGameObject gives a new instance rather than the loaded prefab, and the
            // instance's name still starts with the prefab name.
            Assert.NotSame(RenderHelper.LoadGameObject("Gui/LevelBox"), instance);
            Assert.StartsWith("LevelBox", instance.name);
        }

        [Fact]
        public void CombinesChildMeshesOnStart()
        {
            var parent = new GameObject("Walls");
            parent.AddComponent<CombineChildren>();
            var material = RenderHelper.LoadMaterial("Gameplay/WallMat");
            var children = new[] { new GameObject("Wall1"), new GameObject("Wall2") };
            foreach (var child in children)
            {
                child.transform.SetParent(parent.transform);
                child.AddComponent<MeshFilter>().sharedMesh = new Mesh();
                child.AddComponent<MeshRenderer>().material = material;
            }

            // One frame lets CombineChildren run. Afterwards the child renderers are off, and the
            // parent renders the merged mesh with the children's shared material.
            PlayerLoop.RunFrames(1);

            Assert.All(children, child => Assert.False(child.GetComponent<MeshRenderer>().enabled));
            Assert.NotNull(parent.GetComponent<MeshFilter>().mesh);
            Assert.True(parent.GetComponent<MeshRenderer>().enabled);
            Assert.Same(material, parent.GetComponent<MeshRenderer>().sharedMaterials[0]);
            // Destroys the parent so the merged object doesn't stay in the scene for later tests.
            UnityEngine.Object.Destroy(parent);
        }
    }
}
