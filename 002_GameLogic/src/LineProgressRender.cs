/*
 * Draws one row's or column's progress by owning one group render per group of the line. The group
 * renders are created in the constructor, in the same order as the line's group list. Update,
 * visibility and refresh calls fan out to every group render.
 */
using System.Linq;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class LineProgressRender<T> : IRender
    {
        public readonly MosaicEyeController MosaicEyeController;
        private readonly LineProgress<T> LineProgress;
        private readonly GroupProgressRender[] GroupProgressRender;
        
        public LineProgressRender(MosaicEyeController mosaicEyeController, LineProgress<T> lineProgress, GameObject gridGameObject, Color color)
        {
            MosaicEyeController = mosaicEyeController;
            LineProgress = lineProgress;
            // The array is sized to the group count at construction, so a group added to the line
            // later gets no render.
            GroupProgressRender = new GroupProgressRender[lineProgress.GroupProgressList.Count];
            foreach (var i in Helper.Traverse(lineProgress.GroupProgressList.Count))
            {
                GroupProgressRender[i] = new GroupProgressRender(mosaicEyeController, lineProgress.GroupProgressList[i], gridGameObject, color);
            }
        }

        public bool Destroyed { get; private set; }

        public void OnUpdate(float elapse)
        {
            foreach (var groupRender in GroupProgressRender)
            {
                groupRender.OnUpdate(elapse);
            }
        }

        public void SetVisible(bool visible)
        {
            foreach (var groupRender in GroupProgressRender)
            {
                groupRender.SetVisible(visible);
            }
        }

        public void Refresh()
        {
            foreach (var groupRender in GroupProgressRender)
            {
                groupRender.Refresh();
            }
        }

        public GroupProgressRender Find(GroupProgress groupProgress)
        {
            // The object casts make the match by reference, bypassing any overloaded equality.
            // Returns null when the group has no render here.
            return GroupProgressRender.FirstOrDefault(g => (object)g.GroupProgress == (object)groupProgress);
        }
        
        public void Destroy()
        {
            // Destroyed is flipped only once; later calls change nothing.
            if (!Destroyed)
            {
                Destroyed = true;
            }
        }
    }
}
