// Stand-in for ArabicSupport's ArabicFixer: shapes Arabic letters into their joined presentation forms (Unicode
// Arabic Presentation Forms-B: isolated, final, initial, medial, and the lam-alef ligatures) and puts each line in
// right-to-left visual order: reversed, but runs of Latin letters and digits (with the spaces and signs between them)
// keep their own order, and each mark stays after its letter.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		// Letter -> its isolated form. Dual-joining letters also have final (+1), initial (+2) and medial (+3) forms;
		// right-joining letters (they join only the letter before them) have only final (+1).
		static readonly Dictionary<char, int> ms_isolated = new Dictionary<char, int>
		{
			['\u0621'] = 0xFE80,
			['\u0622'] = 0xFE81, ['\u0623'] = 0xFE83, ['\u0624'] = 0xFE85, ['\u0625'] = 0xFE87, ['\u0626'] = 0xFE89,
			['\u0627'] = 0xFE8D, ['\u0628'] = 0xFE8F, ['\u0629'] = 0xFE93, ['\u062A'] = 0xFE95, ['\u062B'] = 0xFE99,
			['\u062C'] = 0xFE9D, ['\u062D'] = 0xFEA1, ['\u062E'] = 0xFEA5, ['\u062F'] = 0xFEA9, ['\u0630'] = 0xFEAB,
			['\u0631'] = 0xFEAD, ['\u0632'] = 0xFEAF, ['\u0633'] = 0xFEB1, ['\u0634'] = 0xFEB5, ['\u0635'] = 0xFEB9,
			['\u0636'] = 0xFEBD, ['\u0637'] = 0xFEC1, ['\u0638'] = 0xFEC5, ['\u0639'] = 0xFEC9, ['\u063A'] = 0xFECD,
			['\u0641'] = 0xFED1, ['\u0642'] = 0xFED5, ['\u0643'] = 0xFED9, ['\u0644'] = 0xFEDD, ['\u0645'] = 0xFEE1,
			['\u0646'] = 0xFEE5, ['\u0647'] = 0xFEE9, ['\u0648'] = 0xFEED, ['\u0649'] = 0xFEEF, ['\u064A'] = 0xFEF1,
		};
		// Letters that join only to the letter before them; hamza (U+0621) joins neither side.
		const string RIGHT_JOINING = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649";
		// Alef after lam -> isolated form of the lam-alef ligature (final is +1).
		static readonly Dictionary<char, int> ms_lam_alef = new Dictionary<char, int>
		{
			['\u0622'] = 0xFEF5, ['\u0623'] = 0xFEF7, ['\u0625'] = 0xFEF9, ['\u0627'] = 0xFEFB,
		};
		const char LAM = '\u0644';
		const char TATWEEL = '\u0640';

		public static string Fix(string text)
		{
			if (text == null)
			{
				return null;
			}
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = to_visual_order(shape(lines[i]));
			}
			return string.Join("\n", lines);
		}

		// Marks (harakat) are transparent: they neither join nor break a join.
		static bool is_mark(char c)
		{
			return (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
		}

		static bool joins_after(char c)
		{
			return c == TATWEEL || (ms_isolated.ContainsKey(c) && c != '\u0621' && RIGHT_JOINING.IndexOf(c) < 0);
		}

		static bool joins_before(char c)
		{
			return c == TATWEEL || (ms_isolated.ContainsKey(c) && c != '\u0621');
		}

		// The letter next to index i in the direction step, skipping marks; '\0' if none.
		static char neighbour(string s, int i, int step)
		{
			for (i += step; i >= 0 && i < s.Length; i += step)
			{
				if (!is_mark(s[i]))
				{
					return s[i];
				}
			}
			return '\0';
		}

		static string shape(string s)
		{
			StringBuilder shaped = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (!ms_isolated.ContainsKey(c))
				{
					shaped.Append(c);
					continue;
				}
				bool from_before = joins_after(neighbour(s, i, -1)) && joins_before(c);
				if (c == LAM && i + 1 < s.Length && ms_lam_alef.TryGetValue(s[i + 1], out int ligature))
				{
					shaped.Append((char)(ligature + (from_before ? 1 : 0)));
					i++;
					continue;
				}
				bool to_after = joins_after(c) && joins_before(neighbour(s, i, 1));
				int form = ms_isolated[c];
				if (from_before && to_after)
				{
					form += 3;
				}
				else if (to_after)
				{
					form += 2;
				}
				else if (from_before)
				{
					form += 1;
				}
				shaped.Append((char)form);
			}
			return shaped.ToString();
		}

		static bool is_left_to_right(char c)
		{
			return char.IsLetterOrDigit(c) && !(c >= '\u0600' && c <= '\u06FF') && !(c >= '\uFB50' && c <= '\uFEFF');
		}

		static bool is_right_to_left(char c)
		{
			return (c >= '\u0600' && c <= '\u06FF') || (c >= '\uFB50' && c <= '\uFEFF');
		}

		static string to_visual_order(string s)
		{
			// Units: a character with the marks that follow it.
			List<string> units = new List<string>();
			for (int i = 0; i < s.Length; i++)
			{
				int start = i;
				while (i + 1 < s.Length && is_mark(s[i + 1]))
				{
					i++;
				}
				units.Add(s.Substring(start, i - start + 1));
			}
			// A unit is left-to-right when it is a Latin letter or digit, or a neutral between two such units.
			bool[] ltr = new bool[units.Count];
			int last_strong = -1;
			for (int i = 0; i < units.Count; i++)
			{
				char c = units[i][0];
				if (is_left_to_right(c))
				{
					ltr[i] = true;
					if (last_strong >= 0 && ltr[last_strong])
					{
						for (int k = last_strong + 1; k < i; k++)
						{
							ltr[k] = true;
						}
					}
					last_strong = i;
				}
				else if (is_right_to_left(c))
				{
					last_strong = i;
				}
			}
			StringBuilder visual = new StringBuilder(s.Length);
			for (int i = units.Count - 1; i >= 0; i--)
			{
				if (!ltr[i])
				{
					visual.Append(units[i]);
					continue;
				}
				int start = i;
				while (start > 0 && ltr[start - 1])
				{
					start--;
				}
				for (int k = start; k <= i; k++)
				{
					visual.Append(units[k]);
				}
				i = start;
			}
			return visual.ToString();
		}
	}
}
