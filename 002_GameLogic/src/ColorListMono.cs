using System.Collections.Generic;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Colours set in the inspector, looked up by index.
    /// </summary>
    public class ColorListMono : MonoBehaviour
    {
        public List<Color> ColorList = new List<Color>();

        public Color GetColor(int index)
        {
            return ColorList[index];
        }
    }
}
