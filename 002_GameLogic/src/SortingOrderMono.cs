/*
 * On Start, moves the Renderer on this GameObject to the Gameplay sorting layer.
 */
using UnityEngine;

namespace GameLogic
{
    public class SortingOrderMono : MonoBehaviour
    {
        private void Start()
        {
            var renderer = GetComponent<Renderer>();
            renderer.sortingLayerName = "Gameplay";
        }
    }
}
