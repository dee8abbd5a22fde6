/*
 * Registers six custom enemies through CreatureManager, each built from a prefab in the same asset
 * bundle and given spawn rules, English and Russian names and a drop table. After each creature is
 * built, its prefab's Character component is fetched and its health and speed are overwritten from
 * the plugin's configuration, using the values read when Register runs. Each creature's required
 * global key gates it by game progress, and the two demons are also made immune to fire.
 */
using UnityEngine;

namespace ShogunEras
{
    internal class EnemigosJaponeses
    {
        /// <summary>
        /// Every block reads configuration Value properties, so the plugin's configuration entries
        /// must exist before this runs. Prefab is used only after each Creature has been
        /// constructed.
        /// </summary>
        public static void Register()
        {
            // 1. CREACIÓN DE LOS BANDIDOS
            CreatureManager.Creature Bandidosam = new CreatureManager.Creature("shogunerareborn", "SER_BandidoSam", "assets")
            {
                ConfigurationEnabled = true, CanSpawn = true, CanBeTamed = false, FoodItems = "",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always, RequiredAltitude = new CreatureManager.Range(0f, 200f),
                RequiredOceanDepth = new CreatureManager.Range(), RequiredGlobalKey = CreatureManager.GlobalKey.KilledEikthyr,
                Biome = Heightmap.Biome.Meadows, SpecificSpawnArea = CreatureManager.SpawnArea.Center, GroupSize = new CreatureManager.Range(1f, 2f),
                CheckSpawnInterval = 800, SpawnChance = 7f, ForestSpawn = CreatureManager.Forest.Yes, RequiredWeather = CreatureManager.Weather.None,
                SpawnAltitude = 0f, CanHaveStars = true, AttackImmediately = false, Maximum = 2
            };
            // Display names are set for English and Russian only.
            Bandidosam.Localize().English("Bandit").Russian("Бандит ");

            // Each drop is addressed by the item's prefab name and given an amount range and a
            // chance; the bandit can drop 1 to 5 Coins.
            Bandidosam.Drops["DeerHide"].Amount = new CreatureManager.Range(1f, 2f); Bandidosam.Drops["DeerHide"].DropChance = 10f;
            Bandidosam.Drops["LeatherScraps"].Amount = new CreatureManager.Range(1f, 2f); Bandidosam.Drops["LeatherScraps"].DropChance = 15f;
            Bandidosam.Drops["Coins"].Amount = new CreatureManager.Range(1f, 5f); Bandidosam.Drops["Coins"].DropChance = 20f;

            // The values are written onto the prefab itself, so every bandit spawned afterwards
            // uses them; changing the configuration later does not reach this prefab through this
            // code.
            Character BandidosamHealth = Bandidosam.Prefab.GetComponent<Character>();
            BandidosamHealth.m_health = ShogunErasPlugin._banditHealth.Value;
            BandidosamHealth.m_speed = ShogunErasPlugin._banditSpeed.Value; 


            // 2. CREACIÓN DE SAMURAI
            CreatureManager.Creature SamuraiMOB = new CreatureManager.Creature("shogunerareborn", "SER_Samuraimob", "assets")
            {
                ConfigurationEnabled = true, CanSpawn = true, CanBeTamed = false, FoodItems = "",
                SpecificSpawnTime = CreatureManager.SpawnTime.Day, RequiredAltitude = new CreatureManager.Range(0f, 200f),
                RequiredOceanDepth = new CreatureManager.Range(), RequiredGlobalKey = CreatureManager.GlobalKey.KilledModer,
                Biome = Heightmap.Biome.Plains, SpecificSpawnArea = CreatureManager.SpawnArea.Center, GroupSize = new CreatureManager.Range(2f, 4f),
                CheckSpawnInterval = 600, SpawnChance = 5f, ForestSpawn = CreatureManager.Forest.Yes, 
                RequiredWeather = CreatureManager.Weather.ClearSkies | CreatureManager.Weather.Rain,
                SpawnAltitude = 0f, CanHaveStars = true, AttackImmediately = true, Maximum = 4
            };
            // Samurai spawn only by day on the Plains after the Moder key. The two weather flags
            // are combined, so either clear skies or rain allows a spawn.
            SamuraiMOB.Localize().English("Samurai").Russian("Самурай");

            // Coins have the widest range here, 1 to 20, at the lowest chance of the three drops.
            SamuraiMOB.Drops["LoxPelt"].Amount = new CreatureManager.Range(1f, 3f); SamuraiMOB.Drops["LoxPelt"].DropChance = 20f;
            SamuraiMOB.Drops["BlackMetal"].Amount = new CreatureManager.Range(1f, 3f); SamuraiMOB.Drops["BlackMetal"].DropChance = 15f;
            SamuraiMOB.Drops["Coins"].Amount = new CreatureManager.Range(1f, 20f); SamuraiMOB.Drops["Coins"].DropChance = 10f;

            // Same override as the bandit, using the samurai configuration entries.
            Character SamuraimobHealth = SamuraiMOB.Prefab.GetComponent<Character>();
            SamuraimobHealth.m_health = ShogunErasPlugin._samuraiHealth.Value;
            SamuraimobHealth.m_speed = ShogunErasPlugin._samuraiSpeed.Value;
            // 3. JEFE RONIN
            CreatureManager.Creature RoninBoss = new CreatureManager.Creature("shogunerareborn", "SER_RoninBoss", "assets")
            {
                ConfigurationEnabled = true, CanSpawn = true, CanBeTamed = false, FoodItems = "",
                SpecificSpawnTime = CreatureManager.SpawnTime.Night, RequiredAltitude = new CreatureManager.Range(0f, 200f),
                RequiredOceanDepth = new CreatureManager.Range(), RequiredGlobalKey = CreatureManager.GlobalKey.KilledYagluth,
                Biome = Heightmap.Biome.Plains, SpecificSpawnArea = CreatureManager.SpawnArea.Center, GroupSize = new CreatureManager.Range(1f, 1f),
                CheckSpawnInterval = 1000, SpawnChance = 2f, ForestSpawn = CreatureManager.Forest.No, 
                RequiredWeather = CreatureManager.Weather.Rain | CreatureManager.Weather.Fog,
                SpawnAltitude = 0f, CanHaveStars = false, AttackImmediately = true, Maximum = 1
            };
            // Masakado spawns alone at night on the Plains after the Yagluth key, in rain or fog,
            // never with stars and at most one at a time.
            RoninBoss.Localize().English("Masakado The Vengeful").Russian("Масакадо Мститель    ");

            // The only drop is a single KamiFragment.
            RoninBoss.Drops["KamiFragment"].Amount = new CreatureManager.Range(1f, 1f); RoninBoss.Drops["KamiFragment"].DropChance = 20f;

            Character RoninbossHealth = RoninBoss.Prefab.GetComponent<Character>();
            RoninbossHealth.m_health = ShogunErasPlugin._roninBossHealth.Value;
            RoninbossHealth.m_speed = ShogunErasPlugin._roninBossSpeed.Value;

            // Both demons share the Ash Lands, the Yagluth key, spawn odds and a limit of one.
            // They differ in spawn time (Yukimura at night, Kojiro by day), name, drop and
            // configuration entries.
            CreatureManager.Creature DemonSam = new CreatureManager.Creature("shogunerareborn", "SER_DemonSam", "assets")
            {
                ConfigurationEnabled = true, CanSpawn = true, CanBeTamed = false, FoodItems = "",
                SpecificSpawnTime = CreatureManager.SpawnTime.Night, RequiredAltitude = new CreatureManager.Range(0f, 200f),
                RequiredOceanDepth = new CreatureManager.Range(), RequiredGlobalKey = CreatureManager.GlobalKey.KilledYagluth,
                Biome = Heightmap.Biome.AshLands, SpecificSpawnArea = CreatureManager.SpawnArea.Center, GroupSize = new CreatureManager.Range(1f, 1f),
                CheckSpawnInterval = 1200, SpawnChance = 5f, ForestSpawn = CreatureManager.Forest.No, RequiredWeather = CreatureManager.Weather.None,
                SpawnAltitude = 0f, CanHaveStars = false, AttackImmediately = true, Maximum = 1
            };
            DemonSam.Localize().English("Demon Yukimura").Russian("Демон Юкимура   ");

            DemonSam.Drops["TsubaFragment"].Amount = new CreatureManager.Range(1f, 1f); DemonSam.Drops["TsubaFragment"].DropChance = 50f;
            
            Character DemonSamHealth = DemonSam.Prefab.GetComponent<Character>();
            DemonSamHealth.m_health = ShogunErasPlugin._demonYukimuraHealth.Value;
            DemonSamHealth.m_speed = ShogunErasPlugin._demonYukimuraSpeed.Value;
            // Fire immunity is written into the prefab's damage modifiers after health and speed
            // are set; other modifiers keep the prefab's values.
            DemonSamHealth.m_damageModifiers.m_fire = HitData.DamageModifier.Immune;

            CreatureManager.Creature DemonSamV = new CreatureManager.Creature("shogunerareborn", "SER_DemonSamV", "assets")
            {
                ConfigurationEnabled = true, CanSpawn = true, CanBeTamed = false, FoodItems = "",
                SpecificSpawnTime = CreatureManager.SpawnTime.Day, RequiredAltitude = new CreatureManager.Range(0f, 200f),
                RequiredOceanDepth = new CreatureManager.Range(), RequiredGlobalKey = CreatureManager.GlobalKey.KilledYagluth,
                Biome = Heightmap.Biome.AshLands, SpecificSpawnArea = CreatureManager.SpawnArea.Center, GroupSize = new CreatureManager.Range(1f, 1f),
                CheckSpawnInterval = 1200, SpawnChance = 5f, ForestSpawn = CreatureManager.Forest.No, RequiredWeather = CreatureManager.Weather.None,
                SpawnAltitude = 0f, CanHaveStars = false, AttackImmediately = true, Maximum = 1
            };
            DemonSamV.Localize().English("Demon Kojiro").Russian("Демон Кодзиро ");

            // Kojiro's only drop is a TsukaHiltFragment, just as Yukimura's is a TsubaFragment.
            DemonSamV.Drops["TsukaHiltFragment"].Amount = new CreatureManager.Range(1f, 1f); DemonSamV.Drops["TsukaHiltFragment"].DropChance = 50f;

            Character DemonSamVHealth = DemonSamV.Prefab.GetComponent<Character>();
            DemonSamVHealth.m_health = ShogunErasPlugin._demonKojiroHealth.Value;
            DemonSamVHealth.m_speed = ShogunErasPlugin._demonKojiroSpeed.Value;
            // Same fire immunity as Yukimura.
            DemonSamVHealth.m_damageModifiers.m_fire = HitData.DamageModifier.Immune;

            // The bandit boss shares the Meadows with the plain bandit but needs the Elder key
            // rather than Eikthyr, spawns alone and attacks immediately, which the plain bandit
            // does not.
            CreatureManager.Creature BandidoSamBoss = new CreatureManager.Creature("shogunerareborn", "SER_BandidoSamBoss", "assets")
            {
                ConfigurationEnabled = true, CanSpawn = true, CanBeTamed = false, FoodItems = "",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always, RequiredAltitude = new CreatureManager.Range(0f, 200f),
                RequiredOceanDepth = new CreatureManager.Range(), RequiredGlobalKey = CreatureManager.GlobalKey.KilledElder,
                Biome = Heightmap.Biome.Meadows, SpecificSpawnArea = CreatureManager.SpawnArea.Center, GroupSize = new CreatureManager.Range(1f, 1f),
                CheckSpawnInterval = 800, SpawnChance = 4f, ForestSpawn = CreatureManager.Forest.Yes, RequiredWeather = CreatureManager.Weather.None,
                SpawnAltitude = 0f, CanHaveStars = false, AttackImmediately = true, Maximum = 1
            };
            BandidoSamBoss.Localize().English("Akuji The Dishonored").Russian("Акудзи Бесчестный  ");

            // The drops fill the plain bandit's three slots with different items, with Coins
            // ranging up to 10.
            BandidoSamBoss.Drops["TrollHide"].Amount = new CreatureManager.Range(1f, 3f); BandidoSamBoss.Drops["TrollHide"].DropChance = 20f;
            BandidoSamBoss.Drops["Iron"].Amount = new CreatureManager.Range(1f, 3f); BandidoSamBoss.Drops["Iron"].DropChance = 15f;
            BandidoSamBoss.Drops["Coins"].Amount = new CreatureManager.Range(1f, 10f); BandidoSamBoss.Drops["Coins"].DropChance = 10f;

            // Last of the six; each block keeps the same order of construct, localize, set drops,
            // then set stats.
            Character BandidoSamBossHealth = BandidoSamBoss.Prefab.GetComponent<Character>();
            BandidoSamBossHealth.m_health = ShogunErasPlugin._banditBossHealth.Value;
            BandidoSamBossHealth.m_speed = ShogunErasPlugin._banditBossSpeed.Value;
        }
    }
}
