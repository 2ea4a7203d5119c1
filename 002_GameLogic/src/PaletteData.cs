/*
 * Keeps one colour per palette slot, loaded from a text resource when constructed and written back
 * in full on every SetColor. Each slot is stored as the token paletteSlot joined to the slot
 * index, then red, green and blue separated by spaces. Load reads the slots in index order,
 * expecting each token followed by three floats.
 */
using DataBaseLib;
using System.IO;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class PaletteData
    {
        private const string PaletteSlotToken = "paletteSlot";
        private readonly IResourceLoader ResourceLoader;
        private Array1<PaletteSlot, Color> Color;

        private readonly string Path;

        public PaletteData(IResourceLoader resourceLoader, string path)
        {
            ResourceLoader = resourceLoader;
            Color = new Array1<PaletteSlot, Color>(new PaletteSlot());
            Path = path;
            Load();
        }
        public Color GetColor(Index1<PaletteSlot> index1)
        {
            return Color.Get(index1);
        }
        public void SetColor(Index1<PaletteSlot> index1, Color color)
        {
            Color.Set(index1, color);
            Save();
        }

        private void Load()
        {
            string text = ResourceLoader.ReadAllText(Path);
            StringParser parser = new StringParser(text);
            foreach (var index1 in Color.TraverseIndex())
            {
                parser.ReadString(string.Format("{0}{1}", PaletteSlotToken, index1));

                float valueR = parser.ReadFloat();
                float valueG = parser.ReadFloat();
                float valueB = parser.ReadFloat();
                // Alpha is not stored; Color(r, g, b) sets it to 1.
                Color.Set(index1, new Color(valueR, valueG, valueB));
            }
        }

        public void Save()
        {
            StringWriter stringWriter = new StringWriter();

            // Writes one line per slot in the same token-and-index form that Load reads, so a
            // saved file can be loaded back.
            foreach (var i in Color.TraverseWithIndex())
            {
                stringWriter.WriteLine("{0}{1} {2} {3} {4}", PaletteSlotToken, i.Index, i.Object.r, i.Object.g, i.Object.b);
            }

            stringWriter.Close();
            ResourceLoader.WriteAllText(Path, stringWriter.ToString());
        }
    }
}
