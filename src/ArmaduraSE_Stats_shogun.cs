/*
 * Defines a status effect that carries flat health, stamina, eitr and armor bonuses, a life steal
 * percentage, per-type damage bonuses and a table of skill bonuses. Of these, only the skill table
 * changes game numbers here, through ModifySkillLevel. The rest are read only by GetTooltipString,
 * which adds one localized, colored line for each positive value after the base tooltip.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace ShogunEras
{
    public class ArmaduraSE_Stats_shogun : SE_Stats
    {
        [Header("Stats Base (Inyectados como Comida / Set)")]
        public float baseHealthExtra = 0f;
        public float baseStaminaExtra = 0f;
        public float baseEitrExtra = 0f;
        public float baseArmorExtra = 0f;

        [Header("Stats de Combate")]
        public float lifeStealPercent = 0f;
        /// <summary>
        /// Fractions per damage type. The tooltip shows each positive one multiplied by 100, so an
        /// m_fire of 0.15 reads as +15%.
        /// </summary>
        public HitData.DamageTypes bonusDamageModifiers = new HitData.DamageTypes();

        [Header("Habilidades Infinitas")]
        public Dictionary<Skills.SkillType, float> extraSkills = new Dictionary<Skills.SkillType, float>();

        public override void ModifySkillLevel(Skills.SkillType skill, ref float level)
        {
            // The base class adjusts the level first, so the bonus stacks on that result: a level
            // of 20 with a bonus of 5 gives 25.
            base.ModifySkillLevel(skill, ref level);
            if (this.extraSkills.TryGetValue(skill, out float bonus))
            {
                level += bonus;
            }
        }

        // ================= TOOLTIP DINÁMICO =================
        public override string GetTooltipString()
        {
            // 1. Texto base del efecto
            string baseTooltip = base.GetTooltipString() ?? string.Empty;
            StringBuilder sb = new StringBuilder(baseTooltip);

            // 2. Asegurar un salto de línea limpio antes de nuestros bonos
            if (sb.Length > 0 && sb[sb.Length - 1] != '\n')
            {
                // Each bonus line below starts with its own newline, so this extra one leaves a
                // blank line between the base text and the bonuses. With empty base text nothing
                // is added here, and the first bonus line then begins with a newline that the
                // final trim does not remove.
                sb.Append("\n");
            }

            // 3. Inyectar nuestros bonos traducidos de forma segura
            if (this.baseHealthExtra > 0f)
                sb.Append(string.Format("\n{0}: <color=red>+{1}</color>", Localization.instance.Localize("$se_health_extra"), this.baseHealthExtra));

            // As with health above, a value of zero or below adds no line.
            if (this.baseStaminaExtra > 0f)
                sb.Append(string.Format("\n{0}: <color=orange>+{1}</color>", Localization.instance.Localize("$se_stamina_extra"), this.baseStaminaExtra));

            if (this.baseEitrExtra > 0f)
                sb.Append(string.Format("\n{0}: <color=#8A8AFF>+{1}</color>", Localization.instance.Localize("$se_eitr_extra"), this.baseEitrExtra));

            if (this.baseArmorExtra > 0f)
                sb.Append(string.Format("\n{0}: <color=orange>+{1}</color>", Localization.instance.Localize("$se_armor_extra"), this.baseArmorExtra));

            if (this.lifeStealPercent > 0f)
                sb.Append(string.Format("\n{0}: <color=orange>+{1}%</color>", Localization.instance.Localize("$se_lifesteal"), this.lifeStealPercent));

            // Daños Elementales
            if (this.bonusDamageModifiers.m_fire > 0f) sb.Append(string.Format("\n{0}: <color=orange>+{1}%</color>", Localization.instance.Localize("$se_fire_damage"), this.bonusDamageModifiers.m_fire * 100f));
            if (this.bonusDamageModifiers.m_frost > 0f) sb.Append(string.Format("\n{0}: <color=orange>+{1}%</color>", Localization.instance.Localize("$se_frost_damage"), this.bonusDamageModifiers.m_frost * 100f));
            if (this.bonusDamageModifiers.m_lightning > 0f) sb.Append(string.Format("\n{0}: <color=orange>+{1}%</color>", Localization.instance.Localize("$se_lightning_damage"), this.bonusDamageModifiers.m_lightning * 100f));
            if (this.bonusDamageModifiers.m_poison > 0f) sb.Append(string.Format("\n{0}: <color=orange>+{1}%</color>", Localization.instance.Localize("$se_poison_damage"), this.bonusDamageModifiers.m_poison * 100f));
            if (this.bonusDamageModifiers.m_spirit > 0f) sb.Append(string.Format("\n{0}: <color=orange>+{1}%</color>", Localization.instance.Localize("$se_spirit_damage"), this.bonusDamageModifiers.m_spirit * 100f));

            // Daños Físicos
            if (this.bonusDamageModifiers.m_blunt > 0f) sb.Append(string.Format("\n{0}: <color=orange>+{1}%</color>", Localization.instance.Localize("$se_blunt_damage"), this.bonusDamageModifiers.m_blunt * 100f));
            if (this.bonusDamageModifiers.m_slash > 0f) sb.Append(string.Format("\n{0}: <color=orange>+{1}%</color>", Localization.instance.Localize("$se_slash_damage"), this.bonusDamageModifiers.m_slash * 100f));
            if (this.bonusDamageModifiers.m_pierce > 0f) sb.Append(string.Format("\n{0}: <color=orange>+{1}%</color>", Localization.instance.Localize("$se_pierce_damage"), this.bonusDamageModifiers.m_pierce * 100f));

            // 4. Stats avanzados (Habilidades)
            foreach (KeyValuePair<Skills.SkillType, float> kvp in this.extraSkills)
            {
                // The key is built from the enum name in lower case, so Skills.SkillType.Swords
                // looks up $skill_swords; lines follow the dictionary's enumeration order.
                string skillName = Localization.instance.Localize("$skill_" + kvp.Key.ToString().ToLower());
                sb.Append(string.Format("\n{0}: <color=orange>+{1}</color>", skillName, kvp.Value));
            }

            // Only trailing newlines are trimmed: with no positive bonuses and base text "Armor",
            // the added newline is removed and "Armor" comes back unchanged.
            return sb.ToString().TrimEnd('\n');
        }
    }
}
