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
			// Fresh versions each call mean Changed compares against defaults, not the previous
			// colour.
			RVersion = new VersionFloat01();
			GVersion = new VersionFloat01();
			BVersion = new VersionFloat01();
			AVersion = new VersionFloat01();
			RVersion.Set(value.r);
			GVersion.Set(value.g);
			BVersion.Set(value.b);
			AVersion.Set(value.a);
			Changed = RVersion.Changed || GVersion.Changed || BVersion.Changed || AVersion.Changed;
		}
	}
}
