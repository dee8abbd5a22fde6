/*
 * Overwrites the damage of enemy weapon prefabs with configured values right after the item
 * database wakes. Postfix groups prefab names by enemy tier, reads one configured number per group
 * and passes it, with fixed elemental amounts, to AplicarDano. AplicarDano looks up each prefab
 * and replaces its whole damage block.
 */
using HarmonyLib;
using UnityEngine;

namespace ShogunEras
{
    [HarmonyPatch(typeof(ObjectDB), "Awake")]
    public static class BalanceArmasEnemigos
    {
        [HarmonyPostfix]
        public static void Postfix(ObjectDB __instance)
        {
            // An empty item list leaves nothing to look up, so the patch stops here.
            if (__instance == null || __instance.m_items.Count == 0) return;

            // ----------------------------------------------------
            // 1. BANDIDOS
            // ----------------------------------------------------
            
            // Bandoleros Normales
            float banditDamage = ShogunErasPlugin._banditWeaponDamage.Value;
            // Bandit weapons take the configured number in the blunt slot; the argument order is
            // slash, blunt, fire, poison, frost.
            AplicarDano(__instance, "Bokkenband1", 0f, banditDamage, 0f, 0f, 0f);
            AplicarDano(__instance, "Bokkenband5", 0f, banditDamage, 0f, 0f, 0f);

            // Jefes Bandidos
            float banditBossDamage = ShogunErasPlugin._banditBossWeaponDamage.Value;
            AplicarDano(__instance, "Bokkenband2", 0f, banditBossDamage, 0f, 0f, 0f);
            AplicarDano(__instance, "Bokkenband3", 0f, banditBossDamage, 0f, 0f, 0f);
            AplicarDano(__instance, "Bokkenband4", 0f, banditBossDamage, 0f, 0f, 0f);

            // ----------------------------------------------------
            // 2. SAMURÁIS
            // ----------------------------------------------------

            // Samuráis Normales
            float samuraiMobDamage = ShogunErasPlugin._samuraiWeaponDamage.Value;
            // Configured values are read on each Awake run, so a changed setting applies only the
            // next time this postfix runs.
            AplicarDano(__instance, "KatanaSamurai1", samuraiMobDamage, 0f, 0f, 0f, 0f);
            AplicarDano(__instance, "KatanaSamurai2", samuraiMobDamage, 0f, 0f, 0f, 0f);
            AplicarDano(__instance, "KatanaSamurai3", samuraiMobDamage, 0f, 0f, 0f, 0f);
            AplicarDano(__instance, "KatanaSamurai4", samuraiMobDamage, 0f, 0f, 0f, 0f);
            AplicarDano(__instance, "KatanaSamurai5", samuraiMobDamage, 0f, 0f, 0f, 0f);

            // Jefe Ronin
            float ronninBossDamage = ShogunErasPlugin._roninWeaponDamage.Value;
            // Both Ronin blades add a fixed 20 frost to the configured slash.
            AplicarDano(__instance, "KatanaRonnin", ronninBossDamage, 0f, 0f, 0f, 20f);
            AplicarDano(__instance, "KatanaRonnin1", ronninBossDamage, 0f, 0f, 0f, 20f);

            // ----------------------------------------------------
            // 3. JEFES FINALES (Demos)
            // ----------------------------------------------------

            // Jefe Demonio 1 (Yukimura)
            float demonyukimuraBossDamage = ShogunErasPlugin._demonYukimuraWeaponDamage.Value;
            // Yukimura's blades get a fixed 40 fire and Kojiro's below get a fixed 40 poison, each
            // alongside the configured slash.
            AplicarDano(__instance, "Demonkatana", demonyukimuraBossDamage, 0f, 40f, 0f, 0f);
            AplicarDano(__instance, "Demonkatana1", demonyukimuraBossDamage, 0f, 40f, 0f, 0f);

            // Jefe Demonio 2 (Kojiro)
            float demonkojiroBossDamage = ShogunErasPlugin._demonKojiroWeaponDamage.Value;
            AplicarDano(__instance, "Demonkatana2", demonkojiroBossDamage, 0f, 0f, 40f, 0f);
            AplicarDano(__instance, "Demonkatana3", demonkojiroBossDamage, 0f, 0f, 40f, 0f);
        }

        // --- FUNCIÓN UNIVERSAL ---
        private static void AplicarDano(ObjectDB __instance, string nombrePrefab, float slash, float blunt, float fire, float poison, float frost)
        {
            // A name that is not found, or a prefab without an ItemDrop, is skipped silently.
            GameObject prefab = __instance.GetItemPrefab(nombrePrefab);
            if (prefab != null && prefab.TryGetComponent(out ItemDrop itemDrop))
            {
                // Creamos el bloque de daño
                HitData.DamageTypes nuevoDanio = new HitData.DamageTypes();
                // A new block starts every type at zero, so any type not set here, such as pierce
                // or lightning, ends at zero once this block replaces the old one.
                nuevoDanio.m_slash = slash;
                nuevoDanio.m_blunt = blunt;
                nuevoDanio.m_fire = fire;
                nuevoDanio.m_poison = poison;
                nuevoDanio.m_frost = frost;

                // Aplicamos el daño a la arma
                itemDrop.m_itemData.m_shared.m_damages = nuevoDanio;
            }
        }
    }
}
