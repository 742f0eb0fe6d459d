// Stand-in for the Unity engine's uGUI (UnityEngine.UI: Graphic, Text, Image, Selectable, Button)
// and UnityEvent (UnityEngine.Events). Nothing draws: the UI keeps what scripts set, and a Button's
// onClick runs its listeners when the host invokes it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public abstract class UnityEventBase
	{
		// Listeners added at run time; a clone starts with none, as in Unity.
		internal readonly List<UnityAction> listeners = new List<UnityAction>();

		public void RemoveAllListeners() { listeners.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void RemoveListener(UnityAction call) { listeners.Remove(call); }

		// A listener that throws is logged and the others still run, as Unity does.
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				try { call(); }
				catch (Exception e) { Engine.LogException(e); }
			}
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		[field: SerializeField] public Color color { get; set; } = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		[field: SerializeField] public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		[SerializeField] float m_FillAmount = 1;

		[field: SerializeField] public Sprite sprite { get; set; }

		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Selectable : MonoBehaviour
	{
		[SerializeField] Image m_Image;

		// The Image that shows the control; the one on its own object unless set, as the editor does.
		public Image image
		{
			get { return m_Image != null ? m_Image : GetComponent<Image>(); }
			set { m_Image = value; }
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[field: SerializeField] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
