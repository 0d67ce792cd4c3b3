/*
 * Keeps key=value lines under [section] headers in a text file, reading the whole file on every
 * call and, on every write, writing it back whole. ReadString and WriteString both go through
 * FindKey. FindKey scans for the section and the first matching key, ignoring case and surrounding
 * spaces, and reports where the section's last non-blank line is. WriteString uses that to replace
 * the key in place, insert it at the section's end, or append a new section.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BririZo
{
    /// <summary>
    /// Reads and writes key=value lines under [section] headers of an ini file.
    /// </summary>
    class IniFile
    {
        /// <summary>
        /// The path is the only state; nothing is cached, so the next call sees any change made to
        /// the file between calls.
        /// </summary>
        private string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// 读取键值，文件、节或键不存在时返回默认值
        /// </summary>
        public string ReadString(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int sectionEnd;
            int index = FindKey(lines, section, key, out sectionEnd);
            // The value is everything after the first '=', trimmed: "lang = a=b " gives "a=b".
            return index == -1 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入键值，按需创建文件、节或键，其余行保持不变
        /// </summary>
        public void WriteString(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int sectionEnd;
            int index = FindKey(lines, section, key, out sectionEnd);
            if (index > -1)
            {
                // The rebuilt line drops the old spacing and uses the caller's key case: "LANG =
                // x" written with key "lang" becomes "lang=y".
                lines[index] = key + "=" + value;
            }
            else
            {
                if (sectionEnd == -1)
                {
                    // A missing section is appended at the end of the file, and its header becomes
                    // sectionEnd so the key lands right after it.
                    lines.Add("[" + section + "]");
                    sectionEnd = lines.Count - 1;
                }
                // Inserting after the last non-blank line keeps blank separator lines below the
                // new key: with "[a]","x=1","","[b]" the key goes in at index 2.
                lines.Insert(sectionEnd + 1, key + "=" + value);
            }
            File.WriteAllLines(path, lines);
        }

        private List<string> ReadLines()
        {
            // A missing file reads as no lines, so ReadString gives the default and WriteString
            // creates a file holding just the header and the key.
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        /// <summary>
        /// Returns the line of key in section, or -1; sectionEnd is the section's last non-blank
        /// line, or -1 when the section is missing.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            bool inSection = false;
            sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    // A header for another section turns inSection off; spaces inside the brackets
                    // are ignored, so "[ Config ]" matches "config".
                    inSection = string.Equals(text.Substring(1, text.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && text.IndexOf('=') > -1 && string.Equals(text.Substring(0, text.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
                // A header is non-blank too, so an empty section's sectionEnd is its own header
                // line; a repeated section moves sectionEnd to the later block.
                if (inSection && text != "")
                {
                    sectionEnd = i;
                }
            }
            return -1;
        }
    }
}
