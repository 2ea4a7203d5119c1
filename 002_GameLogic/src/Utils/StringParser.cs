using System;
using System.Globalization;

namespace Utils {
	/// <summary>
	/// Reads text as a sequence of tokens separated by whitespace (spaces, tabs, line breaks).
	/// </summary>
	public class StringParser {
		readonly string Text;
		int Position;

		public StringParser(string text) {
			Text = text;
		}

		public string ReadString() {
			return ReadToken();
		}

		/// <summary>
		/// Reads the next token and throws unless it is exactly expected.
		/// </summary>
		public void ReadString(string expected) {
			var token = ReadToken();
			if (token != expected) {
				throw new Exception(string.Format("Expected {0} but found {1}", expected.Envelope(), token.Envelope()));
			}
		}

		/// <summary>
		/// Reads the next token as a number in the current culture's format, e.g. "0.5" or, with
		/// a comma culture, "0,5".
		/// </summary>
		public float ReadFloat() {
			return float.Parse(ReadToken(), NumberStyles.Float, CultureInfo.CurrentCulture);
		}

		string ReadToken() {
			while (Position < Text.Length && char.IsWhiteSpace(Text[Position])) {
				Position++;
			}
			if (Position == Text.Length) {
				throw new Exception("Unexpected end of text");
			}
			var start = Position;
			while (Position < Text.Length && !char.IsWhiteSpace(Text[Position])) {
				Position++;
			}
			return Text.Substring(start, Position - start);
		}
	}
}
