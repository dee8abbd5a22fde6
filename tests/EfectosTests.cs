/*
 * Checks that the mod's status effects are each present exactly once in an ObjectDB after Awake
 * and in one filled through CopyOtherDB. Each effect's name must match one public static field of
 * EffectRegister, and its icon must carry the same name. It then checks that an effect instance
 * left without a name is not added when registration runs again.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace ShogunEras.Tests
{
    [Collection("Juego")]
    public class EfectosTests
    {
        [Fact]
        public void SetBonuses_StandOnceWithTheirIcons_InAWokenAndACopiedObjectDB_AnUnnamedOneIsNotAdded()
        {
            ObjectDB db = Juego.NuevoObjectDB("Hair3");
            db.Awake();
            ObjectDB copia = Juego.NuevoObjectDB();
            copia.CopyOtherDB(db);

            // Comparing sorted sequences fails on a missing, extra or duplicated effect as well as
            // on a wrong name.
            string[] campos = typeof(EffectRegister).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => f.Name).OrderBy(n => n).ToArray();
            Assert.Equal(30, campos.Length);
            foreach (ObjectDB objectDB in new[] { db, copia })
            {
                Assert.Equal(campos, objectDB.m_StatusEffects.Select(e => e.name).OrderBy(n => n));
                // The null-conditional turns a missing icon into a null name, so that case fails
                // the assertion instead of throwing.
                Assert.All(objectDB.m_StatusEffects, e => Assert.Equal(e.name, e.m_icon?.name));
            }

            ArmaduraSE_Stats_shogun sinNombre = ScriptableObject.CreateInstance<ArmaduraSE_Stats_shogun>();
            ArmaduraSE_Stats_shogun capa = EffectRegister.minkoCapeBonus;
            // The static is swapped only for the call and restored in finally, because the
            // collection shares statics across tests.
            EffectRegister.minkoCapeBonus = sinNombre;
            try
            {
                EffectRegister.RegisterCustomEffects(copia);
            }
            finally
            {
                EffectRegister.minkoCapeBonus = capa;
            }
            Assert.DoesNotContain(sinNombre, copia.m_StatusEffects);
        }
    }
}
