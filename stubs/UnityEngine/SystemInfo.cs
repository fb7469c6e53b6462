// Stand-in for the game engine's SystemInfo: facts about the machine the game runs on.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine;

/// <summary>This machine's memory and a stable id for it.</summary>
public static class SystemInfo
{
    static int m_memorySize = -1;
    static string m_deviceId;

    /// <summary>In MB, from /proc/meminfo where there is one.</summary>
    public static int systemMemorySize
    {
        get
        {
            if (m_memorySize < 0)
            {
                m_memorySize = ReadMemoryFromProc();
                if (m_memorySize <= 0)
                {
                    m_memorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024L * 1024L));
                }
            }
            return m_memorySize;
        }
    }

    /// <summary>A hex hash of /etc/machine-id (or of the machine name).</summary>
    public static string deviceUniqueIdentifier
    {
        get
        {
            if (m_deviceId == null)
            {
                string source = Environment.MachineName;
                try
                {
                    if (File.Exists("/etc/machine-id"))
                    {
                        source = File.ReadAllText("/etc/machine-id").Trim();
                    }
                }
                catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
                {
                }
                m_deviceId = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(source))).ToLowerInvariant();
            }
            return m_deviceId;
        }
    }

    static int ReadMemoryFromProc()
    {
        try
        {
            string line = File.ReadLines("/proc/meminfo").FirstOrDefault(_Line => _Line.StartsWith("MemTotal:", StringComparison.Ordinal));
            return line == null ? 0 : (int)(long.Parse(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]) / 1024L);
        }
        catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is FormatException)
        {
        }
        return 0;
    }
}
