using System;

namespace Utils {
	/// <summary>
	/// A bool shown smoothly: ValueBool is the wanted state, ValueFloat runs toward 1 (true) or 0
	/// (false) at the set speed, in units per second. IsOneVersion and IsZeroVersion follow
	/// IsOne and IsZero at each OnUpdate; they start at false, so the first OnUpdate reports a
	/// value that is already at 1 or 0 as a change.
	/// </summary>
	public class MoveableBool {
		float SpeedUp = 1;
		float SpeedDown = 1;
		VersionBool OneVersion;
		VersionBool ZeroVersion;

		public MoveableBool(bool value) {
			ValueBool = value;
			ValueFloat = value ? 1 : 0;
		}

		public bool ValueBool { get; private set; }
		public float ValueFloat { get; private set; }

		public VersionBool IsOneVersion {
			get {
				return OneVersion;
			}
		}

		public VersionBool IsZeroVersion {
			get {
				return ZeroVersion;
			}
		}

		public void SetSpeed(float speed) {
			SetSpeed(speed, speed);
		}

		/// <summary>
		/// speedUp moves toward true, speedDown toward false.
		/// </summary>
		public void SetSpeed(float speedUp, float speedDown) {
			SpeedUp = speedUp;
			SpeedDown = speedDown;
		}

		/// <summary>
		/// skipProcess puts ValueFloat at the end state at once instead of moving there.
		/// </summary>
		public void Set(bool value, bool skipProcess = false) {
			ValueBool = value;
			if (skipProcess) {
				ValueFloat = value ? 1 : 0;
			}
		}

		public void OnUpdate(float elapse) {
			if (ValueBool) {
				ValueFloat = Math.Min(1, ValueFloat + elapse * SpeedUp);
			}
			else {
				ValueFloat = Math.Max(0, ValueFloat - elapse * SpeedDown);
			}
			OneVersion.Set(IsOne());
			ZeroVersion.Set(IsZero());
		}

		public bool IsOne() {
			return ValueFloat >= 1;
		}

		public bool IsZero() {
			return ValueFloat <= 0;
		}

		public bool NoZero() {
			return !IsZero();
		}
	}
}
