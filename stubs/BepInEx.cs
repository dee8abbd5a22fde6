// Stand-in for the BepInEx mod loader, which NuGet doesn't serve: the plug-in attribute and base
// class, the paths, a console log, a config file that really reads and writes its entries, and a
// chainloader that starts the plug-ins of an assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>();
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, info.GUID + ".cfg"), true);
            Logger = Logging.Logger.CreateLogSource(info.Name);
        }

        public ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }
    }

    public static class Paths
    {
        /// <summary>BepInEx/config under the folder it runs in, unless set.</summary>
        public static string ConfigPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new ManualLogSource(sourceName);
    }

    public class ManualLogSource
    {
        private readonly string fuente;

        public ManualLogSource(string sourceName)
        {
            fuente = sourceName;
        }

        public void LogError(object data) => Console.Error.WriteLine($"[Error  :{fuente}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigDescription
    {
        public ConfigDescription(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }

    public abstract class ConfigEntryBase
    {
        internal string Section, Key;
        internal ConfigDescription Description;

        internal abstract string Texto { get; }

        /// <summary>Takes the value from text; text that doesn't parse gives the default.</summary>
        internal abstract void Leer(string texto);
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        internal T DefaultValue;

        /// <summary>
        /// Setting Value here only stores it, unlike BepInEx, which raises SettingChanged and saves
        /// the file when a value is set.
        /// </summary>
        public T Value { get; set; }

        internal override string Texto => Convert.ToString(Value, CultureInfo.InvariantCulture);

        internal override void Leer(string texto)
        {
            try
            {
                Value = typeof(T).IsEnum
                    ? (T)Enum.Parse(typeof(T), texto, true)
                    : (T)Convert.ChangeType(texto, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                Value = DefaultValue;
            }
        }
    }

    /// <summary>
    /// The file holds every entry as "[section]", a "## description" line and "key = value".
    /// </summary>
    public class ConfigFile
    {
        private readonly List<ConfigEntryBase> entradas = new List<ConfigEntryBase>();
        private Dictionary<(string, string), string> enArchivo = new Dictionary<(string, string), string>();

        public ConfigFile(string configPath, bool saveOnInit)
        {
            ConfigFilePath = configPath;
            if (File.Exists(configPath)) Reload();
            else if (saveOnInit) Save();
        }

        public string ConfigFilePath { get; }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            // Binding the same section and key twice makes a second entry here, where BepInEx
            // returns the entry already bound.
            ConfigEntry<T> entrada = new ConfigEntry<T> { Section = section, Key = key, Description = configDescription, DefaultValue = defaultValue, Value = defaultValue };
            if (enArchivo.TryGetValue((section, key), out string texto)) entrada.Leer(texto);
            entradas.Add(entrada);
            Save();
            return entrada;
        }

        /// <summary>Reads the file again into the entries; an entry it doesn't hold keeps its value.</summary>
        public void Reload()
        {
            enArchivo = new Dictionary<(string, string), string>();
            string seccion = "";
            foreach (string linea in File.ReadAllLines(ConfigFilePath).Select(l => l.Trim()))
            {
                if (linea.StartsWith("[") && linea.EndsWith("]")) seccion = linea.Substring(1, linea.Length - 2);
                else if (!linea.StartsWith("#") && linea.Contains("="))
                {
                    int igual = linea.IndexOf('=');
                    enArchivo[(seccion, linea.Substring(0, igual).Trim())] = linea.Substring(igual + 1).Trim();
                }
            }
            foreach (ConfigEntryBase entrada in entradas)
                if (enArchivo.TryGetValue((entrada.Section, entrada.Key), out string texto)) entrada.Leer(texto);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            using StreamWriter escritor = new StreamWriter(ConfigFilePath);
            foreach (IGrouping<string, ConfigEntryBase> seccion in entradas.GroupBy(e => e.Section))
            {
                escritor.WriteLine($"[{seccion.Key}]");
                escritor.WriteLine();
                foreach (ConfigEntryBase entrada in seccion)
                {
                    // Only the description and the value are written here, unlike BepInEx, which
                    // also writes each setting's type and default value as comment lines.
                    escritor.WriteLine($"## {entrada.Description.Description}");
                    escritor.WriteLine($"{entrada.Key} = {entrada.Texto}");
                    escritor.WriteLine();
                }
            }
        }
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        public static GameObject ManagerObject { get; private set; }

        /// <summary>
        /// Puts each [BepInPlugin] class of the assembly on the manager GameObject and calls its Awake,
        /// as the loader and the engine do.
        /// </summary>
        public static List<BaseUnityPlugin> Start(Assembly assembly)
        {
            ManagerObject ??= new GameObject("BepInEx_Manager");
            List<BaseUnityPlugin> plugins = new List<BaseUnityPlugin>();
            foreach (Type tipo in assembly.GetTypes().Where(t => t.GetCustomAttribute<BepInPlugin>() != null))
            {
                BaseUnityPlugin plugin = (BaseUnityPlugin)ManagerObject.AddComponent(tipo);
                tipo.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(plugin, null);
                plugins.Add(plugin);
            }
            return plugins;
        }
    }
}
