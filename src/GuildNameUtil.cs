/*
 * Checks and cleans guild name text. It offers simple character tests, a filter that strips emoji
 * and some symbols, and a debug dump of UTF-16 code units.
 */
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Linq;


namespace IxroLia
{
	public static class GuildNameUtil
	{
		/// <summary>
		/// 是否纯数字
		/// </summary>
		public static bool IsAllNum(string text){
			// Returns true for an empty string, since no character fails the test.
			foreach(char c in text){
				if(c >= '0' && c <= '9')
					continue;
				return false;
			}
			return true;
		}

		/// <summary>
		/// 是否含有空格
		/// </summary>
		public static bool IsHasSpace(string text){
			// Only the ASCII space counts; tabs and the ideographic space U+3000 do not.
			foreach(char c in text){
				if(c == ' ')
					return true;
			}
			return false;
		}

		/// <summary>
		/// 是否纯空格
		/// </summary>
		public static bool IsAllSpace(string text){
			// Also returns true for an empty string.
			foreach(char c in text){
				if(c != ' ')
					return false;
			}
			return true;
		}

		/// <summary>
		/// 过滤表情和无用符号
		/// </summary>
		public static string Fomat (string value)
		{
			string result = value;

			// \p{Cs} removes surrogate halves, which strips any character outside the Basic
			// Multilingual Plane, including most emoji. The next two steps remove the U+2702 to
			// U+27B0 dingbat range and the ideographic space.
			result = Regex.Replace (result, @"\p{Cs}", "");
			result = Regex.Replace (result, @"[\u2702-\u27B0]", "");
			result = Regex.Replace (result, @"\u3000", "");

			return result;
		}

		public static void DebugUnicode(string value)
		{
			var chars = value.ToCharArray ();
			StringBuilder sb = new StringBuilder ();
			for (int i = 0; i < chars.Length; i++) {
				byte[] uniBytes = Encoding.Unicode.GetBytes(chars[i].ToString());
				sb.Append (string.Format("\\u{0:X2}{1:X2}", uniBytes[1], uniBytes[0]));
			}
			Debug.Log (sb.ToString ());
		}
	}
}
