using System;

namespace Utils {
	/// <summary>
	/// Thrown by a switch when a value reaches a case that the code does not handle.
	/// </summary>
	public class ImpossibleCaseException : Exception {
		public ImpossibleCaseException() : base("Impossible case") {
		}
	}
}
