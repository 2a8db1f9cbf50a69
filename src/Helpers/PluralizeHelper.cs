/*
 * Chooses one text variant by a number, for pluralized strings written as "[range]text" segments
 * separated by '|'. Format tries the segments left to right; Eval pulls the range out of each
 * segment with formRegex, HasRange tests the number against it with rangeRegex, and getValue
 * returns the text of the first segment that matches. If no segment matches, the whole input comes
 * back unchanged, pipes and brackets included.
 */
using System;
using System.Text.RegularExpressions;

namespace Patriot.Helpers
{
    public static class PluralizeHelper
    {
        /// <summary>
        /// Group 1 is the range inside the brackets and group 2 the text after them; a segment
        /// without brackets never matches.
        /// </summary>
        static string formPattern = @"\[(.+)\](.+)";
        static Regex formRegex = new Regex(formPattern, RegexOptions.IgnoreCase);

        /// <summary>
        /// Group 1 is the left bound, group 2 the operator and group 3 the right bound; with no
        /// operator the match fails, which HasRange treats as a bare number.
        /// </summary>
        static string rangePattern = "([0-9]*)(>|<|-|=|\\*)([0-9]*)";
        static Regex rangeRegex = new Regex(rangePattern, RegexOptions.IgnoreCase);
        /// <summary>
        /// Only called for a segment that Eval has just matched, so group 2 holds the variant text.
        /// </summary>
        private static string getValue(string text)
        {
            Match m = formRegex.Match(text);
            return (m.Groups[2].ToString());
        }

        /// <summary>
        /// Check if value is in range
        /// <br/>
        /// between: 1-5
        /// <br/>
        /// equel: =5
        /// <br/>
        /// greather than: >5
        /// <br/>
        /// lower than: <5
        /// <br/>
        /// everything: *
        /// </summary>
        /// <param name="value"></param>
        /// <param name="exp"></param>
        /// <returns>True, if is in range</returns>
        private static bool HasRange(long value, string exp)
        {
            // Bounds go through Int32.Parse, so an empty bound such as "[>]" or one beyond the int
            // range throws instead of returning false.
            Match m = rangeRegex.Match(exp);
            string symbol = m.Groups[2].ToString();

            if (symbol == "=")
            {
                long n = Int32.Parse(m.Groups[3].ToString());
                if (n == value)
                {
                    return (true);
                }
            }
            else if (symbol == "-")
            {
                // Both ends are inclusive: [2-4] accepts 2, 3 and 4.
                long from = Int32.Parse(m.Groups[1].ToString());
                long to = Int32.Parse(m.Groups[3].ToString());

                if (from <= value && value <= to)
                {
                    return (true);
                }
            }
            else if (symbol == ">")
            {
                long limit = Int32.Parse(m.Groups[3].ToString());
                if (value > limit)
                {
                    return (true);
                }
            }
            else if (symbol == "<")
            {
                long limit = Int32.Parse(m.Groups[3].ToString());
                if (value < limit)
                {
                    return (true);
                }
            }
            else if (symbol == "*")
            {
                return (true);
            }
            else if (!m.Success && long.TryParse(exp, out long bare))
            {
                // A bare "[1]" has no operator and means the same as "[=1]".
                if (bare == value)
                {
                    return (true);
                }
            }


            return (false);
        }

        /// <summary>
        /// Returns false rather than throwing when the segment has no bracketed range.
        /// </summary>
        private static bool Eval(long value, string text)
        {
            Match m = formRegex.Match(text);
            if (m.Success)
            {
                string exp = m.Groups[1].ToString();

                if (HasRange(value, exp))
                {
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Convert pluralize format to value
        /// <br />
        /// Example:
        /// <br />
        /// [1]value1|[=0]value2|[2-4]value3|[>4]value4
        /// </summary>
        /// <param name="value"></param>
        /// <param name="TextString"></param>
        /// <returns></returns>
        public static string Format(long value, string TextString)
        {
            // Trace for value 3 and "[1]a|[=0]b|[2-4]c": "1" is a bare number and fails, "=0"
            // fails, "2-4" holds, so "c" is returned.
            string[] ranges = TextString.Split('|');

            for (int i = 0; i < ranges.Length; i++)
            {
                if (Eval(value, ranges[i]))
                {
                    return (getValue(ranges[i]));
                }
            }

            // No segment matched, so the raw text is returned as is.
            return (TextString);
        }
    }
}
