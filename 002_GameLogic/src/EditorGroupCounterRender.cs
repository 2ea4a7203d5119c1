using UnityEngine;
using UnityEngine.UI;

namespace GameLogic
{
    /// <summary>
    /// The number of groups of a row or a column, shown by its frame.
    /// </summary>
    public class EditorGroupCounterRender
    {
        public readonly GameObject GameObject;

        public EditorGroupCounterRender(LineType lineType, int index, GameObject gridGameObject)
        {
            GameObject = RenderHelper.CreateGameObject("Gameplay/EditorGroupCounterPref");
            GameObject.transform.SetParent(gridGameObject.transform);
            GameObject.transform.localPosition = GridHelper.GetLineFramePosition(lineType, index, 0);
        }

        public void SetCount(int count)
        {
            GameObject.GetComponent<Text>().text = count.ToString();
        }
    }
}
