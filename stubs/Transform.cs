// Stand-in for the Unity engine's Transform and RectTransform: the hierarchy and local and world
// position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;
		Vector3 localPositionValue = Vector3.zero;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3? localEulerHint;

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set { localRotationValue = value; localEulerHint = null; }
		}

		public Vector3 localEulerAngles
		{
			get { return localEulerHint ?? localRotationValue.eulerAngles; }
			set { localRotationValue = Quaternion.Euler(value); localEulerHint = value; }
		}

		internal Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parentValue) if (t == other) return true;
			return false;
		}

		internal IEnumerable<Transform> Descendants()
		{
			foreach (Transform child in children.ToList())
			{
				yield return child;
				foreach (Transform d in child.Descendants()) yield return d;
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentValue) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			var before = Engine.ActiveBehaviours(gameObject);
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parentValue == null ? Vector3.one : parentValue.lossyScale;
				localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
			}
			Engine.ActivationChanged(gameObject, before);
		}

		internal void AttachTo(Transform newParent)
		{
			parentValue = newParent;
			newParent.children.Add(this);
		}

		internal void SetLocal(Transform from)
		{
			localPositionValue = from.localPositionValue;
			localRotationValue = from.localRotationValue;
			localEulerHint = from.localEulerHint;
			localScale = from.localScale;
			if (this is RectTransform r && from is RectTransform f) r.CopyLayout(f);
		}

		// Unity swaps the Transform for a RectTransform when one is added.
		internal Component ReplaceWith(Type type)
		{
			if (GetType() == type) return this;
			var t = (Transform)Activator.CreateInstance(type, true);
			t.SetLocal(this);
			t.parentValue = parentValue;
			if (parentValue != null) parentValue.children[parentValue.children.IndexOf(this)] = t;
			foreach (Transform child in children) { child.parentValue = t; t.children.Add(child); }
			children.Clear();
			GameObject go = gameObject;
			go.components[go.components.IndexOf(this)] = t;
			t.gameObjectValue = go;
			go.transformValue = t;
			destroyed = true;
			return t;
		}

		// A path of child names separated by '/'; the empty path is this transform.
		public Transform Find(string path)
		{
			Transform t = this;
			if (path == "") return t;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
		}
	}

	// A Transform of the UI: anchors, offsets and size, laid out plainly (no canvas scaling).
	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// Reads and writes localPosition's x and y directly. In Unity, localPosition also includes
		/// where the anchors sit in the parent rectangle, so the two differ unless the anchors sit
		/// at the parent's pivot.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, new Vector2(0.5f, 0.5f)); }
			set { Vector2 max = offsetMax; SetOffsets(value, max); }
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, new Vector2(0.5f, 0.5f)); }
			set { Vector2 min = offsetMin; SetOffsets(min, value); }
		}

		void SetOffsets(Vector2 min, Vector2 max)
		{
			sizeDelta = max - min;
			anchoredPosition = (min + max) * 0.5f;
		}

		internal void CopyLayout(RectTransform from)
		{
			anchorMin = from.anchorMin;
			anchorMax = from.anchorMax;
			sizeDelta = from.sizeDelta;
		}

		// Corners in world space: the parent's rectangle between the anchors, widened by the offsets.
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			// The corners come from anchors and offsets alone, always with z 0, and ignore this
			// transform's rotation and scale. Unity's corners go through the full local-to-world
			// transform.
			Rect area = ParentRect();
			Vector2 min = new Vector2(area.x + area.width * anchorMin.x, area.y + area.height * anchorMin.y) + offsetMin;
			Vector2 max = new Vector2(area.x + area.width * anchorMax.x, area.y + area.height * anchorMax.y) + offsetMax;
			fourCornersArray[0] = new Vector3(min.x, min.y, 0);
			fourCornersArray[1] = new Vector3(min.x, max.y, 0);
			fourCornersArray[2] = new Vector3(max.x, max.y, 0);
			fourCornersArray[3] = new Vector3(max.x, min.y, 0);
		}

		Rect ParentRect()
		{
			if (parent is RectTransform p)
			{
				var corners = new Vector3[4];
				p.GetWorldCorners(corners);
				return Rect.MinMaxRect(corners[0].x, corners[0].y, corners[2].x, corners[2].y);
			}
			// A RectTransform without a RectTransform parent is laid out against the whole screen,
			// from (0, 0) to (Screen.width, Screen.height).
			return new Rect(0, 0, Screen.width, Screen.height);
		}
	}
}
