using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RVServer
{
    /// <summary>
    /// Reads and writes an INI file as Windows does: sections and keys match in any case, the
    /// first match wins, and a missing file, section or key gives the default.
    /// </summary>
    public class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        public string GetPrivateProfileString(string section, string key, string defaultValue)
        {
            var lines = ReadLines();
            int i = FindKey(lines, section, key);
            return i < 0 ? defaultValue : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        public int GetPrivateProfileInt(string section, string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetPrivateProfileString(section, key, ""), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Replaces the key's line, or adds the key to its section, or adds both at the end.
        /// </summary>
        public void WritePrivateProfileString(string section, string key, string value)
        {
            var lines = ReadLines();
            string line = key + "=" + value;
            int i = FindKey(lines, section, key);
            if (i >= 0)
            {
                lines[i] = line;
            }
            else
            {
                int s = lines.FindIndex(l => IsSection(l, section));
                if (s < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(line);
                }
                else
                {
                    lines.Insert(s + 1, line);
                }
            }
            File.WriteAllLines(_path, lines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(_path) ? File.ReadAllLines(_path).ToList() : new List<string>();
        }

        private static bool IsSection(string line, string section)
        {
            line = line.Trim();
            return line.StartsWith("[") && line.EndsWith("]") &&
                   string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    inSection = IsSection(line, section);
                }
                else if (inSection && line.Contains("=") &&
                         string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
