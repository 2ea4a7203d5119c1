using System;

namespace Utils {
	/// <summary>
	/// Thrown where the code reaches a state that its own logic rules out.
	/// </summary>
	public class ImpossibleHappenException : Exception {
		public ImpossibleHappenException() : base("Impossible happened") {
		}
	}
}
