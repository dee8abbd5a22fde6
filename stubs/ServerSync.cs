// Stand-in for ServerSync, which sends a server's settings to its clients (a game's server: not
// rebuilt). It keeps what it is given; nothing is sent.
using System.Collections.Generic;
using BepInEx.Configuration;

namespace ServerSync
{
    public class ConfigSync
    {
        public readonly string Name;
        public string DisplayName;
        public string CurrentVersion;
        public string MinimumRequiredVersion;
        public readonly List<object> Entries = new List<object>();
        public ConfigEntryBase LockingEntry;

        public ConfigSync(string name)
        {
            Name = name;
        }

        public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
        {
            SyncedConfigEntry<T> synced = new SyncedConfigEntry<T>(configEntry);
            Entries.Add(synced);
            return synced;
        }

        public void AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig)
        {
            LockingEntry = lockingConfig;
        }
    }

    public class SyncedConfigEntry<T>
    {
        public readonly ConfigEntry<T> SourceConfig;
        public bool SynchronizedConfig = true;

        public SyncedConfigEntry(ConfigEntry<T> sourceConfig)
        {
            SourceConfig = sourceConfig;
        }
    }
}
