/*
 * Tracks a color one channel at a time. After Set, Changed is true when any of the four channels
 * differed from its previous value.
 */
using UnityEngine;

namespace Utils {
	public struct VersionColor {
		VersionFloat01 RVersion ;
		VersionFloat01 GVersion ;
		VersionFloat01 BVersion;
		VersionFloat01 AVersion;
		public bool Changed { get; private set; }


		public Color CurrentValue {
			get {
				return new Color(RVersion.CurrnetValue, GVersion.CurrnetValue, BVersion.CurrnetValue, AVersion.CurrnetValue);
			}
		}
		

		public void Set(Color value) {
			RVersion.Set(value.r);
			GVersion.Set(value.g);
			BVersion.Set(value.b);
			AVersion.Set(value.a);
			// Changed reflects only the latest Set call.
			Changed = RVersion.Changed || GVersion.Changed || BVersion.Changed || AVersion.Changed;
		}
	}
}
