/*
 * Caches an Animator parameter hash for each AnimationTriggerType and adds extension methods that
 * fetch an Animator and fire those parameters. SetTrigger and SetBool forward the hash only while
 * the GameObject is active in the hierarchy.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
	public static class AnimatorHelper
	{
		/// <summary>
		/// Runs before any member is first used, so the hash fields are filled before
		/// GetTriggerTypeHash reads them.
		/// </summary>
		static AnimatorHelper()
		{
			ClickTriggerHash = Animator.StringToHash("click");
			ShowTriggerHash = Animator.StringToHash("show");
			ShowInstantlyTriggerHash = Animator.StringToHash("showInstantly");
			HideTriggerHash = Animator.StringToHash("hide");
			OverTriggerHash = Animator.StringToHash("over");
			SelectedTriggerHash = Animator.StringToHash("selected");
			IdleJimJimHash = Animator.StringToHash("idleJimJim");
		}

		public static Animator GetAnimator(this GameObject go)
		{
			return go.GetComponentRelyable<Animator>();
		}

		public static Animator GetAnimator(this GameObjectGui go)
		{
			return go.GameObject.GetAnimator();
		}

		public static int GetTriggerTypeHash(this AnimationTriggerType triggerType)
		{
			switch (triggerType)
			{
				case AnimationTriggerType.Click:
					return ClickTriggerHash;
				case AnimationTriggerType.Show:
					return ShowTriggerHash;
				case AnimationTriggerType.ShowInstantly:
					return ShowInstantlyTriggerHash;
				case AnimationTriggerType.Hide:
					return HideTriggerHash;
				case AnimationTriggerType.Over:
					return OverTriggerHash;
				case AnimationTriggerType.Selected:
					return SelectedTriggerHash;
				case AnimationTriggerType.IdleJimJim:
					return IdleJimJimHash;
			}

			// Reached for any enum value without a case above, such as an integer cast to the
			// enum.
			throw new ImpossibleCaseException();
		}

		public static void SetTrigger(this Animator animator, AnimationTriggerType triggerType)
		{
			// On an inactive object the call is dropped, not deferred, so the trigger does not
			// fire when the object is activated later.
			if (animator.gameObject.activeInHierarchy)
			{
				animator.SetTrigger(triggerType.GetTriggerTypeHash());
			}
		}


		public static void SetBool(this Animator animator, AnimationTriggerType triggerType, bool value)
		{
			if (animator.gameObject.activeInHierarchy)
			{
				// Reuses the trigger hash, so the controller needs a bool parameter under that
				// same name.
				animator.SetBool(triggerType.GetTriggerTypeHash(), value);
			}
		}

		public static int ClickTriggerHash;
		public static int ShowTriggerHash;
		public static int ShowInstantlyTriggerHash;
		public static int HideTriggerHash;
		public static int OverTriggerHash;
		public static int SelectedTriggerHash;
		public static int IdleJimJimHash;
	}
}
