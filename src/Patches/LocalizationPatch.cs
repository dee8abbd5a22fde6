/*
 * Adds English words for thirteen tooltip keys to Localization through a Harmony postfix on
 * SetupLanguage, which the plug-in's PatchAll applies, so the words are added again each time a
 * language is set up.
 */
using HarmonyLib;

namespace ShogunEras.Patches
{
    /// <summary>
    /// Adds the English words for the keys that ArmaduraSE_Stats_shogun's tooltip localizes.
    /// </summary>
    [HarmonyPatch(typeof(Localization), nameof(Localization.SetupLanguage))]
    internal static class LocalizationSetupLanguagePatch
    {
        /// <summary>
        /// As a postfix it runs after SetupLanguage on the same instance, so these entries go on
        /// top of whatever that call set up, and they stay English whatever language was selected.
        /// </summary>
        private static void Postfix(Localization __instance)
        {
            __instance.AddWord("se_health_extra", "Health");
            __instance.AddWord("se_stamina_extra", "Stamina");
            __instance.AddWord("se_eitr_extra", "Eitr");
            __instance.AddWord("se_armor_extra", "Armor");
            __instance.AddWord("se_lifesteal", "Life steal");
            __instance.AddWord("se_fire_damage", "Fire damage");
            __instance.AddWord("se_frost_damage", "Frost damage");
            __instance.AddWord("se_lightning_damage", "Lightning damage");
            __instance.AddWord("se_poison_damage", "Poison damage");
            __instance.AddWord("se_spirit_damage", "Spirit damage");
            __instance.AddWord("se_blunt_damage", "Blunt damage");
            __instance.AddWord("se_slash_damage", "Slash damage");
            __instance.AddWord("se_pierce_damage", "Pierce damage");
        }
    }
}
