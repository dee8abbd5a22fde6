using System;
using System.Reflection;
using HarmonyLib;
using UnityEngine;


namespace ShogunEras
{
    /// <summary>
    /// One class holds two patches: one registers the hair prefabs in ObjectDB, the other in
    /// ZNetScene.
    /// </summary>
    [HarmonyPatch]

    internal class Peinadosbarbas
    {
        // ==============================================================
        // 🔥 INYECCIÓN PARA LA BASE DE DATOS VIRTUAL (VIS EQUIPMENT)
        // ==============================================================
        // Stacked [HarmonyPatch] attributes merge into one target, so CopyOtherDB gets its own postfix.
        [HarmonyPatch(typeof(ObjectDB), nameof(ObjectDB.CopyOtherDB))]
        [HarmonyPostfix]
        public static void InyectarPeinadosCopia(ObjectDB __instance) => InyectarPeinadosDB(__instance);

        [HarmonyPatch(typeof(ObjectDB), nameof(ObjectDB.Awake))]
        [HarmonyPostfix]
        public static void InyectarPeinadosDB(ObjectDB __instance)
        {
            // The same empty-database guard as the weapon patch; the hair lookups need a filled
            // m_items.
            if (__instance == null || __instance.m_items.Count == 0) return;

            // 1. Buscamos los Prefabs reales
            ItemDrop[] todosLosItems = UnityEngine.Resources.FindObjectsOfTypeAll<ItemDrop>();
            Material materialLimpio = null;

            // 2. Buscamos el material limpio del peinado original para busteo
            GameObject peinadoBase = __instance.GetItemPrefab("Hair3");
            if (peinadoBase != null)
            {
                materialLimpio = peinadoBase.GetComponentInChildren<Renderer>()?.material;
            }

            foreach (ItemDrop item in todosLosItems)
            {
                // Removing "(Clone)" makes an instance name equal its prefab name, so hashes and
                // name checks match.
                string nombreLimpio = item.gameObject.name.Replace("(Clone)", "").Trim();

                // Only the mod's hairs, whose names also contain "Shopelo", as on the network side.
                if (nombreLimpio.StartsWith("Hair", StringComparison.OrdinalIgnoreCase) && nombreLimpio.Contains("Shopelo"))
                {
                    // 🔥 MOTOR MATEMÁTICO: Calculamos el número que el juego le asigna automáticamente a este nombre
                    int stableHash = nombreLimpio.GetStableHashCode();

                    // Buscamos por número o por nombre en la base de datos
                    bool existeLogico = __instance.GetItemPrefab(stableHash) != null;
                    // If the hash lookup misses, it falls back to a linear scan by name so a
                    // prefab is never added twice.
                    if (!existeLogico)
                    {
                        foreach (GameObject prefabEnBDD in __instance.m_items)
                        {
                            if (prefabEnBDD != null && prefabEnBDD.name.Replace("(Clone)", "").Trim() == nombreLimpio)
                            {
                                existeLogico = true;
                                break;
                            }
                        }
                    }

                    // 🔥 Si no existe, se lo metemos con cuchillo y tenedor
                    if (!existeLogico)
                    {
                        // Adding to m_items alone does not make the prefab findable by hash, so
                        // the hash map is updated below.
                        __instance.m_items.Add(item.gameObject);

                        // Registro por REFLEXIÓN en el diccionario de hashes
                        try
                        {
                            // m_itemByHash is private, so reflection is needed; any failure is
                            // ignored and the item stays only in m_items.
                            FieldInfo mapField = typeof(ObjectDB).GetField("m_itemByHash", BindingFlags.NonPublic | BindingFlags.Instance);
                            var hashDict = (System.Collections.Generic.Dictionary<int, GameObject>)mapField.GetValue(__instance);

                            if (!hashDict.ContainsKey(stableHash))
                            {
                                hashDict.Add(stableHash, item.gameObject);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // 🔥 BUSTEO DE MATERIAL EN TIEMPO DE EJECUCIÓN
                    if (materialLimpio != null)
                    {
                        // Every renderer of the mod's hair gets the Hair3 material; reading
                        // .material creates a per-instance copy.
                        Renderer[] renderers = item.gameObject.GetComponentsInChildren<Renderer>();
                        foreach (Renderer r in renderers)
                        {
                            r.material = materialLimpio;
                        }
                    }
                }
            }
        }

        // ==============================================================
        // 🔥 INYECCIÓN PARA EL REGISTRO DE RED (MODO SUPERVIVENCIA)
        // ==============================================================
        [HarmonyPostfix]
        [HarmonyPatch(typeof(ZNetScene), nameof(ZNetScene.Awake))]
        public static void InyectarEnZNet(ZNetScene __instance)
        {
            if (__instance == null) return;

            ItemDrop[] todosLosItems = UnityEngine.Resources.FindObjectsOfTypeAll<ItemDrop>();

            foreach (ItemDrop item in todosLosItems)
            {
                string nombreLimpio = item.gameObject.name.Replace("(Clone)", "").Trim();

                // The network side only registers hairs whose names also contain "Shopelo".
                if (nombreLimpio.StartsWith("Hair", StringComparison.OrdinalIgnoreCase) && nombreLimpio.Contains("Shopelo"))
                {
                    int stableHash = nombreLimpio.GetStableHashCode();

                    // Inyectamos el seguro espejo en el escenario
                    if (!__instance.m_namedPrefabs.ContainsKey(stableHash))
                    {
                        // m_prefabs is checked on its own, because a prefab can be in the list
                        // without being in the hash map.
                        if (!__instance.m_prefabs.Contains(item.gameObject))
                        {
                            __instance.m_prefabs.Add(item.gameObject);
                        }
                        __instance.m_namedPrefabs[stableHash] = item.gameObject;
                    }
                }
            }
        }
    }
}
