// What the Unity editor does for a scene builder: objects with components, UI elements, prefabs kept
// out of the scene, blank placeholder art, and the inspector fields left unset filled with objects
// of their own (named after the field).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Kit
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	public static Button Btn(string name, Transform parent, UnityAction onClick = null)
	{
		Button button = Add<Image>(name, parent).gameObject.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	// An object with an Animator and an AnimParameterSetter driving the given parameter.
	public static AnimParameterSetter Anim(string name, Transform parent, string param = "Showed")
	{
		AnimParameterSetter setter = Add<AnimParameterSetter>(name, parent);
		setter.ParamName = param;
		return setter;
	}

	// A prefab: built like a scene object, then taken out of the scene.
	public static GameObject Prefab(string name, Action<GameObject> build = null)
	{
		GameObject go = Obj(name);
		if (build != null) build(go);
		return Engine.MakePrefab(go);
	}

	public static T Asset<T>(string name) where T : Object, new()
	{
		return new T { name = name };
	}

	public static AudioClip Clip(string name, float length)
	{
		AudioClip clip = Asset<AudioClip>(name);
		clip.length = length;
		return clip;
	}

	// A renderer or projector with a blank material of its own.
	public static T Painted<T>(T c) where T : Component
	{
		var material = Asset<Material>(c.name);
		if (c is Renderer r) r.material = material;
		if (c is Projector p) p.material = material;
		return c;
	}

	public static Transform[] Points(string name, Transform parent, params Vector3[] positions)
	{
		var points = new Transform[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			points[i] = Obj(name + i, parent).transform;
			points[i].localPosition = positions[i];
		}
		return points;
	}

	// Every serialized reference field still unset gets an object of its own under parent (the
	// component's object when none): UI for Text, Image and Button, a blank asset for art. Fields
	// hidden from the inspector stay as the scripts leave them.
	public static T Wire<T>(T c, Transform parent = null) where T : Component
	{
		parent = parent ?? c.transform;
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector))
					|| f.GetValue(c) as Object != null) continue;
				Type type = f.FieldType;
				object value = null;
				if (type == typeof(Text)) value = Label(f.Name, parent);
				else if (type == typeof(Image)) value = Add<Image>(f.Name, parent);
				else if (type == typeof(Button)) value = Btn(f.Name, parent);
				else if (type == typeof(GameObject)) value = Obj(f.Name, parent);
				else if (type == typeof(Transform)) value = Obj(f.Name, parent).transform;
				else if (type == typeof(AnimParameterSetter)) value = Anim(f.Name, parent);
				else if (type == typeof(Animator) || type == typeof(AudioSource)) value = Obj(f.Name, parent).AddComponent(type);
				else if (type == typeof(Projector)) value = Painted(Add<Projector>(f.Name, parent));
				else if (type == typeof(Renderer) || type == typeof(MeshRenderer)) value = Painted(Add<MeshRenderer>(f.Name, parent));
				else if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(AudioClip) || type == typeof(Material))
				{
					var asset = (Object)Activator.CreateInstance(type);
					asset.name = f.Name;
					value = asset;
				}
				if (value != null) f.SetValue(c, value);
			}
		return c;
	}
}
