// Stand-in for the CreatureManager library, which NuGet doesn't serve. It loads the creatures'
// prefabs from the embedded bundle, keeps their spawn rules and drops, and adds their names to
// Localization. The game's spawn system is not rebuilt: the built creatures stay in
// Creature.registeredCreatures, where the game side reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace CreatureManager
{
    public class Creature
    {
        public static readonly List<Creature> registeredCreatures = new List<Creature>();

        public readonly GameObject Prefab;
        public bool ConfigurationEnabled;
        public bool CanSpawn = true;
        public bool CanBeTamed;
        public string FoodItems = "";
        public SpawnTime SpecificSpawnTime = SpawnTime.Always;
        public Range RequiredAltitude;
        public Range RequiredOceanDepth;
        public GlobalKey RequiredGlobalKey;
        public Heightmap.Biome Biome;
        public SpawnArea SpecificSpawnArea;
        public Range GroupSize;
        public int CheckSpawnInterval;
        public float SpawnChance;
        public Forest ForestSpawn;
        public Weather RequiredWeather;
        public float SpawnAltitude;
        public bool CanHaveStars;
        public bool AttackImmediately;
        public int Maximum;
        public readonly DropList Drops = new DropList();

        public Creature(string assetBundleFileName, string prefabName, string folderName)
        {
            Prefab = PrefabManager.RegisterAssetBundle(assetBundleFileName, folderName).LoadAsset<GameObject>(prefabName);
            registeredCreatures.Add(this);
        }

        /// <summary>The game shows the creature's name as the word under its prefab name.</summary>
        public LocalizeKey Localize()
        {
            Prefab.GetComponent<Character>().m_name = "$" + Prefab.name;
            return new LocalizeKey(Prefab.name);
        }
    }

    public class LocalizeKey
    {
        private readonly string key;

        public LocalizeKey(string key)
        {
            this.key = key;
        }

        /// <summary>English stands when it is selected, and also when no word stands yet.</summary>
        public LocalizeKey English(string text) =>
            Add("English", text, !Localization.instance.m_translations.ContainsKey(key));

        public LocalizeKey Russian(string text) => Add("Russian", text, false);

        private LocalizeKey Add(string language, string text, bool always)
        {
            if (always || Localization.instance.GetSelectedLanguage() == language)
                Localization.instance.AddWord(key, text);
            return this;
        }
    }

    public class DropList
    {
        public readonly Dictionary<string, Drop> drops = new Dictionary<string, Drop>();

        /// <summary>Adds the drop on first use.</summary>
        public Drop this[string prefabName]
        {
            get
            {
                if (!drops.TryGetValue(prefabName, out Drop drop))
                    drops[prefabName] = drop = new Drop();
                return drop;
            }
        }
    }

    public class Drop
    {
        public Range Amount = new Range(1f, 1f);
        public float DropChance = 100f;
    }

    public struct Range
    {
        public float min;
        public float max;

        public Range(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    public enum SpawnTime
    {
        Day,
        Night,
        Always
    }

    public enum GlobalKey
    {
        KilledEikthyr,
        KilledElder,
        KilledModer,
        KilledYagluth
    }

    public enum SpawnArea
    {
        Center
    }

    public enum Forest
    {
        Yes,
        No
    }

    [Flags]
    public enum Weather
    {
        None = 0,
        ClearSkies = 1,
        Rain = 2,
        Fog = 4
    }

    public static class PrefabManager
    {
        private static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// Loads the bundle once, from the embedded resource whose name ends in
        /// ".{folderName}.{assetBundleFileName}".
        /// </summary>
        public static AssetBundle RegisterAssetBundle(string assetBundleFileName, string folderName = "assets")
        {
            if (bundles.TryGetValue(assetBundleFileName, out AssetBundle cached)) return cached;
            string sufijo = $".{folderName}.{assetBundleFileName}";
            foreach (Assembly ensamblado in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                string recurso = ensamblado.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(sufijo));
                if (recurso == null) continue;
                using Stream stream = ensamblado.GetManifestResourceStream(recurso);
                return bundles[assetBundleFileName] = AssetBundle.LoadFromStream(stream);
            }
            throw new FileNotFoundException("No embedded asset bundle ends in " + sufijo);
        }
    }
}
