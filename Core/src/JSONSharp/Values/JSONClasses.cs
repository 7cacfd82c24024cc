/*
 * JSON value classes that turn a string or a number into its JSON text. JSONStringValue escapes
 * its text each time it is printed, while JSONNumberValue formats its number once, at
 * construction, and returns that stored text. For both, PrettyPrint gives the same text as
 * ToString.
 */
using System.Collections.Generic;
using System.IO.Compression;
using System.Globalization;


namespace JSONSharp.Values
{
	public class JSONStringValue : JSONValue
	{
		private string _value;
		public JSONStringValue(string value)
		{
			_value = value;
		}
		public override string ToString()
		{
			return ToJSONString(_value);
		}

		public override string PrettyPrint()
		{
			return ToString();
		}

		/// <summary>
		/// Quote, backslash and slash get a backslash prefix, and \b, \t, \n, \f and \r become
		/// two-character escapes. Other characters below 32 are dropped. Example: a"b becomes
		/// "a\"b". Null text throws.
		/// </summary>
		public static string ToJSONString(string text)
		{
			char[] chars = text.ToCharArray();

			List<string> tmp = new List<string>();
			foreach (char c in chars)
			{
				if (c == '\b')
					tmp.Add("\\b");
				else if (c == '\t')
					tmp.Add("\\t");
				else if (c == '\n')
					tmp.Add("\\n");
				else if (c == '\f')
					tmp.Add("\\f");
				else if (c == '\r')
					tmp.Add("\\r");
				else if (c == '"')
					tmp.Add("\\" + c.ToString());
				else if (c == '/')
					tmp.Add("\\" + c.ToString());
				else if (c == '\\')
					tmp.Add("\\" + c.ToString());
				else if (c > 31)
					tmp.Add(c.ToString());
			}
			// The escaped pieces are joined and wrapped in quotes, so empty text gives "".
			return "\"" + string.Join("", tmp.ToArray()) + "\"";
		}
	}
	public class JSONNumberValue : JSONValue
	{
		string _value;

		/// <summary>
		/// Set up once by the static constructor with "." as the decimal separator, so the double
		/// 1.5 is stored as "1.5".
		/// </summary>
		protected static NumberFormatInfo JavaScriptNumberFormatInfo;
		static JSONNumberValue()
		{
			JavaScriptNumberFormatInfo = new NumberFormatInfo();
			JavaScriptNumberFormatInfo.NumberDecimalSeparator = ".";
		}
		/// <summary>
		/// Keeps the text as given, with no check that it is a valid number.
		/// </summary>
		internal JSONNumberValue(string value)
		{
			_value = value;
		}
		public JSONNumberValue(int value)
			: this(value.ToString())
		{

		}
		public JSONNumberValue(double value)
			: this(value.ToString(JavaScriptNumberFormatInfo))
		{

		}
		public JSONNumberValue(decimal value)
			: this(value.ToString(JavaScriptNumberFormatInfo))
		{

		}
		/// <summary>
		/// The "E" format writes 1.5f as "1.500000E+000".
		/// </summary>
		public JSONNumberValue(float value)
			: this(value.ToString("E", JavaScriptNumberFormatInfo))
		{

		}
		public JSONNumberValue(byte value)
			: this(value.ToString())
		{

		}

		public override string ToString()
		{
			return _value;
		}

		public override string PrettyPrint()
		{
			return ToString();
		}
	}
}
