/*
 * Holds the identity and shared state of a BepInEx plugin: its name, version and GUID constants,
 * the path of its config file, a named log source, and a ServerSync ConfigSync object. It also
 * declares config entry fields for enemy health, speed and weapon damage.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using System;
using System.IO;
using System.ComponentModel;
using BepInEx.Bootstrap;
using System.Reflection.Emit;
using UnityEngine;
using ShogunEras.Patches;
using ServerSync;
using Object = UnityEngine.Object;

namespace ShogunEras
{
	[BepInPlugin(ModGUID, ModName, ModVersion)]
	public partial class ShogunErasPlugin : BaseUnityPlugin
	{
		internal const string ModName = "ShogunEras";
		internal const string ModVersion = "1.0.7";
		internal const string Author = "Valralia";
		/// <summary>
		/// Joins author and mod name with a dot, giving "Valralia.ShogunEras"; the config file name
		/// and the ConfigSync id both build on it.
		/// </summary>
		private const string ModGUID = Author + "." + ModName;
		private static string ConfigFileName = ModGUID + ".cfg";
		/// <summary>
		/// Gives BepInEx's config directory, a path separator, then "Valralia.ShogunEras.cfg".
		/// </summary>
		private static string ConfigFileFullPath = Paths.ConfigPath + Path.DirectorySeparatorChar + ConfigFileName;
		internal static string ConnectionError = "";
		public static readonly ManualLogSource ShogunErasLogger =
			BepInEx.Logging.Logger.CreateLogSource(ModName);

		/// <summary>
		/// Both the current and the minimum required version are ModVersion, so ServerSync treats
		/// any version below 1.0.7 as too old.
		/// </summary>
		private static readonly ConfigSync ConfigSync = new(ModGUID)
		{
			DisplayName = ModName, CurrentVersion = ModVersion, MinimumRequiredVersion = ModVersion
		};

		private static ConfigEntry<Toggle> _serverConfigLocked = null!;


		private static ConfigEntry<Toggle> _recipeIsActiveConfig = null!;

		/// <summary>
		/// Each entry starts as null behind the null-forgiving operator and must be assigned before
		/// it is read.
		/// </summary>
		public static ConfigEntry<float> _banditHealth = null!;
		public static ConfigEntry<float> _banditSpeed = null!;
		public static ConfigEntry<float> _samuraiHealth = null!;
		public static ConfigEntry<float> _samuraiSpeed = null!;
		public static ConfigEntry<float> _roninBossHealth = null!;
		public static ConfigEntry<float> _roninBossSpeed = null!;
		public static ConfigEntry<float> _demonYukimuraHealth = null!;
		public static ConfigEntry<float> _demonYukimuraSpeed = null!;
		public static ConfigEntry<float> _demonKojiroHealth = null!;
		public static ConfigEntry<float> _demonKojiroSpeed = null!;
		public static ConfigEntry<float> _banditWeaponDamage = null!;
		public static ConfigEntry<float> _samuraiWeaponDamage = null!;
		public static ConfigEntry<float> _roninWeaponDamage = null!;
		public static ConfigEntry<float> _demonYukimuraWeaponDamage = null!;
		public static ConfigEntry<float> _demonKojiroWeaponDamage = null!;
		public static ConfigEntry<float> _banditBossHealth = null!;
		public static ConfigEntry<float> _banditBossSpeed = null!;
		public static ConfigEntry<float> _banditBossWeaponDamage = null!;
	}
}
