/*
 * Adds a fixed set of custom status effects to the item database whenever it wakes or copies
 * another database. Both Harmony postfixes call RegisterCustomEffects, which hands each of the
 * thirty static effect fields to Inyectar. Inyectar skips any effect that is null or unnamed,
 * calls StatusEffectIconLoader.EnsureIcon on the rest and appends each to the status effect list
 * unless that object is already there. The fields are shared static state, so an effect not yet
 * assigned when a hook runs is left out of that database.
 */
using HarmonyLib;
using System;

namespace ShogunEras
{
    [HarmonyPatch(typeof(ObjectDB), "Awake")]
    internal static class ObjectDBAwakePatch
    {
        private static void Postfix(ObjectDB __instance)
        {
            EffectRegister.RegisterCustomEffects(__instance);
        }
    }

    /// <summary>
    /// Runs after a database copy so the copy also carries the effects; the Contains check in
    /// Inyectar stops a second pass from adding duplicates.
    /// </summary>
    [HarmonyPatch(typeof(ObjectDB), "CopyOtherDB")]
    internal static class ObjectDBCopyOtherDBPatch
    {
        private static void Postfix(ObjectDB __instance)
        {
            EffectRegister.RegisterCustomEffects(__instance);
        }
    }

    internal static class EffectRegister
    {
        /// <summary>
        /// Null until assigned outside this class. A null field is skipped without error when the
        /// hooks run.
        /// </summary>
        public static ArmaduraSE_Stats_shogun roninSetBonus;
        public static ArmaduraSE_Stats_shogun bushiSetBonus;
        public static ArmaduraSE_Stats_shogun ironOniSetBonus;
        public static ArmaduraSE_Stats_shogun tenguSetBonus;
        public static ArmaduraSE_Stats_shogun sunSetBonus;
        public static ArmaduraSE_Stats_shogun oboroSetBonus;
        public static ArmaduraSE_Stats_shogun emberShogunSetBonus;
        public static ArmaduraSE_Stats_shogun ashMasterSetBonus;
        public static ArmaduraSE_Stats_shogun stealthTier1Bonus;
        public static ArmaduraSE_Stats_shogun stealthTier2Bonus;
        public static ArmaduraSE_Stats_shogun stealthTier3Bonus;
        public static ArmaduraSE_Stats_shogun stealthAshlandsBonus;
        public static ArmaduraSE_Stats_shogun magicMistlandsBonus;
        public static ArmaduraSE_Stats_shogun magicAshlandsBonus;
        public static ArmaduraSE_Stats_shogun hatWandererBonus;
        public static ArmaduraSE_Stats_shogun hatWarriorBonus;
        public static ArmaduraSE_Stats_shogun hatStagBonus;
        public static ArmaduraSE_Stats_shogun hatMountainBonus;
        public static ArmaduraSE_Stats_shogun hatTenguBonus;
        public static ArmaduraSE_Stats_shogun beltSimpleBonus;
        public static ArmaduraSE_Stats_shogun beltUtilityBonus;
        public static ArmaduraSE_Stats_shogun beltWarBonus;
        public static ArmaduraSE_Stats_shogun sashimono1Bonus;
        public static ArmaduraSE_Stats_shogun sashimono2Bonus;
        public static ArmaduraSE_Stats_shogun sashimono3Bonus;
        public static ArmaduraSE_Stats_shogun sashimono4Bonus;
        public static ArmaduraSE_Stats_shogun sashimono5Bonus;
        public static ArmaduraSE_Stats_shogun sashimono6Bonus;
        public static ArmaduraSE_Stats_shogun sashimono7Bonus;
        public static ArmaduraSE_Stats_shogun minkoCapeBonus;

        public static void RegisterCustomEffects(ObjectDB db)
        {
            // A database without a status effect list is left untouched.
            if (db == null || db.m_StatusEffects == null)
                return;

            Inyectar(db, roninSetBonus);
            Inyectar(db, bushiSetBonus);
            Inyectar(db, ironOniSetBonus);
            Inyectar(db, tenguSetBonus);
            Inyectar(db, sunSetBonus);
            Inyectar(db, oboroSetBonus);
            Inyectar(db, emberShogunSetBonus);
            Inyectar(db, ashMasterSetBonus);
            Inyectar(db, stealthTier1Bonus);
            Inyectar(db, stealthTier2Bonus);
            Inyectar(db, stealthTier3Bonus);
            Inyectar(db, stealthAshlandsBonus);
            Inyectar(db, magicMistlandsBonus);
            Inyectar(db, magicAshlandsBonus);
            Inyectar(db, hatWandererBonus);
            Inyectar(db, hatWarriorBonus);
            Inyectar(db, hatStagBonus);
            Inyectar(db, hatMountainBonus);
            Inyectar(db, hatTenguBonus);
            Inyectar(db, beltSimpleBonus);
            Inyectar(db, beltUtilityBonus);
            Inyectar(db, beltWarBonus);
            Inyectar(db, sashimono1Bonus);
            Inyectar(db, sashimono2Bonus);
            Inyectar(db, sashimono3Bonus);
            Inyectar(db, sashimono4Bonus);
            Inyectar(db, sashimono5Bonus);
            Inyectar(db, sashimono6Bonus);
            Inyectar(db, sashimono7Bonus);
            Inyectar(db, minkoCapeBonus);
        }

        private static void Inyectar(ObjectDB db, ArmaduraSE_Stats_shogun efecto)
        {
            // An effect with an empty name is skipped just like a null one.
            if (efecto == null || String.IsNullOrEmpty(efecto.name))
                return;

            // Called before the membership check, so it runs on every pass, even for an effect
            // that is already in the list.
            StatusEffectIconLoader.EnsureIcon(efecto);

            // Checks for this exact effect object, not its name, so a different object with the
            // same name would still be appended.
            if (!db.m_StatusEffects.Contains(efecto))
            {
                db.m_StatusEffects.Add(efecto);
            }
        }
    }
}
