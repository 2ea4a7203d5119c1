using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;

namespace GameLogic
{
    /// <summary>
    /// Base of everything that can be clicked. An unavailable one ignores clicks, or passes them to
    /// its inactive action when it has one.
    /// </summary>
    public abstract class ClickableGui : GameObjectGui
    {
        protected ClickableGui(GameObject gameObject) : base(gameObject)
        {
        }

        public bool Available { get; private set; } = true;

        public virtual void OnUpdate(float elapse)
        {
        }

        public abstract bool GetOver();

        public abstract bool GetInteractable();

        public abstract void SetInteractable(bool interactable);

        /// <summary>
        /// Replaces the click action set before.
        /// </summary>
        protected abstract void AddListener(UnityAction action);

        protected virtual void OnClickVirt()
        {
        }

        public void SetAvailable(bool available)
        {
            Available = available;
        }

        public void SetClickAction(UnityAction onClick, SoundType soundType)
        {
            AddListener(() =>
            {
                if (Available)
                {
                    Click(onClick, soundType);
                }
            });
        }

        public void SetClickAction(UnityAction onClick, UnityAction onClickInactive, SoundType soundType, SoundType soundTypeInactive)
        {
            AddListener(() =>
            {
                if (Available)
                {
                    Click(onClick, soundType);
                }
                else
                {
                    SoundManager.Instance.Play(soundTypeInactive);
                    onClickInactive();
                }
            });
        }

        private void Click(UnityAction onClick, SoundType soundType)
        {
            SoundManager.Instance.Play(soundType);
            OnClickVirt();
            onClick();
        }

        /// <summary>
        /// The world position of the bottom left corner of the object's rectangle.
        /// </summary>
        protected Vector3 GetWorldConer1()
        {
            return GameObject.transform.TransformPoint(-GetHalfSize());
        }

        /// <summary>
        /// The world position of the top right corner of the object's rectangle.
        /// </summary>
        protected Vector3 GetWorldConer2()
        {
            return GameObject.transform.TransformPoint(GetHalfSize());
        }

        /// <summary>
        /// A UI object's rectangle is its size around its position; any other is a unit square.
        /// </summary>
        private Vector3 GetHalfSize()
        {
            RectTransform rectTransform = GameObject.transform as RectTransform;
            return rectTransform == null ? new Vector3(0.5f, 0.5f, 0) : (Vector3)(rectTransform.sizeDelta / 2);
        }
    }
}
