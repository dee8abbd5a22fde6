// Stand-in for the game's own types (not rebuilt): the fields and methods that the plug-in reads,
// writes and patches, each doing the plain work its name says.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance;
    public List<GameObject> m_items = new List<GameObject>();
    public List<StatusEffect> m_StatusEffects = new List<StatusEffect>();
    private Dictionary<int, GameObject> m_itemByHash = new Dictionary<int, GameObject>();

    public void Awake()
    {
        instance = this;
        UpdateItemHashes();
    }

    public void CopyOtherDB(ObjectDB other)
    {
        m_items = new List<GameObject>(other.m_items);
        m_StatusEffects = new List<StatusEffect>(other.m_StatusEffects);
        UpdateItemHashes();
    }

    private void UpdateItemHashes()
    {
        m_itemByHash.Clear();
        foreach (GameObject item in m_items)
            m_itemByHash[item.name.GetStableHashCode()] = item;
    }

    public GameObject GetItemPrefab(string name) => GetItemPrefab(name.GetStableHashCode());

    public GameObject GetItemPrefab(int hash) => m_itemByHash.TryGetValue(hash, out GameObject item) ? item : null;
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;
    public List<GameObject> m_prefabs = new List<GameObject>();
    public Dictionary<int, GameObject> m_namedPrefabs = new Dictionary<int, GameObject>();

    public void Awake()
    {
        instance = this;
        foreach (GameObject prefab in m_prefabs)
            m_namedPrefabs[prefab.name.GetStableHashCode()] = prefab;
    }
}

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new ItemData();

    public class ItemData
    {
        public SharedData m_shared = new SharedData();

        public class SharedData
        {
            public HitData.DamageTypes m_damages;
        }
    }
}

public class Character : MonoBehaviour
{
    public string m_name = "";
    public float m_health = 10f;
    public float m_speed = 10f;
    public HitData.DamageModifiers m_damageModifiers;
}

public class Humanoid : Character
{
}

public class HitData
{
    public struct DamageTypes
    {
        public float m_blunt;
        public float m_slash;
        public float m_pierce;
        public float m_fire;
        public float m_frost;
        public float m_lightning;
        public float m_poison;
        public float m_spirit;
    }

    public struct DamageModifiers
    {
        public DamageModifier m_fire;
    }

    public enum DamageModifier
    {
        Normal,
        Immune
    }
}

public class StatusEffect : ScriptableObject
{
    public string m_name = "";
    public Sprite m_icon;
    public string m_tooltip = "";

    public virtual string GetTooltipString() => m_tooltip;

    public virtual void ModifySkillLevel(Skills.SkillType skill, ref float level)
    {
    }
}

public class SE_Stats : StatusEffect
{
    public Skills.SkillType m_skillLevel;
    public float m_skillLevelModifier;

    public override void ModifySkillLevel(Skills.SkillType skill, ref float level)
    {
        if (skill == m_skillLevel)
            level += m_skillLevelModifier;
    }
}

public class Skills
{
    public enum SkillType
    {
        None,
        Swords,
        Knives,
        Axes,
        Bows,
        Sneak
    }
}

public class Localization
{
    private static Localization _instance;
    private string m_language = "";
    public Dictionary<string, string> m_translations = new Dictionary<string, string>();

    /// <summary>Made on first use and set up for English.</summary>
    public static Localization instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Localization();
                _instance.SetupLanguage("English");
            }
            return _instance;
        }
    }

    /// <summary>
    /// Here SetupLanguage only stores the name and clears every word, where the game loads that
    /// language's words from its own table.
    /// </summary>
    public bool SetupLanguage(string language)
    {
        m_language = language;
        m_translations.Clear();
        return true;
    }

    public string GetSelectedLanguage() => m_language;

    public void AddWord(string key, string value) => m_translations[key] = value;

    /// <summary>Swaps each $word for its word; an unknown one shows as [word].</summary>
    public string Localize(string text) =>
        Regex.Replace(text, @"\$(\w+)", m => m_translations.TryGetValue(m.Groups[1].Value, out string word) ? word : "[" + m.Groups[1].Value + "]");
}

public class Heightmap
{
    [System.Flags]
    public enum Biome
    {
        None = 0,
        Meadows = 1,
        Plains = 2,
        AshLands = 4
    }
}

public static class StringExtensionMethods
{
    /// <summary>A fixed hash of the text (FNV-1a), the same on every run.</summary>
    public static int GetStableHashCode(this string text)
    {
        unchecked
        {
            // The values differ from the game's own GetStableHashCode, so hashes made here don't
            // match the game's prefab hashes.
            int hash = (int)2166136261;
            foreach (char c in text)
                hash = (hash ^ c) * 16777619;
            return hash;
        }
    }
}
