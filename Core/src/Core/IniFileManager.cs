/*
 * Keeps an ini file in memory as an ordered list of sections, each an ordered list of two-element
 * [key, value] arrays. The constructor loads the file and FlushToDisk writes it back. Every read
 * and write goes through GetKey, which finds a section and key by case-insensitive name and, for
 * writes, appends whichever is missing. Writes change only memory until FlushToDisk rewrites the
 * whole file. That rewrite keeps only headers and key=value pairs, so lines without an '=' and
 * lines before the first header are lost.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Core
{
    /// <summary>
    /// An ini file held in memory: [SECTION] headers and key=value lines. Section and key names
    /// match whatever their case, as in Windows profile files.
    /// </summary>
    public class IniFileManager
    {
        private string fileName;
        /// <summary>
        /// A list rather than a dictionary keeps sections and keys in file order for FlushToDisk,
        /// at the cost of a linear scan on each lookup.
        /// </summary>
        private List<KeyValuePair<string, List<string[]>>> sections = new List<KeyValuePair<string, List<string[]>>>();

        public IniFileManager(string fileName)
        {
            this.fileName = fileName;
            // A missing file leaves the manager empty, and the first FlushToDisk creates it.
            if (!File.Exists(fileName))
                return;

            // Stays null until the first header, so key lines above any section are ignored.
            List<string[]> keys = null;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                int equals = line.IndexOf('=');
                // A header that repeats an earlier section in any case reopens that section's
                // list, so its keys merge. "[ a ]" names section "a" because the inner text is
                // trimmed.
                if (line.StartsWith("[") && line.EndsWith("]"))
                    keys = GetSection(line.Substring(1, line.Length - 2).Trim(), true);
                else if (keys != null && equals > 0)
                    keys.Add(new string[] { line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim() });
            }
        }

        public string ReadValue(string section, string key, string defaultValue)
        {
            // A present key with an empty value returns "", so the default is used only when the
            // section or key is absent.
            string[] entry = GetKey(section, key, false);
            return entry != null ? entry[1] : defaultValue;
        }

        public int ReadValue(string section, string key, int defaultValue)
        {
            int value;
            // Passing "" as the string default makes a missing key fail TryParse and fall back. So
            // do values like "8px" or ones beyond int range.
            return int.TryParse(ReadValue(section, key, ""), out value) ? value : defaultValue;
        }

        public bool WriteValue(string section, string key, string keyValue)
        {
            // With create set, GetKey never returns null here, so this always returns true;
            // failures appear only at FlushToDisk.
            GetKey(section, key, true)[1] = keyValue;
            return true;
        }

        public bool WriteValue(string section, string key, int keyValue)
        {
            return WriteValue(section, key, keyValue.ToString());
        }

        public bool FlushToDisk()
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(fileName))
                {
                    foreach (KeyValuePair<string, List<string[]>> section in sections)
                    {
                        // Section and key names are written in the case first stored, so a later
                        // write as "EDITOR" keeps an earlier "[Editor]".
                        writer.WriteLine("[" + section.Key + "]");
                        foreach (string[] entry in section.Value)
                            writer.WriteLine(entry[0] + "=" + entry[1]);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// With create, a missing section is appended, so it is written after every loaded section.
        /// </summary>
        private List<string[]> GetSection(string name, bool create)
        {
            foreach (KeyValuePair<string, List<string[]>> section in sections)
                if (string.Equals(section.Key, name, StringComparison.OrdinalIgnoreCase))
                    return section.Value;
            if (!create)
                return null;
            List<string[]> keys = new List<string[]>();
            sections.Add(new KeyValuePair<string, List<string[]>>(name, keys));
            return keys;
        }

        private string[] GetKey(string section, string key, bool create)
        {
            List<string[]> keys = GetSection(section, create);
            if (keys == null)
                return null;
            foreach (string[] entry in keys)
                if (string.Equals(entry[0], key, StringComparison.OrdinalIgnoreCase))
                    return entry;
            if (!create)
                return null;
            // The returned array is the one held in the list, so WriteValue sets the value in
            // place through it.
            string[] newEntry = new string[] { key, "" };
            keys.Add(newEntry);
            return newEntry;
        }
    }
}
