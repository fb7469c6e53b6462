// Stand-in for the game engine's PlayerPrefs: saved ints, floats and strings kept in a small JSON file
// so that they last between runs, as on a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Saved values by key. The file (EngineHost.PrefsPath) is read on first use and rewritten on
    /// every change. A value read as another type than it was saved as gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        #region Fields
        static Dictionary<string, string> m_values;
        static string m_filePath = DefaultPath();
        #endregion

        #region File
        internal static string FilePath
        {
            get
            {
                return m_filePath;
            }
            set
            {
                m_filePath = value;
                m_values = null;
            }
        }

        static string DefaultPath()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.GetTempPath();
            }
            return Path.Combine(folder, "GamePrefs", "playerprefs.json");
        }

        /// <summary>
        /// The values by key, each stored as its type letter, a colon and its text (e.g. "i:5"),
        /// loaded from the file (a JSON object) when first needed.
        /// </summary>
        static Dictionary<string, string> Values
        {
            get
            {
                if (m_values == null)
                {
                    m_values = File.Exists(m_filePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(m_filePath)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return m_values;
            }
        }

        static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_filePath)));
            string temporary = m_filePath + ".tmp";
            File.WriteAllText(temporary, JsonSerializer.Serialize(Values));
            File.Move(temporary, m_filePath, true);
        }

        internal static void Forget()
        {
            m_values = null;
        }

        internal static void ClearFile()
        {
            m_values = new Dictionary<string, string>();
            if (File.Exists(m_filePath))
            {
                File.Delete(m_filePath);
            }
        }
        #endregion

        #region Values
        static void Set(string _Key, char _Type, string _Value)
        {
            Values[_Key] = _Type + ":" + _Value;
            Write();
        }

        static string Get(string _Key, char _Type)
        {
            string entry;
            return Values.TryGetValue(_Key, out entry) && entry.Length >= 2 && entry[0] == _Type ? entry.Substring(2) : null;
        }

        public static void SetInt(string _Key, int _Value) => Set(_Key, 'i', _Value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string _Key, float _Value) => Set(_Key, 'f', _Value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string _Key, string _Value) => Set(_Key, 's', _Value ?? string.Empty);

        public static int GetInt(string _Key) => GetInt(_Key, 0);
        public static float GetFloat(string _Key) => GetFloat(_Key, 0f);
        public static string GetString(string _Key) => GetString(_Key, string.Empty);

        public static int GetInt(string _Key, int _DefaultValue)
        {
            string text = Get(_Key, 'i');
            return text == null ? _DefaultValue : int.Parse(text, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string _Key, float _DefaultValue)
        {
            string text = Get(_Key, 'f');
            return text == null ? _DefaultValue : float.Parse(text, CultureInfo.InvariantCulture);
        }

        public static string GetString(string _Key, string _DefaultValue)
        {
            return Get(_Key, 's') ?? _DefaultValue;
        }

        public static bool HasKey(string _Key)
        {
            return Values.ContainsKey(_Key);
        }

        public static void DeleteKey(string _Key)
        {
            if (Values.Remove(_Key))
            {
                Write();
            }
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }

        /// <summary>
        /// Every change is written at once, so there is nothing left to save.
        /// </summary>
        public static void Save()
        {
        }
        #endregion
    }
}
