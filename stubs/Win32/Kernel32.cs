// Stands in for the kernel32 private-profile calls (GetPrivateProfileString, WritePrivateProfileString),
// which Mono lacks: managed INI reading/writing with the Win32 behaviour the settings rely on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Win32
{
    public static class Kernel32
    {
        private static readonly object sync = new object();

        /// <summary>A null key removes the section, a null value removes the key; the file and its folder are created.</summary>
        public static long WritePrivateProfileString(string section, string key, string val, string filePath)
        {
            if (section == null) return 1;
            lock (sync)
            {
                List<string> lines = Read(filePath);
                int start = FindSection(lines, section), end = SectionEnd(lines, start);
                int at = start < 0 || key == null ? -1 : FindKey(lines, start, end, key);
                if (key == null || val == null)
                {
                    if (key == null && start >= 0) lines.RemoveRange(start, end - start);
                    else if (at >= 0) lines.RemoveAt(at);
                    else return 1;
                }
                else if (at >= 0) lines[at] = key + "=" + val;
                else if (start >= 0) lines.Insert(end, key + "=" + val);
                else lines.AddRange(new[] { "[" + section + "]", key + "=" + val });
                // Win32 creates a missing file but fails when its folder is missing.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                File.WriteAllLines(filePath, lines.ToArray());
            }
            return 1;
        }

        /// <summary>Copies the value (or the default when the key is missing) cut to size - 1 characters.</summary>
        public static int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
        {
            string value = null;
            lock (sync)
            {
                List<string> lines = Read(filePath);
                int start = FindSection(lines, section);
                // A null section or key gives the default here; Win32 instead returns the section
                // names or the section's key names.
                int at = start < 0 || key == null ? -1 : FindKey(lines, start, SectionEnd(lines, start), key);
                if (at >= 0)
                {
                    value = lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
                    if (value.Length > 1 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                        value = value.Substring(1, value.Length - 2);
                }
            }
            if (value == null) value = (def ?? string.Empty).TrimEnd();
            if (value.Length > size - 1) value = value.Substring(0, Math.Max(size - 1, 0));
            retVal.Length = 0;
            retVal.Append(value);
            return value.Length;
        }

        private static List<string> Read(string filePath)
        {
            // A file name without a folder is taken from the working directory here; Win32 looks
            // for it in the Windows directory.
            return File.Exists(filePath) ? new List<string>(File.ReadAllLines(filePath)) : new List<string>();
        }

        private static int FindSection(List<string> lines, string section)
        {
            if (section == null) return -1;
            return lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Index after the section's last entry (blank lines before the next header stay outside).</summary>
        private static int SectionEnd(List<string> lines, int start)
        {
            if (start < 0) return -1;
            int end = start + 1;
            for (int i = start + 1; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
                if (lines[i].Trim().Length > 0) end = i + 1;
            return end;
        }

        private static int FindKey(List<string> lines, int start, int end, string key)
        {
            for (int i = start + 1; i < end; i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }
    }
}
