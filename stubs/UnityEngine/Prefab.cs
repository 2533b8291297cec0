// Stand-in for the Unity engine: prefabs. A .prefab file here is plain JSON:
// {"name":"X","active":true,
//  "components":[{"type":"UnityEngine.UI.Text","fields":{"text":"..."}}],
//  "children":[ ...same shape... ]}
// "type" is a full type name; fields and properties are set by name. A value may be an array, a
// colour {"r","g","b","a"} or a reference {"ref":"path/from/root","type":"Component.Type"}
// (without "type" the game object itself). Instantiate builds a fresh copy,
// sets every value, then wakes the copy (Awake, OnEnable) as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal sealed class Prefab
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        JsonElement m_Root;

        internal static GameObject Load(string name, byte[] json)
        {
            var prefab = new Prefab { m_Root = JsonDocument.Parse(json).RootElement.Clone() };
            return new GameObject(name, true) { m_Prefab = prefab };
        }

        /// <summary>
        /// Unity's Instantiate copies any object, but this stub throws unless the object was loaded
        /// from a .prefab file.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            var source = original as GameObject;
            if (source == null || source.m_Prefab == null)
                throw new NotSupportedException("The stand-in instantiates prefabs only: " + original);
            var pending = new List<(Component, JsonElement)>();
            var root = source.m_Prefab.Build(source.m_Prefab.m_Root, source.name + "(Clone)", null, pending);
            foreach (var (component, fields) in pending)
                foreach (var field in fields.EnumerateObject()) SetMember(component, field.Name, field.Value, root);
            if (root.activeInHierarchy) EngineLoop.Activate(root);
            return root;
        }

        GameObject Build(JsonElement node, string name, Transform parent, List<(Component, JsonElement)> pending)
        {
            if (node.TryGetProperty("name", out var n) && parent != null) name = n.GetString();
            var go = new GameObject(name);
            if (node.TryGetProperty("active", out var active)) go.m_ActiveSelf = active.GetBoolean();
            if (parent != null)
            {
                EngineLoop.SetRoot(go, false);
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            if (node.TryGetProperty("components", out var components))
            {
                foreach (var entry in components.EnumerateArray())
                {
                    var component = go.AddComponentInternal(FindType(entry.GetProperty("type").GetString()));
                    if (entry.TryGetProperty("fields", out var fields)) pending.Add((component, fields));
                }
            }
            if (node.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, "GameObject", go.transform, pending);
            return go;
        }

        static Type FindType(string fullName)
        {
            if (s_Types.TryGetValue(fullName, out var type)) return type;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                if ((type = assembly.GetType(fullName)) != null) break;
            // A referenced library that nothing has touched yet is not loaded: look there too.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var reference in assembly.GetReferencedAssemblies())
                    if (type == null) type = Assembly.Load(reference).GetType(fullName);
            if (type == null) throw new TypeLoadException("Prefab component type not found: " + fullName);
            return s_Types[fullName] = type;
        }

        static void SetMember(Component target, string name, JsonElement value, GameObject root)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var field = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (field != null) { field.SetValue(target, Convert(value, field.FieldType, root)); return; }
                var property = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (property != null && property.CanWrite) { property.SetValue(target, Convert(value, property.PropertyType, root)); return; }
            }
            throw new MissingMemberException(target.GetType().FullName, name);
        }

        static float F(JsonElement e, string key) { return e.TryGetProperty(key, out var v) ? v.GetSingle() : 0f; }

        static object Convert(JsonElement value, Type type, GameObject root)
        {
            if (type == typeof(Color)) return new Color(F(value, "r"), F(value, "g"), F(value, "b"), value.TryGetProperty("a", out var a) ? a.GetSingle() : 1f);
            if (type.IsArray)
            {
                var items = value.EnumerateArray().Select(e => Convert(e, type.GetElementType(), root)).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (typeof(Object).IsAssignableFrom(type) && value.TryGetProperty("ref", out var path))
            {
                Transform t = root.transform.Find(path.GetString());
                if (t == null) throw new ArgumentException("Prefab reference not found: " + path.GetString());
                if (value.TryGetProperty("type", out var componentType)) return t.gameObject.GetComponent(FindType(componentType.GetString()));
                return t.gameObject;
            }
            throw new NotSupportedException("Prefab value of type " + type + ": " + value);
        }
    }
}
