// Stand-in for the engine's prefab and scene assets (not an engine API): what the missing prefabs and scenes hold that
// the scripts read. UnityEngine.Views builds a placeholder prefab (or a blank scene object, "<scene>/<object>") from the
// lines of <streamingAssetsPath>/views.txt that name it (format: see the file's header): the objects at the paths, the
// scripts on them, and the serialized values given; every reference the file leaves null is then filled by the
// placeholder rules (EngineLoop.FillPlaceholderFields). An object the file names holds no other project script.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class Views
    {
        class Line
        {
            public string Path;
            public string Script;
            public List<KeyValuePair<string, string>> Values = new List<KeyValuePair<string, string>>();
            public int Number;
        }

        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static Dictionary<string, List<Line>> s_Lines;

        static Dictionary<string, List<Line>> Lines
        {
            get
            {
                if (s_Lines == null)
                {
                    s_Lines = new Dictionary<string, List<Line>>();
                    string file = System.IO.Path.Combine(Application.streamingAssetsPath, "views.txt");
                    string[] text = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
                    for (int i = 0; i < text.Length; i++)
                    {
                        string[] parts = text[i].Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length < 3 || parts[0].StartsWith("#"))
                        {
                            continue;
                        }
                        Line line = new Line() { Path = parts[1], Script = parts[2], Number = i + 1 };
                        for (int p = 3; p < parts.Length; p++)
                        {
                            int eq = parts[p].IndexOf('=');
                            line.Values.Add(new KeyValuePair<string, string>(eq < 0 ? parts[p] : parts[p].Substring(0, eq), eq < 0 ? "" : parts[p].Substring(eq + 1)));
                        }
                        List<Line> lines;
                        if (!s_Lines.TryGetValue(parts[0], out lines))
                        {
                            s_Lines[parts[0]] = lines = new List<Line>();
                        }
                        lines.Add(line);
                    }
                }
                return s_Lines;
            }
        }

        /// <summary>
        /// Puts on the blank prefab root what the file names for the prefab (its Resources path or file name).
        /// </summary>
        internal static void Build(string prefab, GameObject root)
        {
            List<Line> lines;
            if (!Lines.TryGetValue(prefab, out lines))
            {
                return;
            }
            List<Component> scripts = new List<Component>();
            bool outer = EngineLoop.s_NoPlaceholderFill;
            EngineLoop.s_NoPlaceholderFill = true;
            // A scene object's scripts wake once all of them are on it with their values, as a loaded scene's do.
            bool active = root.activeSelf;
            root.SetActive(root.IsAsset && active);
            try
            {
                foreach (Line line in lines)
                {
                    GameObject go = Child(root, line.Path);
                    go.IsDescribed = true;
                    Type t = EngineLoop.FindType(line.Script);
                    if (t == null)
                    {
                        Debug.LogError("views.txt:" + line.Number + ": no script named " + line.Script);
                        scripts.Add(null);
                        continue;
                    }
                    Component[] held = go.GetComponents(t);
                    scripts.Add(held.Length > 0 ? held[0] : go.AddComponent(t));
                }
                for (int i = 0; i < lines.Count; i++)
                {
                    foreach (KeyValuePair<string, string> v in lines[i].Values)
                    {
                        if (scripts[i] != null && !Set(scripts[i], v.Key, v.Value, root))
                        {
                            Debug.LogError("views.txt:" + lines[i].Number + ": " + lines[i].Script + " has no field " + v.Key);
                        }
                    }
                }
            }
            finally
            {
                EngineLoop.s_NoPlaceholderFill = false;
            }
            FillTree(root);
            EngineLoop.s_NoPlaceholderFill = outer;
            root.SetActive(active);
        }

        static void FillTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is Transform) && go.IsPlaceholder)
                {
                    EngineLoop.FillPlaceholderFields(c);
                }
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
            {
                FillTree(t.m_GameObject);
            }
        }

        /// <summary>
        /// The object at path under root ("." is root itself), made blank where absent.
        /// </summary>
        static GameObject Child(GameObject root, string path)
        {
            GameObject go = root;
            foreach (string name in path.Split('/'))
            {
                if (name == "." || name == "")
                {
                    continue;
                }
                Transform t = null;
                foreach (Transform c in go.m_Transform.m_Children)
                {
                    if (c.m_GameObject.name == name)
                    {
                        t = c;
                        break;
                    }
                }
                go = t != null ? t.m_GameObject : EngineLoop.NewPlaceholderChild(go, name);
            }
            return go;
        }

        /// <summary>
        /// Sets the field (or property) named, a dotted name going into a serialized plain object.
        /// </summary>
        static bool Set(object target, string name, string text, GameObject root)
        {
            string[] names = name.Split('.');
            for (int i = 0; i < names.Length; i++)
            {
                FieldInfo f = null;
                PropertyInfo p = null;
                for (Type t = target.GetType(); t != null && f == null && p == null; t = t.BaseType)
                {
                    f = t.GetField(names[i], AllInstance);
                    p = f == null ? t.GetProperty(names[i], AllInstance) : null;
                }
                Type ft = f != null ? f.FieldType : p != null ? p.PropertyType : null;
                if (ft == null || (p != null && !p.CanWrite))
                {
                    return false;
                }
                if (i < names.Length - 1)
                {
                    object inner = f != null ? f.GetValue(target) : p.GetValue(target, null);
                    if (inner == null)
                    {
                        inner = Activator.CreateInstance(ft, true);
                        SetMember(target, f, p, inner);
                    }
                    target = inner;
                    continue;
                }
                SetMember(target, f, p, Value(text, ft, root));
            }
            return true;
        }

        static void SetMember(object target, FieldInfo f, PropertyInfo p, object value)
        {
            if (f != null)
            {
                f.SetValue(target, value);
            }
            else
            {
                p.SetValue(target, value, null);
            }
        }

        static object Value(string text, Type t, GameObject root)
        {
            bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            if (t.IsArray || list)
            {
                Type et = list ? t.GetGenericArguments()[0] : t.GetElementType();
                List<string> items = Split(text);
                IList r = list ? (IList)Activator.CreateInstance(t) : Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    if (list)
                    {
                        r.Add(Value(items[i], et, root));
                    }
                    else
                    {
                        r[i] = Value(items[i], et, root);
                    }
                }
                return r;
            }
            if (text.StartsWith("@"))
            {
                GameObject go = text.StartsWith("@@") ? (GameObject)Resources.Placeholder(text.Substring(2), typeof(GameObject)) : Child(root, text.Substring(1));
                return t == typeof(GameObject) ? go : t == typeof(Transform) ? go.m_Transform : go.GetComponent(t);
            }
            if (t == typeof(string))
            {
                return text;
            }
            if (t.IsEnum)
            {
                return Enum.Parse(t, text);
            }
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4))
            {
                List<string> xyz = Split(text.Trim('(', ')'));
                float[] n = new float[4];
                for (int i = 0; i < xyz.Count && i < 4; i++)
                {
                    n[i] = float.Parse(xyz[i], CultureInfo.InvariantCulture);
                }
                return t == typeof(Vector2) ? new Vector2(n[0], n[1]) : t == typeof(Vector3) ? (object)new Vector3(n[0], n[1], n[2]) : new Vector4(n[0], n[1], n[2], n[3]);
            }
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The comma-separated items of text, commas inside parentheses kept.
        /// </summary>
        static List<string> Split(string text)
        {
            List<string> r = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || (text[i] == ',' && depth == 0))
                {
                    if (i > start)
                    {
                        r.Add(text.Substring(start, i - start));
                    }
                    start = i + 1;
                }
                else if (text[i] == '(')
                {
                    depth++;
                }
                else if (text[i] == ')')
                {
                    depth--;
                }
            }
            return r;
        }
    }
}
