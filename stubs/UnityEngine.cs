// Stand-in for the Unity engine (not rebuilt): plain objects that let the plug-in's code run.
// Nothing is rendered, there is no child hierarchy, and whoever plays the engine calls Awake.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static readonly List<Object> vivos = new List<Object>();

        public Object()
        {
            lock (vivos) vivos.Add(this);
        }

        public virtual string name { get; set; } = "";

        internal static T[] Vivos<T>()
        {
            lock (vivos) return vivos.OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> componentes = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // The component is only constructed here, unlike Unity, which also calls a
            // MonoBehaviour's Awake when AddComponent adds it to an active GameObject.
            Component componente = (Component)Activator.CreateInstance(type);
            componente.gameObject = this;
            componentes.Add(componente);
            return componente;
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>() => GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => componentes.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get => gameObject?.name;
            set => gameObject.name = value;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type);
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Reading material returns the object last set here, unlike Unity, where it gives the
        /// renderer its own copy with " (Instance)" added to the name.
        /// </summary>
        public Material material { get; set; }
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.Vivos<T>();
    }

    /// <summary>
    /// A bundle is a text file, one asset a line: "name: Type, Type". Component types make one
    /// GameObject of that name with those components; any other type makes one object of that name.
    /// Lines starting with '#' are comments.
    /// </summary>
    public class AssetBundle : Object
    {
        private readonly List<Object> assets = new List<Object>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            AssetBundle bundle = new AssetBundle();
            using StreamReader lector = new StreamReader(stream);
            string linea;
            while ((linea = lector.ReadLine()) != null)
            {
                if (linea.Trim().Length == 0 || linea.TrimStart().StartsWith("#")) continue;
                string[] partes = linea.Split(':');
                string nombre = partes[0].Trim();
                GameObject prefab = null;
                foreach (string tipoNombre in partes[1].Split(','))
                {
                    Type tipo = BuscarTipo(tipoNombre.Trim());
                    if (typeof(Component).IsAssignableFrom(tipo))
                    {
                        if (prefab == null) bundle.assets.Add(prefab = new GameObject(nombre));
                        prefab.AddComponent(tipo);
                        continue;
                    }
                    Object asset = typeof(ScriptableObject).IsAssignableFrom(tipo)
                        ? ScriptableObject.CreateInstance(tipo)
                        : (Object)Activator.CreateInstance(tipo);
                    asset.name = nombre;
                    bundle.assets.Add(asset);
                }
            }
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object =>
            assets.OfType<T>().FirstOrDefault(asset => asset.name == name);

        private static Type BuscarTipo(string nombre) =>
            AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(Tipos)
                .FirstOrDefault(tipo => tipo.FullName == nombre || tipo.Name == nombre)
            ?? throw new InvalidDataException("Unknown asset type " + nombre);

        private static IEnumerable<Type> Tipos(Assembly ensamblado)
        {
            try
            {
                return ensamblado.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(tipo => tipo != null);
            }
        }
    }
}
