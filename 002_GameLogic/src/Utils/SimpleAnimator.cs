namespace Utils {
	/// <summary>
	/// A one-shot timer. After Start, Progress runs from 0 to 1 over the duration. On the
	/// OnUpdate that reaches the end both InProgress and Finished are true; from the next
	/// OnUpdate on, neither is.
	/// </summary>
	public class SimpleAnimator {
		float Duration;
		float Time;

		public SimpleAnimator(float duration) {
			Duration = duration;
		}

		public bool InProgress { get; private set; }
		public bool Finished { get; private set; }

		public float Progress {
			get {
				return Duration > 0 ? Time / Duration : 1;
			}
		}

		public void Start() {
			Time = 0;
			InProgress = true;
			Finished = false;
		}

		/// <summary>
		/// Starts with a new duration in seconds.
		/// </summary>
		public void Start(float duration) {
			Duration = duration;
			Start();
		}

		public void Stop() {
			Time = 0;
			InProgress = false;
			Finished = false;
		}

		public void OnUpdate(float elapse) {
			if (Finished) {
				Finished = false;
				InProgress = false;
			}
			if (InProgress) {
				Time += elapse;
				if (Time >= Duration) {
					Time = Duration;
					Finished = true;
				}
			}
		}
	}
}
