using System;

namespace Utils {
	/// <summary>
	/// A float that moves to a target over time along an easing curve.
	/// </summary>
	public class MoveableFloat {
		float From;
		float To;
		float Progress = 1;
		float Speed;
		Func<float, float> Func;

		public MoveableFloat(float value) {
			Set(value);
		}

		public float Current { get; private set; }

		/// <summary>
		/// Jumps to the value at once and stops any move.
		/// </summary>
		public void Set(float value) {
			Current = value;
			From = value;
			To = value;
			Progress = 1;
		}

		/// <summary>
		/// Moves from the current value to target in 1 / speed seconds whatever the distance,
		/// with func easing the 0..1 progress. skipProcess jumps straight to target.
		/// </summary>
		public void MoveToWithConstTime(float target, float speed, Func<float, float> func, bool skipProcess = false) {
			if (skipProcess) {
				Set(target);
				return;
			}
			From = Current;
			To = target;
			Speed = speed;
			Func = func;
			Progress = 0;
		}

		public void OnUpdate(float elapse) {
			if (Progress >= 1) {
				return;
			}
			Progress = Math.Min(1, Progress + elapse * Speed);
			Current = Progress >= 1 ? To : From + (To - From) * Func(Progress);
		}
	}
}
