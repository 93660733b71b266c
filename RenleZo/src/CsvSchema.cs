using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RenleZo
{
    /// <summary>
    /// schema.ini of a folder of CSV files, as the text driver reads it: one section per file
    /// naming its format and the name and data type of each column.
    /// </summary>
    internal static class CsvSchema
    {
        private const string SchemaFileName = "schema.ini";

        /// <summary>
        /// Reads the header line of a CSV file for the column names and the other lines for their
        /// data types: Long when every value of the column is an integer, Double when every value
        /// is a number, Text otherwise (and for a column with no value).
        /// </summary>
        public static List<KeyValuePair<string, string>> GetSchema(string folder, string fileName, string delimiter)
        {
            var columns = new List<KeyValuePair<string, string>>();
            string[] lines = File.ReadAllLines(Path.Combine(folder, fileName), Encoding.UTF8);
            if (lines.Length == 0)
                return columns;

            string[] names = Split(lines[0], delimiter);
            var rows = lines.Skip(1).Where(l => !string.IsNullOrWhiteSpace(l)).Select(l => Split(l, delimiter)).ToList();
            for (int i = 0; i < names.Length; i++)
            {
                var values = rows.Where(r => i < r.Length && r[i].Length > 0).Select(r => r[i]).ToList();
                string type = "Text";
                if (values.Count > 0 && values.All(v => long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)))
                    type = "Long";
                else if (values.Count > 0 && values.All(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)))
                    type = "Double";
                string name = names[i].Trim();
                columns.Add(new KeyValuePair<string, string>(name.Length > 0 ? name : "F" + (i + 1), type));
            }
            return columns;
        }

        /// <summary>
        /// Writes the section of a CSV file in the folder's schema.ini, replacing any section the
        /// file already had and keeping the sections of the other files.
        /// </summary>
        public static void CreateSchema(string folder, string fileName, List<KeyValuePair<string, string>> dataTypes)
        {
            string schemaPath = Path.Combine(folder, SchemaFileName);
            var kept = new List<string>();
            if (File.Exists(schemaPath))
            {
                bool inSection = false;
                foreach (string line in File.ReadAllLines(schemaPath))
                {
                    string trimmed = line.Trim();
                    if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                        inSection = string.Equals(trimmed.Substring(1, trimmed.Length - 2), fileName, StringComparison.OrdinalIgnoreCase);
                    if (!inSection)
                        kept.Add(line);
                }
            }

            kept.Add("[" + fileName + "]");
            kept.Add("ColNameHeader=True");
            kept.Add("Format=CSVDelimited");
            kept.Add("MaxScanRows=0");
            kept.Add("CharacterSet=65001");
            for (int i = 0; i < dataTypes.Count; i++)
            {
                kept.Add("Col" + (i + 1) + "=\"" + dataTypes[i].Key.Replace("\"", "") + "\" " + dataTypes[i].Value);
            }
            File.WriteAllLines(schemaPath, kept);
        }

        /// <summary>
        /// Splits a CSV line on the delimiter; a quoted value may hold the delimiter, and two
        /// quotes inside it stand for one.
        /// </summary>
        private static string[] Split(string line, string delimiter)
        {
            var values = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { current.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else current.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (string.CompareOrdinal(line, i, delimiter, 0, delimiter.Length) == 0)
                {
                    values.Add(current.ToString());
                    current.Clear();
                    i += delimiter.Length - 1;
                }
                else current.Append(c);
            }
            values.Add(current.ToString());
            return values.ToArray();
        }
    }
}
