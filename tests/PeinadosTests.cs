/*
 * Checks that the hairs HairShopelo1 and HairShopelo2 are added exactly once to ObjectDB and
 * ZNetScene, even when Awake runs twice. It also checks that each hair can be found through its
 * stable-hash lookup. Peinado builds a bare item with an ItemDrop and a Renderer whose material is
 * named after the object, so materials can be compared by identity.
 */
using UnityEngine;
using Xunit;

namespace ShogunEras.Tests
{
    [Collection("Juego")]
    public class PeinadosTests
    {
        private static readonly string[] peinados = { "HairShopelo1", "HairShopelo2" };

        private static GameObject Peinado(string nombre)
        {
            GameObject pelo = new GameObject(nombre);
            pelo.AddComponent<ItemDrop>();
            pelo.AddComponent<Renderer>().material = new Material { name = nombre };
            return pelo;
        }

        [Fact]
        public void ObjectDB_GetsTheModHairsOnce_AlsoWhenCopied_WithHair3sMaterial_WhileVanillaHairKeepsItsOwn()
        {
            // Hair3's material is the one both mod hairs are expected to share, while Hair5 is a
            // control whose material instance must stay unchanged.
            GameObject hair3 = Peinado("Hair3"), hair5 = Peinado("Hair5");
            Material material5 = hair5.GetComponent<Renderer>().material;
            ObjectDB despierto = Juego.NuevoObjectDB();
            despierto.m_items.AddRange(new[] { hair3, hair5 });
            // vanilla is never woken, so copia receives the hairs through the CopyOtherDB path
            // alone.
            ObjectDB vanilla = Juego.NuevoObjectDB();
            vanilla.m_items.AddRange(new[] { hair3, hair5 });
            despierto.Awake();
            // A second Awake must not add the hairs again, which Assert.Single below enforces.
            despierto.Awake();
            ObjectDB copia = Juego.NuevoObjectDB();
            copia.CopyOtherDB(vanilla);

            foreach (ObjectDB db in new[] { despierto, copia })
                foreach (string nombre in peinados)
                {
                    GameObject pelo = Assert.Single(db.m_items, i => i.name == nombre);
                    // The hash lookup must return the same object as the list, so the two stay in
                    // step.
                    Assert.Same(pelo, db.GetItemPrefab(nombre.GetStableHashCode()));
                    Assert.Same(hair3.GetComponent<Renderer>().material, pelo.GetComponent<Renderer>().material);
                }
            Assert.Same(material5, hair5.GetComponent<Renderer>().material);
        }

        [Fact]
        public void ZNetScene_GetsTheModHairsOnce_AndNoVanillaHair()
        {
            // Hair5 exists in the scene but is never handed to ZNetScene, and the last two
            // assertions require that it is not pulled in.
            Peinado("Hair5");
            ZNetScene escena = new GameObject("ZNetScene").AddComponent<ZNetScene>();
            escena.Awake();
            escena.Awake();

            foreach (string nombre in peinados)
            {
                GameObject pelo = Assert.Single(escena.m_prefabs, p => p.name == nombre);
                Assert.Same(pelo, escena.m_namedPrefabs[nombre.GetStableHashCode()]);
            }
            Assert.DoesNotContain(escena.m_prefabs, p => p.name == "Hair5");
            Assert.DoesNotContain(escena.m_namedPrefabs.Values, p => p.name == "Hair5");
        }
    }
}
