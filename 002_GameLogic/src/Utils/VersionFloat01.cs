namespace Utils {
	/// <summary>
	/// A 0..1 value (an alpha or colour channel) that remembers whether the last Set changed it.
	/// The default holds 0.
	/// </summary>
	public struct VersionFloat01 {
		public float CurrnetValue { get; private set; }
		public bool Changed { get; private set; }

		public VersionFloat01(float value) {
			CurrnetValue = value;
			Changed = false;
		}

		public void Set(float value) {
			Changed = value != CurrnetValue;
			CurrnetValue = value;
		}
	}
}
