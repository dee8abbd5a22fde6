using UnityEngine;

namespace ShogunEras
{
    /// <summary>
    /// Gives a status effect with no icon the Sprite of its name from the "shogunerareborn" bundle.
    /// </summary>
    internal static class StatusEffectIconLoader
    {
        public static void EnsureIcon(StatusEffect efecto)
        {
            if (efecto.m_icon == null)
                efecto.m_icon = CreatureManager.PrefabManager.RegisterAssetBundle("shogunerareborn").LoadAsset<Sprite>(efecto.name);
        }
    }
}
