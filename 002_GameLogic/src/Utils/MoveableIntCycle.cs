using System;

namespace Utils {
	/// <summary>
	/// A whole number taken modulo count, shown as a float where count steps span cycleLength
	/// (for example 4 steps over 360 degrees). A shift moves smoothly by its number of steps,
	/// also across the wrap from count - 1 to 0.
	/// </summary>
	public class MoveableIntCycle {
		readonly int Count;
		readonly float CycleLength;
		readonly MoveableFloat Position = new MoveableFloat(0);
		int Value;

		public MoveableIntCycle(int count, float cycleLength) {
			Count = count;
			CycleLength = cycleLength;
		}

		public float CurrentFloat {
			get {
				return Helper.Mod(Position.Current, Count) * CycleLength / Count;
			}
		}

		public void Set(int value) {
			Value = Helper.Mod(value, Count);
			Position.Set(Value);
		}

		/// <summary>
		/// Moves by change steps in 1 / speed seconds, with func easing the progress.
		/// </summary>
		public void Shift(int change, float speed, Func<float, float> func) {
			var target = Value + change;
			Position.MoveToWithConstTime(target, speed, func);
			Value = target;
		}

		public void OnUpdate(float elapse) {
			Position.OnUpdate(elapse);
		}
	}
}
