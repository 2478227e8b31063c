/*
 * A recursive-descent reader and a recursive writer share one data shape. Deserialize walks the
 * text with one index that ParseValue, ParseString and Next advance by ref. Next skips whitespace
 * and peeks without consuming, and every syntax error surfaces as an exception that Deserialize
 * turns into null. Serialize dispatches on each value's runtime type, recursing into dictionaries
 * and enumerables, and writes numbers in the invariant culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Assets.ArgoFramework.Scripts.Core
{
    /// <summary>
    /// JSON to and from plain objects: objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;,
    /// whole numbers long, other numbers double, plus string, bool and null. Deserialize returns null for
    /// text that is not JSON.
    /// </summary>
    public static class MiniJSON
    {
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                var index = 0;
                var value = ParseValue(json, ref index);
                SkipWhite(json, ref index);
                // Any text left after the first value rejects the whole input. For example, "1 2"
                // stops at index 2 with length 3, so the result is null.
                return index == json.Length ? value : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string Serialize(object value)
        {
            var builder = new StringBuilder();
            Write(value, builder);
            return builder.ToString();
        }

        private static void SkipWhite(string json, ref int index)
        {
            while (index < json.Length && char.IsWhiteSpace(json[index]))
            {
                index++;
            }
        }

        private static char Next(string json, ref int index)
        {
            SkipWhite(json, ref index);
            if (index >= json.Length)
            {
                throw new FormatException();
            }
            return json[index];
        }

        private static object ParseValue(string json, ref int index)
        {
            var c = Next(json, ref index);
            if (c == '{')
            {
                var dictionary = new Dictionary<string, object>();
                index++;
                if (Next(json, ref index) == '}')
                {
                    index++;
                    return dictionary;
                }
                while (true)
                {
                    if (Next(json, ref index) != '"')
                    {
                        throw new FormatException();
                    }
                    var key = ParseString(json, ref index);
                    if (Next(json, ref index) != ':')
                    {
                        throw new FormatException();
                    }
                    index++;
                    // A repeated key keeps the last value.
                    dictionary[key] = ParseValue(json, ref index);
                    c = Next(json, ref index);
                    // The separator is consumed before it is checked, so the next Next starts past
                    // the comma. A trailing comma, as in {"a":1,}, then finds '}' where a key
                    // quote is required and throws.
                    index++;
                    if (c == '}')
                    {
                        return dictionary;
                    }
                    if (c != ',')
                    {
                        throw new FormatException();
                    }
                }
            }
            if (c == '[')
            {
                var list = new List<object>();
                index++;
                if (Next(json, ref index) == ']')
                {
                    index++;
                    return list;
                }
                while (true)
                {
                    list.Add(ParseValue(json, ref index));
                    c = Next(json, ref index);
                    index++;
                    if (c == ']')
                    {
                        return list;
                    }
                    if (c != ',')
                    {
                        throw new FormatException();
                    }
                }
            }
            if (c == '"')
            {
                return ParseString(json, ref index);
            }
            foreach (var word in new[] { "true", "false", "null" })
            {
                // Compares up to word.Length chars at index, so "true" matches the start of
                // "trueX"; the leftover X then fails a later separator or end check.
                if (string.CompareOrdinal(json, index, word, 0, word.Length) == 0)
                {
                    index += word.Length;
                    return word == "null" ? null : (object)(word == "true");
                }
            }
            var start = index;
            // Scans any run of these chars without checking their order; the parse below rejects
            // malformed runs.
            while (index < json.Length && "+-0123456789.eE".IndexOf(json[index]) >= 0)
            {
                index++;
            }
            var number = json.Substring(start, index - start);
            long whole;
            // Integer style accepts no decimal point or exponent, so "12" gives long 12, while
            // "1.5" and "1e3" fall through to double 1.5 and 1000. An integer too large for long
            // also becomes a double.
            if (long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
            {
                return whole;
            }
            // An empty run, as for "[1,]" or an unknown word, throws here, and Deserialize then
            // returns null.
            return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string ParseString(string json, ref int index)
        {
            var builder = new StringBuilder();
            // Expects index on the opening quote and leaves it just past the closing one.
            index++;
            while (true)
            {
                if (index >= json.Length)
                {
                    throw new FormatException();
                }
                var c = json[index++];
                if (c == '"')
                {
                    return builder.ToString();
                }
                if (c != '\\')
                {
                    builder.Append(c);
                    continue;
                }
                // A backslash as the last char makes this index throw, which Deserialize also maps
                // to null.
                c = json[index++];
                switch (c)
                {
                    case 'b': builder.Append('\b'); break;
                    case 'f': builder.Append('\f'); break;
                    case 'n': builder.Append('\n'); break;
                    case 'r': builder.Append('\r'); break;
                    case 't': builder.Append('\t'); break;
                    case 'u':
                        builder.Append((char)int.Parse(json.Substring(index, 4), NumberStyles.HexNumber));
                        index += 4;
                        break;
                    // Any other escaped char stands for itself, which covers \", \\ and \/.
                    default: builder.Append(c); break;
                }
            }
        }

        /// <summary>
        /// Branch order matters. Strings and dictionaries are also IEnumerable, and enums and bools
        /// are also IConvertible. Moving the later tests up would write a string as a char list, a
        /// dictionary as a list, an enum by its name and a bool as "True".
        /// </summary>
        private static void Write(object value, StringBuilder builder)
        {
            if (value == null)
            {
                builder.Append("null");
            }
            else if (value is string || value is char)
            {
                WriteString(value.ToString(), builder);
            }
            else if (value is Enum)
            {
                // Enums are written as their underlying number, so a member with value 3 is
                // written as 3.
                builder.Append(Convert.ToInt64(value));
            }
            else if (value is bool)
            {
                builder.Append((bool)value ? "true" : "false");
            }
            else if (value is IDictionary)
            {
                var first = true;
                builder.Append('{');
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    // Keys go through ToString and are always quoted, so an int key 5 is written
                    // as "5".
                    builder.Append(first ? "" : ",");
                    first = false;
                    WriteString(entry.Key.ToString(), builder);
                    builder.Append(':');
                    Write(entry.Value, builder);
                }
                builder.Append('}');
            }
            else if (value is IEnumerable)
            {
                var first = true;
                builder.Append('[');
                foreach (var item in (IEnumerable)value)
                {
                    builder.Append(first ? "" : ",");
                    first = false;
                    Write(item, builder);
                }
                builder.Append(']');
            }
            else if (value is float || value is double || value is decimal)
            {
                // The round-trip format keeps a double exact, so 0.1 stays 0.1; decimals pass
                // through double first.
                builder.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value is IConvertible)
            {
                // Integers and other convertible values are written bare in invariant form, for
                // example -42.
                builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                // Anything else is written as its quoted ToString text.
                WriteString(value.ToString(), builder);
            }
        }

        private static void WriteString(string text, StringBuilder builder)
        {
            builder.Append('"');
            foreach (var c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
    }
}
