namespace Utils {
	/// <summary>
	/// A bool that remembers whether the last Set changed it, so work is done only on a change.
	/// </summary>
	public struct VersionBool {
		public bool CurrnetValue { get; private set; }
		public bool Changed { get; private set; }

		public VersionBool(bool value) {
			CurrnetValue = value;
			Changed = false;
		}

		public void Set(bool value) {
			Changed = value != CurrnetValue;
			CurrnetValue = value;
		}

		/// <summary>
		/// True when the last Set turned the value from false to true.
		/// </summary>
		public bool BecomeTrue() {
			return Changed && CurrnetValue;
		}

		/// <summary>
		/// True when the last Set turned the value from true to false.
		/// </summary>
		public bool BecomeFalse() {
			return Changed && !CurrnetValue;
		}
	}
}
