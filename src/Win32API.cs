namespace lanbemex
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// INI files read and written as GetPrivateProfileString / WritePrivateProfileString do, in managed
    /// code. Sections and keys match without regard to case; relative paths are under the program's folder.
    /// </summary>
    public class Win32API
    {
        public static string INIGetStringValue(string file, string section, string key, string defaultvalue)
        {
            List<string> lines = readlines(file);
            int i = findkey(lines, section, key);
            if (i < 0)
            {
                // A null default gives an empty string, never null.
                return (defaultvalue ?? "");
            }
            // The value is everything after the first '=', trimmed: "k = a=b " gives "a=b".
            return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        public static bool INIWriteValue(string file, string section, string key, string value)
        {
            List<string> lines = readlines(file);
            int i = findkey(lines, section, key);
            if (i >= 0)
            {
                // The line is rebuilt from the caller's key, so its case replaces the file's and
                // any spacing around '=' is lost.
                lines[i] = key + "=" + value;
            }
            else
            {
                int start = findsection(lines, section);
                if (start < 0)
                {
                    // A new section goes at the end of the file.
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                int end = start + 1;
                while ((end < lines.Count) && !lines[end].TrimStart().StartsWith("["))
                {
                    end++;
                }
                // Steps back over trailing blank lines, so the key follows the section's last
                // entry and the blank line before the next section stays.
                while ((end > (start + 1)) && (lines[end - 1].Trim() == ""))
                {
                    end--;
                }
                lines.Insert(end, key + "=" + value);
            }
            // The whole file is rewritten as UTF-8 without a BOM. The folder must already exist,
            // and an I/O error throws instead of returning false.
            File.WriteAllLines(fullpath(file), lines, new UTF8Encoding(false));
            return true;
        }

        private static string fullpath(string file)
        {
            // An absolute path is kept as given.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }

        private static List<string> readlines(string file)
        {
            // A missing file reads as empty, so a read gives the default and a write creates the
            // file.
            if (!File.Exists(fullpath(file)))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(fullpath(file), Encoding.UTF8));
        }

        private static int findsection(List<string> lines, string section)
        {
            return lines.FindIndex(line => string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
        }

        private static int findkey(List<string> lines, string section, string key)
        {
            int start = findsection(lines, section);
            // Only the first section with that name is searched, up to the next line starting with
            // '['. A missing section checks no line.
            for (int i = start + 1; (start >= 0) && (i < lines.Count) && !lines[i].TrimStart().StartsWith("["); i++)
            {
                int eq = lines[i].IndexOf('=');
                // eq > 0 skips lines without '=' and lines with an empty key; the first matching
                // key wins.
                if ((eq > 0) && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
