using System;
using System.IO;
using BepInEx;
using BepInEx.Bootstrap;
using UnityEngine;
using Xunit;

// The tests share the game's statics, so they don't run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShogunEras.Tests
{
    /// <summary>
    /// Starts the plug-in once, as Chainloader does, with its settings in a temporary folder.
    /// </summary>
    public class Juego
    {
        public readonly BaseUnityPlugin Plugin;

        public Juego()
        {
            Paths.ConfigPath = Path.Combine(Path.GetTempPath(), "ShogunEras.Tests", Guid.NewGuid().ToString("N"));
            Plugin = Chainloader.Start(typeof(ShogunErasPlugin).Assembly)[0];
        }

        public static ObjectDB NuevoObjectDB(params string[] items)
        {
            ObjectDB db = new GameObject("ObjectDB").AddComponent<ObjectDB>();
            foreach (string nombre in items)
            {
                GameObject item = new GameObject(nombre);
                item.AddComponent<ItemDrop>();
                db.m_items.Add(item);
            }
            return db;
        }
    }

    [CollectionDefinition("Juego")]
    public class JuegoCollection : ICollectionFixture<Juego>
    {
    }
}
