// Stand-in for UnityEngine.Resources. Load(path) reads the prefab text file <root>/<path>.prefab, where <root> is the
// environment variable UNITY_RESOURCES_DIR or else the folder "Resources" beside the running program. A typed load of a
// non-GameObject type with no such file gives a blank placeholder of that type named after the file; an untyped load
// with no file gives null. A loaded prefab is an asset: outside the scene, no Awake until it is instantiated; cached
// per path.
//
// Prefab text format:
//   # a comment (also after a line's content, outside quotes)
//   object <name> [tag=T] [layer=N] [active=false] [position=x,y,z] [rotation=x,y,z] [scale=x,y,z]
//       starts a GameObject; the first one is the root. Indentation nests: an object belongs to the nearest object line
//       above it that is indented less (rotation is in Euler degrees; all three are local values).
//   <ComponentClass> [member=value ...]
//       adds a component to the nearest object line above it that is indented less. The class is found by its simple
//       name in every loaded assembly; members are fields or settable properties of any access level.
// Values are parsed by the member's type: numbers (invariant culture), bool (true/false), strings (double-quoted when
// they hold spaces; \" \\ and \n escapes), enums by name, Vector2/Vector3 as x,y[,z], Quaternion as Euler x,y,z,
// Color as r,g,b[,a]. A GameObject, Transform or component member takes "@path": the object at that path below the
// root ("@" alone is the root) or that object's component of the member's type; "null" is null; any other value of an
// Object type is loaded with Resources.Load(value, type). Arrays and List<T> take elements separated by ';'.
// Example:
//   object panel tag=menu
//     BoxCollider size=120,40,1
//     some_script m_speed=2.5 m_title="Hello world" m_button=@buttons/ok m_icons=@a;@b
//     object buttons position=0,-40,-1
//       object ok active=false
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> ms_cache = new Dictionary<string, Object>();

		static string root
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("UNITY_RESOURCES_DIR");
				return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "Resources") : dir;
			}
		}

		public static Object Load(string path)
		{
			if (path == null) return null;
			if (ms_cache.TryGetValue(path, out Object cached)) return cached;
			string file = Path.Combine(root, path + ".prefab");
			if (!File.Exists(file)) return null;
			return ms_cache[path] = PrefabReader.read(file);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			Type type = systemTypeInstance;
			if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			if (o != null || type.IsAssignableFrom(typeof(GameObject)) || !typeof(Object).IsAssignableFrom(type)) return o;
			string key = path + "|" + type.FullName;
			if (ms_cache.TryGetValue(key, out Object placeholder)) return placeholder;
			string name = Path.GetFileName(path);
			if (typeof(Component).IsAssignableFrom(type)) placeholder = new GameObject(name, true).AddComponent(type);
			else
			{
				placeholder = (Object)Activator.CreateInstance(type, true);
				placeholder.name = name;
			}
			return ms_cache[key] = placeholder;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f, isDone = true }; }

		internal static void clear() { ms_cache.Clear(); }
	}

	static class PrefabReader
	{
		struct Assignment
		{
			public object target;
			public MemberInfo member;
			public string value;
			public string where;
		}

		internal static GameObject read(string file)
		{
			GameObject root = null;
			var stack = new List<(int indent, GameObject go)>();
			var assignments = new List<Assignment>();
			string[] lines = File.ReadAllLines(file);
			for (int n = 0; n < lines.Length; n++)
			{
				string where = file + ":" + (n + 1);
				List<string> tokens = tokenize(lines[n]);
				if (tokens.Count == 0) continue;
				int indent = 0;
				foreach (char ch in lines[n]) { if (ch == ' ') indent++; else if (ch == '\t') indent += 4; else break; }
				while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
				GameObject owner = stack.Count > 0 ? stack[stack.Count - 1].go : null;
				if (tokens[0] == "object")
				{
					if (tokens.Count < 2 || (owner == null && root != null)) { error(where, "bad object line"); continue; }
					GameObject go = new GameObject(tokens[1], true);
					if (owner != null) go.transform.parent_raw(owner.transform);
					else root = go;
					for (int i = 2; i < tokens.Count; i++) object_setting(go, tokens[i], where);
					stack.Add((indent, go));
					continue;
				}
				if (owner == null) { error(where, "component outside an object"); continue; }
				Type type = Engine.find_type(tokens[0]);
				if (type == null || !typeof(Component).IsAssignableFrom(type)) { error(where, "unknown component class " + tokens[0]); continue; }
				Component c = owner.AddComponent(type);
				for (int i = 1; i < tokens.Count; i++)
				{
					int eq = tokens[i].IndexOf('=');
					string key = eq < 0 ? tokens[i] : tokens[i].Substring(0, eq);
					MemberInfo m = member(type, key);
					if (m == null) { error(where, type.Name + " has no member " + key); continue; }
					assignments.Add(new Assignment { target = c, member = m, value = eq < 0 ? "true" : tokens[i].Substring(eq + 1), where = where });
				}
			}
			if (root == null) { error(file, "no object"); return null; }
			foreach (Assignment a in assignments)
			{
				Type t = a.member is FieldInfo f ? f.FieldType : ((PropertyInfo)a.member).PropertyType;
				object value;
				try { value = parse(a.value, t, root); }
				catch (Exception e) { error(a.where, "bad value " + a.value + " for " + a.member.Name + ": " + e.Message); continue; }
				if (a.member is FieldInfo fi) fi.SetValue(a.target, value);
				else ((PropertyInfo)a.member).SetValue(a.target, value);
			}
			return root;
		}

		static void error(string where, string message)
		{
			Debug.LogException(new FormatException("prefab " + where + ": " + message));
		}

		static void object_setting(GameObject go, string token, string where)
		{
			int eq = token.IndexOf('=');
			string key = eq < 0 ? token : token.Substring(0, eq), value = eq < 0 ? "" : token.Substring(eq + 1);
			switch (key)
			{
				case "tag": go.tag = value; break;
				case "layer": go.layer = int.Parse(value, CultureInfo.InvariantCulture); break;
				case "active": go.m_active_self = value != "false"; break;
				case "position": go.transform.m_local_position = (Vector3)parse(value, typeof(Vector3), null); break;
				case "rotation": go.transform.m_local_rotation = (Quaternion)parse(value, typeof(Quaternion), null); break;
				case "scale": go.transform.m_local_scale = (Vector3)parse(value, typeof(Vector3), null); break;
				default: error(where, "unknown object setting " + key); break;
			}
		}

		static MemberInfo member(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, flags);
				if (f != null) return f;
				PropertyInfo p = t.GetProperty(name, flags);
				if (p != null && p.CanWrite) return p;
			}
			return null;
		}

		static float[] floats(string s)
		{
			string[] parts = s.Split(',');
			float[] r = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++) r[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			return r;
		}

		static object parse(string s, Type t, GameObject root)
		{
			if (t == typeof(string)) return s;
			if (t == typeof(bool)) return bool.Parse(s);
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t.IsPrimitive) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector2)) { float[] f = floats(s); return new Vector2(f[0], f[1]); }
			if (t == typeof(Vector3)) { float[] f = floats(s); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f); }
			if (t == typeof(Quaternion)) return Quaternion.Euler((Vector3)parse(s, typeof(Vector3), root));
			if (t == typeof(Color)) { float[] f = floats(s); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f); }
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				string[] parts = s.Length == 0 ? new string[0] : s.Split(';');
				IList list = t.IsArray ? Array.CreateInstance(e, parts.Length) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < parts.Length; i++)
				{
					object v = parse(parts[i], e, root);
					if (t.IsArray) list[i] = v; else list.Add(v);
				}
				return list;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (s == "null") return null;
				if (!s.StartsWith("@")) return Resources.Load(s, t);
				Transform found = s.Length == 1 ? root.transform : root.transform.Find(s.Substring(1));
				if (found == null) throw new FormatException("no object " + s);
				if (t == typeof(GameObject)) return found.gameObject;
				return typeof(Component).IsAssignableFrom(t) ? found.GetComponent(t) : found.gameObject;
			}
			throw new FormatException("unsupported type " + t.Name);
		}

		// Splits on spaces and tabs; double quotes group (with \" \\ \n escapes); '#' outside quotes ends the line.
		static List<string> tokenize(string line)
		{
			var tokens = new List<string>();
			var sb = new StringBuilder();
			bool quoted = false, any = false;
			for (int i = 0; i < line.Length; i++)
			{
				char ch = line[i];
				if (quoted)
				{
					if (ch == '\\' && i + 1 < line.Length) { char nx = line[++i]; sb.Append(nx == 'n' ? '\n' : nx); }
					else if (ch == '"') quoted = false;
					else sb.Append(ch);
				}
				else if (ch == '"') { quoted = true; any = true; }
				else if (ch == '#') break;
				else if (ch == ' ' || ch == '\t')
				{
					if (any) tokens.Add(sb.ToString());
					sb.Clear();
					any = false;
				}
				else { sb.Append(ch); any = true; }
			}
			if (any) tokens.Add(sb.ToString());
			return tokens;
		}
	}
}
