// Stand-in for the engine's scene loading of references: every serialized reference a script leaves unset gets a blank object, as the scene's art would give it.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneFiller
    {
        /// <summary>Fills the unset engine-object fields of every script under root: an engine component on a new child named after the field, or a blank asset; a renderer with no material gets blank ones. The game's own scripts are left to the scene.</summary>
        public static void fill(GameObject root)
        {
            foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
                for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        bool serialized = (f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0) || f.IsDefined(typeof(SerializeField));
                        if (!serialized || f.IsInitOnly || !typeof(Object).IsAssignableFrom(f.FieldType) || (Object)f.GetValue(mb) != null) continue;
                        f.SetValue(mb, blank(f.FieldType, f.Name, mb.transform));
                    }
            foreach (Renderer r in root.GetComponentsInChildren<Renderer>(true))
                if (r.sharedMaterial == null) r.sharedMaterials = new[] { (Material)blank(typeof(Material), r.name, null), (Material)blank(typeof(Material), r.name + "Face", null) };
        }

        public static Object blank(Type type, string name, Transform parent)
        {
            if (type.Assembly != typeof(Object).Assembly || type.IsAbstract) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(parent, false);
                if (type == typeof(GameObject)) return go;
                if (type == typeof(Transform) || type == typeof(Component)) return go.transform;
                return go.GetComponent(type) ?? go.AddComponent(type);
            }
            if (type != typeof(Material) && type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object asset = type == typeof(Material) ? new Material((Shader)null) : (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
    }
}
