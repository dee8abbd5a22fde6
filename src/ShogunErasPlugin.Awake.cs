/*
 * Sets up the plug-in when it wakes. Each setting is bound to the config file through config(),
 * which tags its description and registers it with ServerSync as synchronized. Then the Harmony
 * patches are applied, the creatures are registered, and EffectRegister's static fields are filled
 * with set-bonus effects from the bundle. Last, a FileSystemWatcher reloads the file whenever it
 * changes on disk.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System;
using System.IO;
using System.Reflection;
using ServerSync;
using UnityEngine;

namespace ShogunEras
{
	public partial class ShogunErasPlugin
	{
		public enum Toggle
		{
			On = 1,
			Off = 0
		}

		/// <summary>
		/// Kept here so the watcher lives as long as the plugin.
		/// </summary>
		private FileSystemWatcher _configWatcher;

		/// <summary>
		/// The steps run in a fixed order: settings, then patches, then creatures, then effects,
		/// then the watcher.
		/// </summary>
		private void Awake()
		{
			// This entry is bound first and given to ServerSync as the locking entry, the one
			// setting that decides whether clients may change the rest.
			_serverConfigLocked = config("1 - General", "Lock Configuration", Toggle.On, "If on, only server admins can change the configuration.");
			ConfigSync.AddLockingConfigEntry(_serverConfigLocked);

			_banditHealth = config("2 - Bandit", "Health", 120f, "Health of the bandit.");
			_banditSpeed = config("2 - Bandit", "Speed", 7f, "Speed of the bandit.");
			_banditWeaponDamage = config("2 - Bandit", "Weapon Damage", 15f, "Blunt damage of the bandit's weapons.");
			_banditBossHealth = config("3 - Bandit Boss", "Health", 600f, "Health of the bandit boss.");
			_banditBossSpeed = config("3 - Bandit Boss", "Speed", 7f, "Speed of the bandit boss.");
			_banditBossWeaponDamage = config("3 - Bandit Boss", "Weapon Damage", 35f, "Blunt damage of the bandit boss's weapons.");
			_samuraiHealth = config("4 - Samurai", "Health", 400f, "Health of the samurai.");
			_samuraiSpeed = config("4 - Samurai", "Speed", 8f, "Speed of the samurai.");
			_samuraiWeaponDamage = config("4 - Samurai", "Weapon Damage", 70f, "Slash damage of the samurai's katanas.");
			_roninBossHealth = config("5 - Ronin Boss", "Health", 2500f, "Health of the Ronin boss.");
			_roninBossSpeed = config("5 - Ronin Boss", "Speed", 8f, "Speed of the Ronin boss.");
			_roninWeaponDamage = config("5 - Ronin Boss", "Weapon Damage", 110f, "Slash damage of the Ronin boss's katanas.");
			_demonYukimuraHealth = config("6 - Demon Yukimura", "Health", 5000f, "Health of Demon Yukimura.");
			_demonYukimuraSpeed = config("6 - Demon Yukimura", "Speed", 8f, "Speed of Demon Yukimura.");
			_demonYukimuraWeaponDamage = config("6 - Demon Yukimura", "Weapon Damage", 130f, "Slash damage of Demon Yukimura's katanas.");
			_demonKojiroHealth = config("7 - Demon Kojiro", "Health", 5000f, "Health of Demon Kojiro.");
			_demonKojiroSpeed = config("7 - Demon Kojiro", "Speed", 8f, "Speed of Demon Kojiro.");
			_demonKojiroWeaponDamage = config("7 - Demon Kojiro", "Weapon Damage", 130f, "Slash damage of Demon Kojiro's katanas.");

			// The patches go first: the creatures' Localize() sets up Localization, and the
			// tooltip words are added as it does.
			new Harmony(ModGUID).PatchAll(Assembly.GetExecutingAssembly());
			EnemigosJaponeses.Register();
			// Each set bonus is the effect of its field's name in the bundle the creatures loaded.
			AssetBundle bundle = CreatureManager.PrefabManager.RegisterAssetBundle("shogunerareborn");
			// Every public static field of EffectRegister is filled by reflection, so a new field
			// needs an ArmaduraSE_Stats_shogun asset of exactly the same name in the bundle; if
			// there is none, the field is left null.
			foreach (FieldInfo campo in typeof(EffectRegister).GetFields(BindingFlags.Public | BindingFlags.Static))
				campo.SetValue(null, bundle.LoadAsset<ArmaduraSE_Stats_shogun>(campo.Name));
			// Started only after every entry is bound, so no change event can arrive while entries
			// are still being created.
			VigilarConfig();
		}

		/// <summary>
		/// Reloads the settings when the file changes; weapon damage follows from the next
		/// ObjectDB.Awake, creature health and speed stay as built.
		/// </summary>
		private void VigilarConfig()
		{
			// Watches only the one file named ConfigFileName inside the config folder.
			_configWatcher = new FileSystemWatcher(Paths.ConfigPath, ConfigFileName);
			_configWatcher.Changed += RecargarConfig;
			_configWatcher.Created += RecargarConfig;
			_configWatcher.Renamed += RecargarConfig;
			// Events come on thread-pool threads, so RecargarConfig runs off the main thread.
			_configWatcher.EnableRaisingEvents = true;
		}

		private void RecargarConfig(object sender, FileSystemEventArgs e)
		{
			// A Renamed event also fires when the file is moved away, and Changed can fire while
			// it is being replaced; with no file, nothing is read.
			if (!File.Exists(ConfigFileFullPath)) return;
			try
			{
				// Reading can fail while another program still holds the file open; the error is
				// logged instead of thrown on the watcher's thread, and a later change event
				// reloads again.
				Config.Reload();
			}
			catch (Exception ex)
			{
				ShogunErasLogger.LogError($"Could not reload {ConfigFileName}: {ex.Message}");
			}
		}

		/// <summary>
		/// Every setting bound here gets " [Synced with Server]" added to its description and is
		/// marked as synchronized, so they all follow the server. It returns the plain BepInEx
		/// entry, which callers read through Value.
		/// </summary>
		private ConfigEntry<T> config<T>(string group, string name, T value, string description)
		{
			ConfigEntry<T> entry = Config.Bind(group, name, value, new ConfigDescription(description + " [Synced with Server]"));
			ConfigSync.AddConfigEntry(entry).SynchronizedConfig = true;
			return entry;
		}
	}
}
