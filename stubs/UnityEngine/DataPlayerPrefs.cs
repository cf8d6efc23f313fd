// Stand-in for Unity's PlayerPrefs (headless; see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string error) : base(error)
        {
        }
    }

    // Keys live in one text file under Application.persistentDataPath: key, type (i/s) and value per line, tab-separated and escaped.
    public static class PlayerPrefs
    {
        public const string FileName = "playerprefs.txt";

        private static Dictionary<string, object> Values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        private static Dictionary<string, object> Store
        {
            get
            {
                if (Values == null)
                {
                    Values = Load();
                }
                return Values;
            }
        }

        public static void Reload()
        {
            Values = null;
        }

        /// <summary>
        /// Setters change only the in-memory store, which is loaded from the file on first use;
        /// nothing reaches the file until Save, whereas Unity also writes preferences on its own
        /// when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Store[key] = value; }
        public static void SetString(string key, string value) { Store[key] = value ?? string.Empty; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object Value;
            return Store.TryGetValue(key, out Value) && Value is int ? (int)Value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object Value;
            return Store.TryGetValue(key, out Value) && Value is string ? (string)Value : defaultValue;
        }
        public static void DeleteAll() { Store.Clear(); }

        public static void Save()
        {
            StringBuilder Text = new StringBuilder();
            foreach (KeyValuePair<string, object> Pair in Store)
            {
                string Type = Pair.Value is int ? "i" : "s";
                string Value = Convert.ToString(Pair.Value, CultureInfo.InvariantCulture);
                Text.Append(Escape(Pair.Key)).Append('\t').Append(Type).Append('\t').Append(Escape(Value)).Append('\n');
            }
            try
            {
                string Temp = FilePath + ".tmp";
                File.WriteAllText(Temp, Text.ToString(), new UTF8Encoding(false));
                File.Move(Temp, FilePath, true);
            }
            catch (Exception Err) when (Err is IOException || Err is UnauthorizedAccessException)
            {
                throw new PlayerPrefsException("Could not store preference value: " + Err.Message);
            }
        }

        private static Dictionary<string, object> Load()
        {
            Dictionary<string, object> Result = new Dictionary<string, object>();
            string Path = FilePath;
            if (!File.Exists(Path))
            {
                return Result;
            }
            foreach (string Line in File.ReadAllLines(Path, Encoding.UTF8))
            {
                string[] Parts = Line.Split('\t');
                if (Parts.Length != 3)
                {
                    continue;
                }
                string Key = Unescape(Parts[0]);
                string Value = Unescape(Parts[2]);
                int IntValue;
                if (Parts[1] == "i" && int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out IntValue))
                {
                    Result[Key] = IntValue;
                }
                else if (Parts[1] == "s")
                {
                    Result[Key] = Value;
                }
            }
            return Result;
        }

        private static string Escape(string Text)
        {
            return Text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string Text)
        {
            StringBuilder Result = new StringBuilder(Text.Length);
            for (int i = 0; i < Text.Length; i++)
            {
                char C = Text[i];
                if (C == '\\' && i + 1 < Text.Length)
                {
                    char Next = Text[++i];
                    C = Next == 't' ? '\t' : Next == 'n' ? '\n' : Next == 'r' ? '\r' : Next;
                }
                Result.Append(C);
            }
            return Result.ToString();
        }
    }
}
