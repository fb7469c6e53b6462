// Stand-in for the game engine's PlayerPrefs: saved values in a small JSON file that lasts between runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

/// <summary>Saved ints; the file is read on first use and rewritten on every change.</summary>
public static class PlayerPrefs
{
    static Dictionary<string, string> m_values;
    static string m_filePath = DefaultPath();

    internal static string FilePath
    {
        get => m_filePath;
        set
        {
            m_filePath = value;
            m_values = null;
        }
    }

    static string DefaultPath()
    {
        string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        return Path.Combine(string.IsNullOrEmpty(folder) ? Path.GetTempPath() : folder, "GamePrefs", "playerprefs.json");
    }

    /// <summary>Each value as type letter, colon and text (e.g. "i:5").</summary>
    static Dictionary<string, string> Values => m_values ??= File.Exists(m_filePath)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(m_filePath)) ?? new Dictionary<string, string>()
        : new Dictionary<string, string>();

    internal static void Forget() => m_values = null;

    internal static void ClearFile()
    {
        m_values = new Dictionary<string, string>();
        if (File.Exists(m_filePath))
        {
            File.Delete(m_filePath);
        }
    }

    public static void SetInt(string _Key, int _Value)
    {
        Values[_Key] = "i:" + _Value.ToString(CultureInfo.InvariantCulture);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_filePath)));
        File.WriteAllText(m_filePath + ".tmp", JsonSerializer.Serialize(Values));
        File.Move(m_filePath + ".tmp", m_filePath, true);
    }

    public static int GetInt(string _Key) => GetInt(_Key, 0);

    public static int GetInt(string _Key, int _DefaultValue)
    {
        return Values.TryGetValue(_Key, out string entry) && entry.Length >= 2 && entry[0] == 'i'
            ? int.Parse(entry.Substring(2), CultureInfo.InvariantCulture)
            : _DefaultValue;
    }
}
