using System;
using System.Collections.Generic;

namespace Utils {
	/// <summary>
	/// Key/value settings read from text, one "key = value" a line. Key and value are trimmed;
	/// the value is everything after the first '=' and may hold spaces. Empty lines and lines
	/// starting with '#' are skipped. A key may repeat: its values are kept in file order.
	/// </summary>
	public class Config {
		public readonly Dictionary<string, List<string>> Dictionary = new Dictionary<string, List<string>>();

		public Config() {
		}

		/// <summary>
		/// Throws on a line that is not empty, not a comment and has no '='.
		/// </summary>
		public Config(string fileText) {
			var lines = fileText.Split('\n');
			for (var i = 0; i < lines.Length; i++) {
				var line = lines[i].Trim();
				if (line.Length == 0 || line.StartsWith("#")) {
					continue;
				}
				var separator = line.IndexOf('=');
				if (separator < 0) {
					throw new Exception(string.Format("Config line {0} has no '=': {1}", i + 1, line.Envelope()));
				}
				var key = line.Substring(0, separator).Trim();
				var value = line.Substring(separator + 1).Trim();
				List<string> values;
				if (!Dictionary.TryGetValue(key, out values)) {
					values = new List<string>();
					Dictionary.Add(key, values);
				}
				values.Add(value);
			}
		}
	}
}
