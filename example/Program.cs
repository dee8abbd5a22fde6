// Does the host's part, as the game with BepInEx would: loads the plug-in, wakes the game's
// ZNetScene and ObjectDB, copies the ObjectDB as the main menu does, and prints what came of it.
using System;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using CreatureManager;
using UnityEngine;

BaseUnityPlugin plugin = Chainloader.Start(typeof(ShogunEras.ShogunErasPlugin).Assembly).Single();
Console.WriteLine($"Settings: {plugin.Config.ConfigFilePath}");

foreach (Creature creature in Creature.registeredCreatures)
{
    Character character = creature.Prefab.GetComponent<Character>();
    string drops = string.Join(", ", creature.Drops.drops.Select(d => $"{d.Key} {d.Value.Amount.min}-{d.Value.Amount.max} at {d.Value.DropChance}%"));
    Console.WriteLine($"Creature {creature.Prefab.name}: {Localization.instance.Localize(character.m_name)}, health {character.m_health}, " +
        $"speed {character.m_speed}, fire {character.m_damageModifiers.m_fire}, drops {drops}, biome {creature.Biome}, time {creature.SpecificSpawnTime}");
}

// In the game the weapons come with the rest of the mod's items, which this code doesn't hold: blank ones stand in.
string[] weapons = { "Bokkenband1", "Bokkenband2", "Bokkenband3", "Bokkenband4", "Bokkenband5", "KatanaSamurai1", "KatanaSamurai2",
    "KatanaSamurai3", "KatanaSamurai4", "KatanaSamurai5", "KatanaRonnin", "KatanaRonnin1", "Demonkatana", "Demonkatana1", "Demonkatana2", "Demonkatana3" };
ZNetScene zNetScene = new GameObject("_ZNetScene").AddComponent<ZNetScene>();
ObjectDB objectDB = new GameObject("_ObjectDB").AddComponent<ObjectDB>();
GameObject hair3 = new GameObject("Hair3");
hair3.AddComponent<ItemDrop>();
hair3.AddComponent<Renderer>().material = new Material { name = "Hair3_material" };
objectDB.m_items.Add(hair3);
foreach (string weapon in weapons)
{
    GameObject item = new GameObject(weapon);
    item.AddComponent<ItemDrop>();
    objectDB.m_items.Add(item);
}
zNetScene.Awake();
objectDB.Awake();
ObjectDB menuDB = new GameObject("_MenuObjectDB").AddComponent<ObjectDB>();
menuDB.CopyOtherDB(objectDB);

foreach (string weapon in weapons)
{
    HitData.DamageTypes d = menuDB.GetItemPrefab(weapon).GetComponent<ItemDrop>().m_itemData.m_shared.m_damages;
    Console.WriteLine($"Weapon {weapon}: slash {d.m_slash}, blunt {d.m_blunt}, fire {d.m_fire}, poison {d.m_poison}, frost {d.m_frost}");
}
Console.WriteLine($"Status effects: {menuDB.m_StatusEffects.Count} ({string.Join(", ", menuDB.m_StatusEffects.Select(e => e.name))})");
Console.WriteLine($"Hairs in ObjectDB: {string.Join(", ", menuDB.m_items.Where(i => i.name.StartsWith("Hair")).Select(i => $"{i.name} ({i.GetComponent<Renderer>().material?.name})"))}");
Console.WriteLine($"Hairs in ZNetScene: {string.Join(", ", zNetScene.m_prefabs.Select(p => p.name))}");
