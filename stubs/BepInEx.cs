/*
 * Stand-in for BepInEx: the plug-in base, settings from BepInEx/config/<GUID>.cfg under the
 * working folder, and a log printed to the console.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        /// <summary>
        /// BepInEx's own attribute also keeps the version, as its Version property; this stub drops
        /// that argument.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; this.Name = Name; }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected ManualLogSource Logger { get; }
        protected ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            BepInPlugin info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Logger = new ManualLogSource(info.Name);
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    /// <summary>"Key = Value" lines; without the file, every setting keeps its default.</summary>
    public class ConfigFile
    {
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();

        public ConfigFile(string path)
        {
            if (!File.Exists(path)) { return; }
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals > 0 && !line.StartsWith("#")) { m_values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim(); }
            }
        }

        /// <summary>
        /// The section is ignored, so the same key in two sections shares one value. BepInEx keys
        /// each setting by both section and key.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            string text;
            return new ConfigEntry<T> { Value = m_values.TryGetValue(key, out text) ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) : defaultValue };
        }
    }

    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string m_source;
        public ManualLogSource(string sourceName) { m_source = sourceName; }
        public void LogInfo(object data) { Console.WriteLine("[Info   :" + m_source + "] " + data); }
        public void LogError(object data) { Console.WriteLine("[Error  :" + m_source + "] " + data); }
    }
}
