// Stand-in for the Unity engine's UnityEngine.Object: names, instance ids, Destroy, Instantiate,
// FindObjectOfType(s) and Unity's "a destroyed object equals null" comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { HideInHierarchy = 1, NotEditable = 8 }

	public class Object
	{
		static int nextId = 1;
		readonly int id = nextId++;
		internal bool destroyed;
		string objectName = "";

		public string name
		{
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : objectName; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return id; }

		/// <summary>
		/// Gives the short type name, as "Cube (GameObject)", where Unity writes the namespace too,
		/// as "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// Removed at the end of the frame, or once the delay (game time) has passed.
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// Active objects of the scene (not prefabs), components enabled or not.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array typed = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), typed, found.Count);
			return (Object[])typed;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		// The clone's pose is set before its scripts awake, as Unity does.
		static Object Clone(Object original, Action<Transform> pose)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component)) return Cloner.CloneAsset(original);
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = Cloner.CloneHierarchy(source, out Dictionary<Object, Object> map);
			clone.name = source.name + "(Clone)";
			clone.transform.SetParent(null, false);
			if (pose != null) pose(clone.transform);
			Engine.Awaken(clone);
			return original is GameObject ? clone : map[original];
		}
	}

	// Copies a hierarchy the way Unity serializes it: public or [SerializeField] fields, not
	// [NonSerialized]; [Serializable] classes deep-copied; references inside the copy remapped.
	static class Cloner
	{
		public static GameObject CloneHierarchy(GameObject source, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyObjects(source, null, map);
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			return root;
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source.transform.GetType());
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelf;
			go.isPrefab = false;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetLocal(source.transform);
			if (parent != null) go.transform.AttachTo(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabledValue;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToList())
				CopyObjects(child.gameObject, go.transform, map);
			return go;
		}

		public static Object CloneAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			// Passing true copies every instance field, including readonly and non-serialized
			// ones, where Unity's Instantiate of an asset copies only its serialized fields.
			CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), true);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type, bool all)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && !all) continue;
					if (all || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized))
						yield return f;
				}
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool all = false)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType(), all))
			{
				object value = CopyValue(f.GetValue(from), map);
				if (value != Skip) f.SetValue(to, value);
			}
		}

		// Unity's serializer leaves no serialized field null: strings are empty, arrays and lists
		// empty, and [Serializable] classes constructed (seven levels deep, as Unity).
		public static void InitFields(object target, int depth = 0)
		{
			foreach (FieldInfo f in SerializedFields(target.GetType(), false))
			{
				if (f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
				else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
					&& t.Namespace?.StartsWith("System") != true && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					if (depth > 7) continue;
					object value = Activator.CreateInstance(t, true);
					InitFields(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}

		static readonly object Skip = new object();

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type type = value.GetType();
			if (type.IsValueType || value is string) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map) is var v && v != Skip ? v : null, i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) { object v = CopyValue(item, map); list.Add(v != Skip ? v : null); }
				return list;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace?.StartsWith("System") != true)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return Skip;
		}
	}
}
