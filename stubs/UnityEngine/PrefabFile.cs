// Stand-in for the game engine's prefab assets: a prefab ships as a plain text file (data/**/<name>.prefab) that is
// built here as the engine builds a prefab, without art. One line an entry; "#" starts a comment:
//   <path>: <Script> <Script> ...        the object at path (made as needed; "." is the root) with these scripts
//                                        (a script named twice on the line is held twice)
//   <path>: <Script>.<member> = <value>  a serialized field (or property) of a script on that object; the script
//                                        "GameObject" sets the object's own active, tag and layer (its number or name)
// A value is @<path> (an object of this prefab: the GameObject, or its component of the field's type),
// <Resources path> (another prefab or asset), [v, v, ...] (an array or list; for an AnimationCurve its keys, each
// (time, value[, inTangent[, outTangent]])), (x, y[, z[, w]]) (a vector or colour),
// @<path>:<Script>.<Method> (an event delegate that calls the method of that script, e.g. a button's onClick; with
// (@<path>, ...) after it, the objects it passes to the method (or plain values of the method's parameters), as a
// delegate's parameters set in the engine's inspector),
// {<member> = <value>, ...} (an object of a serializable class, e.g. an item of a list of socket sets, or an animation
// clip with its events),
// or a plain number, bool, enum name or text. A script that no assembly holds is reported missing and skipped.
// Once every value is set, a script that is an ISerializationCallbackReceiver gets its OnAfterDeserialize, as the
// engine's deserializer calls it (an indoor grid's cells are read from its serializedValues list there).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class PrefabFile
    {
        static readonly Dictionary<string, GameObject> s_Built = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The prefab asset of a file, built once: a root and children that are in no scene, never active.
        internal static GameObject Load(string file)
        {
            if (s_Built.TryGetValue(file, out var built) && !Object.IsNull(built)) return built;
            var root = new GameObject(Path.GetFileNameWithoutExtension(file), true);
            s_Built[file] = root;
            var fields = new List<(GameObject, string, string)>();
            foreach (var raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                int colon = line.IndexOf(": ", StringComparison.Ordinal);
                if (line.Length == 0 || line[0] == '#' || colon < 0) continue;
                var go = Node(root, line.Substring(0, colon).Trim());
                string rest = line.Substring(colon + 2).Trim();
                if (rest.Contains("=")) fields.Add((go, rest, file));
                else
                {
                    var scripts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < scripts.Length; i++)
                    {
                        string script = scripts[i];
                        var type = FindType(script);
                        if (type == null || !typeof(Component).IsAssignableFrom(type)) Debug.LogWarning("The referenced script (" + script + ") on " + go.name + " is missing!");
                        else if (Array.FindAll(go.GetComponents<Component>(), c => type.IsInstanceOfType(c)).Length < Array.FindAll(scripts[..(i + 1)], n => n == script).Length) go.AddComponent(type);
                    }
                }
            }
            // Values after every object and script, so that a reference may point at any of them.
            foreach (var (go, assignment, source) in fields)
            {
                int eq = assignment.IndexOf('=');
                string target = assignment.Substring(0, eq).Trim(), value = assignment.Substring(eq + 1).Trim();
                int dot = target.LastIndexOf('.');
                string script = target.Substring(0, dot), member = target.Substring(dot + 1);
                if (script == "GameObject")
                {
                    if (member == "active") go.m_ActiveSelf = bool.Parse(value);
                    else if (member == "tag") go.tag = value;
                    else if (member == "layer") go.layer = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int layer) ? layer : LayerMask.NameToLayer(value);
                    continue;
                }
                object component = script == "Transform" ? go.transform : (object)go.GetComponent(script);
                if (component == null) continue;
                var field = FindField(component.GetType(), member);
                var property = field == null ? component.GetType().GetProperty(member, Members) : null;
                Type type = field?.FieldType ?? property?.PropertyType;
                if (type == null) { Debug.LogError(source + ": " + script + " has no member " + member); continue; }
                object v = Value(root, value, type);
                if (field != null) field.SetValue(component, v);
                else property.SetValue(component, v);
            }
            foreach (var receiver in root.GetComponentsInChildren<ISerializationCallbackReceiver>(true))
                receiver.OnAfterDeserialize();
            return root;
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var type)) return type;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = assembly.GetType(name, false) ?? assembly.GetType("UnityEngine." + name, false);
                if (t != null && (type == null || t.Namespace == null)) type = t;
            }
            return s_Types[name] = type;
        }

        // The object at a path below the root, made as needed (an asset too).
        static GameObject Node(GameObject root, string path)
        {
            var go = root;
            foreach (var name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                if (name == ".") continue;
                var child = go.transform.Find(name);
                if (child == null)
                {
                    child = new GameObject(name, true).transform;
                    child.SetParentRaw(go.transform, false);
                }
                go = child.gameObject;
            }
            return go;
        }

        static object Value(GameObject root, string text, Type type)
        {
            if (type == typeof(AnimationCurve) && text.StartsWith("[") && text.EndsWith("]"))
            {
                var keys = new List<Keyframe>();
                foreach (var item in Split(text.Substring(1, text.Length - 2)))
                {
                    var k = (Vector4)Value(root, item, typeof(Vector4));
                    keys.Add(new Keyframe(k.x, k.y, k.z, k.w));
                }
                return new AnimationCurve(keys.ToArray());
            }
            if (text.StartsWith("[") && text.EndsWith("]"))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (var item in Split(text.Substring(1, text.Length - 2)))
                    items.Add(Value(root, item, element));
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            if (text.StartsWith("{") && text.EndsWith("}") && type != typeof(string))
            {
                var obj = Activator.CreateInstance(type);
                foreach (var item in Split(text.Substring(1, text.Length - 2)))
                {
                    int eq = item.IndexOf('=');
                    var f = FindField(type, item.Substring(0, eq).Trim());
                    var p = f == null ? type.GetProperty(item.Substring(0, eq).Trim(), Members) : null;
                    object v = Value(root, item.Substring(eq + 1).Trim(), f?.FieldType ?? p.PropertyType);
                    if (f != null) f.SetValue(obj, v); else p.SetValue(obj, v);
                }
                return obj;
            }
            if (text.StartsWith("@") && type.Name == "EventDelegate")
            {
                // A call's argument, as the inspector sets a delegate's parameter: @<path>:<Script>.<Method>(@<path>).
                string argument = null;
                if (text.EndsWith(")"))
                {
                    int open = text.IndexOf('(');
                    argument = text.Substring(open + 1, text.Length - open - 2);
                    text = text.Substring(0, open);
                }
                int colon = text.LastIndexOf(':');
                string call = text.Substring(colon + 1);
                int dot = call.LastIndexOf('.');
                var target = Node(root, text.Substring(1, colon - 1)).GetComponent(call.Substring(0, dot));
                var del = Activator.CreateInstance(type, target, call.Substring(dot + 1));
                if (argument != null)
                {
                    var parameters = (Array)type.GetProperty("parameters").GetValue(del);
                    var method = target.GetType().GetMethod(call.Substring(dot + 1), Members);
                    int i = 0;
                    foreach (var arg in Split(argument))
                    {
                        var parameter = parameters.GetValue(i);
                        parameter.GetType().GetProperty("value").SetValue(parameter, Value(root, arg.Trim(), method.GetParameters()[i++].ParameterType));
                    }
                }
                return del;
            }
            if (text.StartsWith("@")) return Reference(Node(root, text.Substring(1)), type);
            if (text.StartsWith("<") && text.EndsWith(">"))
            {
                string path = text.Substring(1, text.Length - 2);
                if (typeof(Component).IsAssignableFrom(type))
                    return Reference(Resources.Load<GameObject>(path), type);
                return Resources.Load(path, type);
            }
            if (text.StartsWith("(") && text.EndsWith(")"))
            {
                var n = Array.ConvertAll(text.Substring(1, text.Length - 2).Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
                if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
                return new Vector4(n[0], n[1], n.Length > 2 ? n[2] : 0f, n.Length > 3 ? n[3] : 0f);
            }
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"') text = text.Substring(1, text.Length - 2);
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text.Replace('|', ','));
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static object Reference(GameObject go, Type type)
        {
            if (go == null) return null;
            if (type == typeof(GameObject) || type == typeof(Object)) return go;
            if (type == typeof(Transform)) return go.transform;
            return go.GetComponent(type);
        }

        // The items of a list, split at the commas outside brackets.
        static IEnumerable<string> Split(string text)
        {
            int depth = 0, start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || (text[i] == ',' && depth == 0))
                {
                    string item = text.Substring(start, i - start).Trim();
                    if (item.Length > 0) yield return item;
                    start = i + 1;
                }
                else if (text[i] == '(' || text[i] == '[' || text[i] == '<' || text[i] == '{') depth++;
                else if (text[i] == ')' || text[i] == ']' || text[i] == '>' || text[i] == '}') depth--;
            }
        }
    }
}
