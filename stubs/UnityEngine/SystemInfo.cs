// Stand-in for the game engine's SystemInfo and Application: facts about the machine the game runs
// on.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// This machine's memory and a stable id for it.
    /// </summary>
    public static class SystemInfo
    {
        #region Fields
        static int m_memorySize = -1;
        static string m_deviceId;
        #endregion

        /// <summary>
        /// The machine's memory in MB (from /proc/meminfo where there is one).
        /// </summary>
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

        /// <summary>
        /// A hex hash of /etc/machine-id, or of the machine name where that file is missing.
        /// </summary>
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
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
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
                foreach (string line in File.ReadLines("/proc/meminfo"))
                {
                    if (line.StartsWith("MemTotal:", StringComparison.Ordinal))
                    {
                        string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        return (int)(long.Parse(parts[1]) / 1024L);
                    }
                }
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is FormatException)
            {
            }
            return 0;
        }
    }

    /// <summary>
    /// Platforms the game can run on.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    /// <summary>
    /// The running application: always a player, never the editor.
    /// </summary>
    public static class Application
    {
        public static bool isEditor => false;

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }
    }
}
