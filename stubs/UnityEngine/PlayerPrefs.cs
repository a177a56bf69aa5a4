// Stand-in for UnityEngine.PlayerPrefs: kept in the plain file PlayerPrefs.txt under
// Application.persistentDataPath (one "key<TAB>type<TAB>value" line each), written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, object>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        string value = Unescape(parts[2]);
                        values[Unescape(parts[0])] = parts[1] == "int" ? (object)int.Parse(value, CultureInfo.InvariantCulture) : value;
                    }
                return values;
            }
        }

        static void Write()
        {
            var sb = new StringBuilder();
            foreach (var pair in values)
                sb.Append(Escape(pair.Key)).Append('\t').Append(pair.Value is int ? "int" : "string").Append('\t')
                  .Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
            File.WriteAllText(loadedFrom, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each set is written to the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            Write();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Write();
        }
    }
}
