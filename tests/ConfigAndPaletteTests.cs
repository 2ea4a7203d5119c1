/*
 * Checks that ApplicationConfig parses the shipped config.txt, including the language chosen by
 * platform and the errors for bad or partial text. It also checks that PaletteData stores a colour
 * in its file so that a fresh PaletteData reads it back. The assembly attribute turns off parallel
 * runs for every test class, because these tests change static state such as Application.platform
 * that other tests read.
 */
using System;
using System.IO;
using DataBaseLib;
using GameLogic;
using UnityEngine;
using Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ConfigAndPaletteTests
    {
        [Fact]
        public void ReadsTheShippedConfigForDesktopAndMobile()
        {
            var text = File.ReadAllText(DataBaseTests.StreamingAssets + "config.txt");

            var config = new ApplicationConfig(text);
            Assert.Equal("Data/", config.DataBasePath);
            Assert.Equal("palette.txt", config.PaletteFile);
            Assert.False(config.UseUnityResource);
            Assert.True(config.Inited());
            Assert.Equal(Language.EnBigfish, config.Language);
            Assert.True(new ApplicationConfig(text.Replace("use_unity_resource = false", "use_unity_resource = true")).UseUnityResource);

            // Application.platform is static and shared, so the finally block restores the desktop
            // value even when an assertion fails. With Android set, language en gives EnIos and jp
            // gives JpMobile, where on desktop en gave EnBigfish.
            Application.platform = RuntimePlatform.Android;
            try
            {
                Assert.Equal(Language.EnIos, new ApplicationConfig(text).Language);
                Assert.Equal(Language.JpMobile, new ApplicationConfig(text.Replace("language = en", "language = jp")).Language);
            }
            finally
            {
                Application.platform = RuntimePlatform.LinuxPlayer;
            }

            // The thrown message quotes the value it did not accept, so the check looks for "de"
            // in quotes.
            Assert.Contains("\"de\"", Assert.Throws<Exception>(() => new ApplicationConfig(text.Replace("language = en", "language = de"))).Message);
            // Text that sets only database_path is also rejected, so a config without the other
            // keys is not accepted.
            Assert.Throws<Exception>(() => new ApplicationConfig("database_path = Data/"));
        }

        [Fact]
        public void PaletteSavesAndReadsBackAColour()
        {
            // The test works on a copy in a new temporary folder, because SetColor writes to the
            // palette file and the shipped file must stay unchanged.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            File.Copy(DataBaseTests.StreamingAssets + "palette.txt", folder + "palette.txt");
            var loader = new SystemResourceLoader(folder);

            var palette = new PaletteData(loader, "palette.txt");
            Assert.Equal(new Color(0.9f, 0.1f, 0.1f), palette.GetColor(new Index1<PaletteSlot>(2)));

            palette.SetColor(new Index1<PaletteSlot>(15), new Color(0.25f, 0.5f, 0.75f));

            // A second PaletteData reads the same file and sees the new colour in slot 15 and the
            // old one in slot 2, so SetColor saved one slot without changing the others.
            var reloaded = new PaletteData(loader, "palette.txt");
            Assert.Equal(new Color(0.25f, 0.5f, 0.75f), reloaded.GetColor(new Index1<PaletteSlot>(15)));
            Assert.Equal(new Color(0.9f, 0.1f, 0.1f), reloaded.GetColor(new Index1<PaletteSlot>(2)));

            // This file has slots 0 and 2 but not 1, so loading throws and the message names
            // "paletteSlot1" in quotes.
            File.WriteAllText(folder + "short.txt", "paletteSlot0 1 1 1\npaletteSlot2 0 0 0\n");
            Assert.Contains("\"paletteSlot1\"", Assert.Throws<Exception>(() => new PaletteData(loader, "short.txt")).Message);
        }
    }
}
