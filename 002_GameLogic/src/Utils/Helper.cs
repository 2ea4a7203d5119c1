using System;
using System.Collections.Generic;
using System.Linq;

namespace Utils {
	/// <summary>
	/// Counting loops, a true modulo, easing curves on a 0..1 progress, and small formatting
	/// helpers.
	/// </summary>
	public static class Helper {
		/// <summary>
		/// 0, 1, ..., count - 1.
		/// </summary>
		public static IEnumerable<int> Traverse(this int count) {
			for (var i = 0; i < count; i++) {
				yield return i;
			}
		}

		/// <summary>
		/// count - 1, ..., 1, 0.
		/// </summary>
		public static IEnumerable<int> TraverseBack(int count) {
			for (var i = count - 1; i >= 0; i--) {
				yield return i;
			}
		}

		/// <summary>
		/// start, start + 1, start + 2 ... without end.
		/// </summary>
		public static IEnumerable<int> TraverseInteger(this int start) {
			for (var i = start; ; i++) {
				yield return i;
			}
		}

		/// <summary>
		/// Each item with the one after it: (a, b), (b, c) ... for a, b, c ...
		/// </summary>
		public static IEnumerable<(T First, T Second)> TraversePair<T>(IEnumerable<T> items) {
			var hasPrevious = false;
			var previous = default(T);
			foreach (var item in items) {
				if (hasPrevious) {
					yield return (previous, item);
				}
				previous = item;
				hasPrevious = true;
			}
		}

		public static List<T> ReversedList<T>(IEnumerable<T> items) {
			var list = items.ToList();
			list.Reverse();
			return list;
		}

		/// <summary>
		/// A true modulo: the result is in 0..divisor - 1 for a negative value too, e.g. -1 mod
		/// 4 gives 3.
		/// </summary>
		public static int Mod(int value, int divisor) {
			var result = value % divisor;
			return result < 0 ? result + divisor : result;
		}

		/// <summary>
		/// A true modulo: the result is in [0, divisor) for a negative value too, e.g. -10 mod
		/// 20 gives 10.
		/// </summary>
		public static float Mod(float value, float divisor) {
			var result = value % divisor;
			return result < 0 ? result + divisor : result;
		}

		/// <summary>
		/// Eases 0..1 into 0..1 along half a cosine wave: slow at both ends. Past 1 it swings
		/// back and forth between 0 and 1.
		/// </summary>
		public static float Cos(float progress) {
			return (1 - (float)Math.Cos(progress * Math.PI)) / 2;
		}

		/// <summary>
		/// Eases 0..1 into 0..1 starting fast and slowing down to a stop at 1.
		/// </summary>
		public static float Slow(this float progress) {
			return 1 - (1 - progress) * (1 - progress);
		}

		/// <summary>
		/// A single pulse over 0..1: 0 at both ends and 1 in the middle.
		/// </summary>
		public static float Impulse(this float progress) {
			return (float)Math.Sin(progress * Math.PI);
		}

		/// <summary>
		/// value1 at progress 0, value2 at progress 1, on a straight line between them.
		/// </summary>
		public static float Interpolate(this float progress, float value1, float value2) {
			return value1 + (value2 - value1) * progress;
		}

		public static float Interpolate(this double progress, float value1, float value2) {
			return Interpolate((float)progress, value1, value2);
		}

		/// <summary>
		/// The place of item index among count items spread evenly from value1 to value2, e.g.
		/// 0..3 of 4 over -710..710 give -710, -236.7, 236.7, 710.
		/// </summary>
		public static float Interpolate(int index, int count, float value1, float value2) {
			if (count <= 1) {
				return value1;
			}
			return Interpolate((float)index / (count - 1), value1, value2);
		}

		/// <summary>
		/// Clamps value into down..up in place.
		/// </summary>
		public static void LimitDownUp(ref float value, float down, float up) {
			if (value < down) {
				value = down;
			}
			if (value > up) {
				value = up;
			}
		}

		public static void Swap<T>(ref T value1, ref T value2) {
			var value = value1;
			value1 = value2;
			value2 = value;
		}

		/// <summary>
		/// At least two digits, with a leading zero: 5 gives "05", 12 gives "12".
		/// </summary>
		public static string Digit2(this int value) {
			return value.ToString("00");
		}

		/// <summary>
		/// The text in double quotes for messages, so empty or spaced text shows clearly.
		/// </summary>
		public static string Envelope(this string text) {
			return "\"" + text + "\"";
		}

		/// <summary>
		/// The largest whole number not above value, also for negatives: -0.5 gives -1.
		/// </summary>
		public static int SmartFloor(this float value) {
			return (int)Math.Floor(value);
		}
	}
}
