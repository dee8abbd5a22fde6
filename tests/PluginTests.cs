/*
 * Exercises the plug-in started once by the shared Juego fixture. It covers the config file it
 * writes, a live edit of one setting, creature stats, weapon damage applied at ObjectDB.Awake, and
 * the armour effect's tooltip and skill bonus. Expected values are mostly read from the
 * ShogunErasPlugin config entries, so the checks follow whatever the settings hold rather than
 * fixed numbers.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using BepInEx.Configuration;
using CreatureManager;
using UnityEngine;
using Xunit;
using P = ShogunEras.ShogunErasPlugin;

namespace ShogunEras.Tests
{
    [Collection("Juego")]
    public class PluginTests
    {
        private readonly Juego juego;

        public PluginTests(Juego juego)
        {
            this.juego = juego;
        }

        /// <summary>
        /// Resolves the prefab by name and returns its shared damage struct, so assertions read the
        /// values the game itself would use.
        /// </summary>
        private static HitData.DamageTypes Danio(ObjectDB db, string arma) =>
            db.GetItemPrefab(arma).GetComponent<ItemDrop>().m_itemData.m_shared.m_damages;

        [Fact]
        public void Start_WritesEverySetting_AndAnEditReachesTheWeaponAtTheNextAwake()
        {
            string ruta = juego.Plugin.Config.ConfigFilePath;
            string texto = File.ReadAllText(ruta);
            // Expects 7 section headers of the form "[digit - title]", 19 descriptions ending
            // "[Synced with Server]", and 19 one-word "key = value" lines, so every setting is
            // written and marked as synced.
            Assert.Equal(7, Regex.Matches(texto, @"^\[\d - .+\]$", RegexOptions.Multiline).Count);
            Assert.Equal(19, Regex.Matches(texto, @"^## .+ \[Synced with Server\]$", RegexOptions.Multiline).Count);
            Assert.Equal(19, Regex.Matches(texto, @"^[\w ]+ = \w+$", RegexOptions.Multiline).Count);
            Assert.Contains("Lock Configuration = On", texto);

            // The file is edited on disk, and the loop polls for up to 5 seconds until the
            // reloaded entry reads 150. If no reload happens, the loop times out and the final
            // assertion fails.
            File.WriteAllText(ruta, texto.Replace("Weapon Damage = 110", "Weapon Damage = 150"));
            Stopwatch reloj = Stopwatch.StartNew();
            while (P._roninWeaponDamage.Value != 150f && reloj.ElapsedMilliseconds < 5000) Thread.Sleep(50);

            // A fresh ObjectDB woken after the reload must show the edited value as KatanaRonnin's
            // slash damage.
            ObjectDB db = Juego.NuevoObjectDB("KatanaRonnin");
            db.Awake();
            Assert.Equal(150f, Danio(db, "KatanaRonnin").m_slash);
        }

        [Fact]
        public void Creatures_TakeHealthAndSpeedFromSettings_DemonsResistFire_NamesAreLocalized()
        {
            var criaturas = new (string prefab, ConfigEntry<float> vida, ConfigEntry<float> velocidad, string nombre)[]
            {
                ("SER_BandidoSam", P._banditHealth, P._banditSpeed, "Bandit"),
                ("SER_Samuraimob", P._samuraiHealth, P._samuraiSpeed, "Samurai"),
                ("SER_RoninBoss", P._roninBossHealth, P._roninBossSpeed, "Masakado The Vengeful"),
                ("SER_DemonSam", P._demonYukimuraHealth, P._demonYukimuraSpeed, "Demon Yukimura"),
                ("SER_DemonSamV", P._demonKojiroHealth, P._demonKojiroSpeed, "Demon Kojiro"),
                ("SER_BandidoSamBoss", P._banditBossHealth, P._banditBossSpeed, "Akuji The Dishonored"),
            };
            foreach (var c in criaturas)
            {
                // Single fails if the prefab was registered zero times or more than once.
                Character personaje = Creature.registeredCreatures.Single(x => x.Prefab.name == c.prefab).Prefab.GetComponent<Character>();
                Assert.Equal(c.vida.Value, personaje.m_health);
                Assert.Equal(c.velocidad.Value, personaje.m_speed);
                // The localization token is the prefab name prefixed with "$".
                Assert.Equal(c.nombre, Localization.instance.Localize("$" + c.prefab));
                // Only the two prefabs starting with "SER_Demon" are expected to be immune to
                // fire, and every other creature stays Normal.
                HitData.DamageModifier fuego = c.prefab.StartsWith("SER_Demon") ? HitData.DamageModifier.Immune : HitData.DamageModifier.Normal;
                Assert.Equal(fuego, personaje.m_damageModifiers.m_fire);
            }
        }

        [Fact]
        public void Weapons_TakeTheirDamageAtObjectDBAwake_AnEmptyObjectDBIsLeftAlone()
        {
            float bandido = P._banditWeaponDamage.Value, jefe = P._banditBossWeaponDamage.Value, samurai = P._samuraiWeaponDamage.Value;
            float ronin = P._roninWeaponDamage.Value, yukimura = P._demonYukimuraWeaponDamage.Value, kojiro = P._demonKojiroWeaponDamage.Value;
            // Columns are slash, blunt, fire, poison and frost. The configured value lands on one
            // type, with fixed extras such as 20 frost for the Ronin katanas and 40 fire or 40
            // poison for the demon katanas.
            var armas = new (string nombre, float slash, float blunt, float fire, float poison, float frost)[]
            {
                ("Bokkenband1", 0, bandido, 0, 0, 0), ("Bokkenband5", 0, bandido, 0, 0, 0),
                ("Bokkenband2", 0, jefe, 0, 0, 0), ("Bokkenband3", 0, jefe, 0, 0, 0), ("Bokkenband4", 0, jefe, 0, 0, 0),
                ("KatanaSamurai1", samurai, 0, 0, 0, 0), ("KatanaSamurai2", samurai, 0, 0, 0, 0), ("KatanaSamurai3", samurai, 0, 0, 0, 0),
                ("KatanaSamurai4", samurai, 0, 0, 0, 0), ("KatanaSamurai5", samurai, 0, 0, 0, 0),
                ("KatanaRonnin", ronin, 0, 0, 0, 20), ("KatanaRonnin1", ronin, 0, 0, 0, 20),
                ("Demonkatana", yukimura, 0, 40, 0, 0), ("Demonkatana1", yukimura, 0, 40, 0, 0),
                ("Demonkatana2", kojiro, 0, 0, 40, 0), ("Demonkatana3", kojiro, 0, 0, 40, 0),
            };
            ObjectDB db = Juego.NuevoObjectDB(armas.Select(a => a.nombre).ToArray());
            // Pierce is preset to 99, and expecting 0 after Awake shows that the whole damage set
            // is replaced, not only the configured types.
            foreach (GameObject item in db.m_items)
                item.GetComponent<ItemDrop>().m_itemData.m_shared.m_damages.m_pierce = 99f;
            db.Awake();
            foreach (var a in armas)
            {
                HitData.DamageTypes d = Danio(db, a.nombre);
                Assert.Equal((a.slash, a.blunt, a.fire, a.poison, a.frost, 0f), (d.m_slash, d.m_blunt, d.m_fire, d.m_poison, d.m_frost, d.m_pierce));
            }

            // An ObjectDB without items must stay empty after Awake, so nothing is added when the
            // weapons are absent.
            ObjectDB vacio = Juego.NuevoObjectDB();
            vacio.Awake();
            Assert.Empty(vacio.m_items);
        }

        [Fact]
        public void Tooltip_ShowsStatsAboveZero_AndExtraSkillsAddToTheBaseModifier()
        {
            ArmaduraSE_Stats_shogun efecto = ScriptableObject.CreateInstance<ArmaduraSE_Stats_shogun>();
            efecto.baseHealthExtra = 50f;
            efecto.lifeStealPercent = 5f;
            efecto.bonusDamageModifiers.m_fire = 0.25f;
            // Health is expected in red as a signed whole number. Life steal and fire are shown as
            // percentages, with 0.25 becoming +25%, and Stamina is left out because it stays at
            // zero.
            string tooltip = efecto.GetTooltipString();
            Assert.Contains("Health: <color=red>+50</color>", tooltip);
            Assert.Contains("Life steal: <color=orange>+5%</color>", tooltip);
            Assert.Contains("Fire damage: <color=orange>+25%</color>", tooltip);
            Assert.DoesNotContain("Stamina", tooltip);

            efecto.m_skillLevel = Skills.SkillType.Swords;
            efecto.m_skillLevelModifier = 10f;
            efecto.extraSkills[Skills.SkillType.Swords] = 5f;
            float espadas = 20f, sigilo = 20f;
            // Swords gets the base modifier plus its extra skill, so 20 + 10 + 5 = 35. Sneak has
            // neither and stays at 20.
            efecto.ModifySkillLevel(Skills.SkillType.Swords, ref espadas);
            efecto.ModifySkillLevel(Skills.SkillType.Sneak, ref sigilo);
            Assert.Equal((35f, 20f), (espadas, sigilo));
        }
    }
}
