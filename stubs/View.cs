// Part of the Unity stand-in: reads a view (a prefab) from its plain text form. One line per object,
// two spaces of indent per level; the name, then its own keys (inactive, tag=, position=, scale=),
// then each component by class name followed by its fields as field=value. A value naming another
// object of the view refers to it (to its component of the field's type); commas make a list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    static class View
    {
        internal static GameObject Read(string[] lines)
        {
            List<GameObject> objects = new List<GameObject>();
            List<GameObject> levels = new List<GameObject>();
            List<KeyValuePair<Component, string>> fields = new List<KeyValuePair<Component, string>>();
            foreach (string line in lines)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                GameObject go = new GameObject(words[0], true);
                if (depth > 0) go.transform.Hang(levels[depth - 1].transform);
                levels.RemoveRange(depth, levels.Count - depth);
                levels.Add(go);
                objects.Add(go);
                Component component = null;
                for (int i = 1; i < words.Length; i++)
                {
                    string word = words[i];
                    string[] kv = word.Split(new[] { '=' }, 2);
                    if (component != null && kv.Length == 2) fields.Add(new KeyValuePair<Component, string>(component, word));
                    else if (word == "inactive") go.activeSelf = false;
                    else if (kv[0] == "tag") go.tag = kv[1];
                    else if (kv[0] == "position") go.transform.localPosition = Vector(kv[1]);
                    else if (kv[0] == "scale") go.transform.localScale = Vector(kv[1]);
                    else component = go.AddComponent(ComponentType(word));
                }
            }
            foreach (KeyValuePair<Component, string> field in fields)
            {
                string[] kv = field.Value.Split(new[] { '=' }, 2);
                FieldInfo f = field.Key.GetType().GetField(kv[0]);
                f.SetValue(field.Key, Value(f.FieldType, kv[1], objects));
            }
            return objects[0];
        }

        static object Value(Type type, string text, List<GameObject> objects)
        {
            if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string item in text.Split(',')) list.Add(Value(type.GetGenericArguments()[0], item, objects));
                return list;
            }
            if (!typeof(Object).IsAssignableFrom(type)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            GameObject go = objects.Find(o => o.name == text);
            return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
        }

        static Vector3 Vector(string text)
        {
            string[] xyz = text.Split(',');
            return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
        }

        static Type ComponentType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in a.GetTypes())
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
            throw new ArgumentException("no component " + name);
        }
    }
}
