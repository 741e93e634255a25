// Stand-in for the Unity engine (not the engine): Resources.Load from src/Resources/ (copied next
// to the binaries), prefabs read from a small JSON form, and Instantiate's deep copy.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Without a type, this stub looks only for a prefab, whereas Unity loads whatever asset is
		/// at the path.
		/// </summary>
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		// A prefab `<path>.prefab`, or with typeof(TextAsset) a text file `<path>.json`/`.txt`;
		// each loaded once and kept; null where there is none.
		public static Object Load(string path, System.Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset)) return asset;
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(TextAsset))
			{
				// Only .json and .txt files become text here; Unity also takes other text
				// extensions such as .bytes, .csv and .xml.
				foreach (string ext in new[] { ".json", ".txt" })
					if (asset == null && File.Exists(file + ext))
						asset = new TextAsset { name = name, text = File.ReadAllText(file + ext) };
			}
			else if (File.Exists(file + ".prefab"))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".prefab")))
					asset = Prefab.Build(doc.RootElement, name);
			}
			return loaded[key] = asset;
		}
	}

	internal static class Prefab
	{
		static Dictionary<string, System.Type> types = new Dictionary<string, System.Type>();

		internal static GameObject Build(JsonElement root, string name)
		{
			List<KeyValuePair<Component, JsonElement>> settings = new List<KeyValuePair<Component, JsonElement>>();
			GameObject go = Make(root, name, null, settings);
			foreach (KeyValuePair<Component, JsonElement> s in settings)
				foreach (JsonProperty p in s.Value.EnumerateObject())
					if (p.Name != "type") Set(s.Key, p.Name, p.Value, go);
			return go;
		}

		static GameObject Make(JsonElement e, string name, Transform parent, List<KeyValuePair<Component, JsonElement>> settings)
		{
			JsonElement v;
			GameObject go = new GameObject(e.TryGetProperty("name", out v) && parent != null ? v.GetString() : name, true);
			if (parent != null) go.transform.parent = parent;
			if (e.TryGetProperty("active", out v)) go.SetActive(v.GetBoolean());
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), go);
			if (e.TryGetProperty("rotation", out v)) go.transform.localRotation = Quaternion.Euler((Vector3)Convert(v, typeof(Vector3), go));
			if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), go);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
					settings.Add(new KeyValuePair<Component, JsonElement>(go.AddComponent(FindType(c.GetProperty("type").GetString())), c));
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement child in v.EnumerateArray()) Make(child, "GameObject", go.transform, settings);
			return go;
		}

		static System.Type FindType(string name)
		{
			System.Type type;
			if (types.TryGetValue(name, out type)) return type;
			foreach (Assembly a in System.AppDomain.CurrentDomain.GetAssemblies())
				foreach (System.Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) type = t;
			if (type == null) throw new System.ArgumentException("No component type " + name);
			return types[name] = type;
		}

		static void Set(Component c, string member, JsonElement value, GameObject root)
		{
			FieldInfo f = c.GetType().GetField(member, BindingFlags.Public | BindingFlags.Instance);
			if (f != null) { f.SetValue(c, Convert(value, f.FieldType, root)); return; }
			PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
			if (p == null) throw new System.ArgumentException(c.GetType().Name + " has no member " + member);
			p.SetValue(c, Convert(value, p.PropertyType, root));
		}

		static float F(JsonElement e, int i) { return e.GetArrayLength() > i ? e[i].GetSingle() : 0; }

		static object Convert(JsonElement v, System.Type type, GameObject root)
		{
			if (type == typeof(bool)) return v.GetBoolean();
			if (type == typeof(int)) return v.GetInt32();
			if (type == typeof(float)) return v.GetSingle();
			if (type == typeof(string)) return v.GetString();
			if (type.IsEnum) return System.Enum.Parse(type, v.GetString());
			if (type == typeof(Vector2)) return new Vector2(F(v, 0), F(v, 1));
			if (type == typeof(Vector3)) return new Vector3(F(v, 0), F(v, 1), F(v, 2));
			if (type == typeof(Color)) return new Color(F(v, 0), F(v, 1), F(v, 2), v.GetArrayLength() > 3 ? F(v, 3) : 1);
			if (type == typeof(Rect)) return new Rect(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
			if (type == typeof(Material)) return new Material(v.GetString());
			if (type == typeof(Texture)) return new Texture(v.GetString());
			if (type == typeof(PhysicsMaterial2D)) return new PhysicsMaterial2D(v.GetString());
			if (type.IsArray)
			{
				System.Array array = System.Array.CreateInstance(type.GetElementType(), v.GetArrayLength());
				for (int i = 0; i < array.Length; i++) array.SetValue(Convert(v[i], type.GetElementType(), root), i);
				return array;
			}
			GameObject go = Find(root, v.GetString());
			if (type == typeof(GameObject)) return go;
			return go.GetComponent(type);
		}

		// An object of the prefab by path: "" the root, "A/B" a grandchild.
		static GameObject Find(GameObject root, string path)
		{
			Transform t = root.transform;
			if (path != "")
				foreach (string part in path.Split('/'))
					t = t.children.Find(child => child.gameObject.name == part) ?? throw new System.ArgumentException("No object " + path + " in " + root.name);
			return t.gameObject;
		}
	}

	// Instantiate's deep copy: new components get the original's field values, with references
	// inside the copied hierarchy pointing to the matching copies.
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation, bool place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (Object c in map.Values)
				if (c is Component) ((Component)c).OnCopied();
			copy.name = source.name + "(Clone)";
			if (place)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			Scene.AwakeAll(copy);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.layer = source.layer;
			copy.tag = source.tag;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.active = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component made = (Component)System.Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		// Engine types keep all their state; the scripts' own types their public fields.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Script fields are copied only when public, while Unity's Instantiate also copies
			// private fields marked SerializeField.
			for (System.Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				bool engine = t.Assembly == typeof(Object).Assembly;
				BindingFlags flags = BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public | (engine ? BindingFlags.NonPublic : 0);
				foreach (FieldInfo f in t.GetFields(flags))
				{
					if (f.IsInitOnly || typeof(System.Delegate).IsAssignableFrom(f.FieldType)) continue;
					object value = f.GetValue(from);
					// A field holding an instance of a plain class keeps whatever the new
					// component's constructor gave it; Unity copies such fields when the class is
					// marked Serializable.
					if (value == null || f.FieldType.IsValueType || value is string) f.SetValue(to, value);
					else if (value is Object || value is IList) f.SetValue(to, Remap(value, map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object) return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			IList source = (IList)value;
			IList list = value is System.Array ? System.Array.CreateInstance(value.GetType().GetElementType(), source.Count) : (IList)System.Activator.CreateInstance(value.GetType());
			for (int i = 0; i < source.Count; i++)
			{
				object item = source[i] is Object || source[i] is IList ? Remap(source[i], map) : source[i];
				if (list is System.Array) list[i] = item; else list.Add(item);
			}
			return list;
		}
	}
}
