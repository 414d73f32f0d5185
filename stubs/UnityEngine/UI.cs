// Stand-in for Unity's UnityEngine (engine host): UI components, events and the event system, written from the game's callers.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic
	{
		public Sprite sprite;
		Sprite o;
		public Sprite overrideSprite { get => o ?? sprite; set => o = value; }
		public float fillAmount = 1;
	}
	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 a);
	public delegate void UnityAction<T0, T1>(T0 a, T1 b);
	public class UnityEvent
	{
		UnityAction l;
		public void AddListener(UnityAction a) => l += a;
		public void Invoke() => l?.Invoke();
	}
	public class UnityEvent<T0>
	{
		UnityAction<T0> l;
		public void AddListener(UnityAction<T0> a) => l += a;
		public void Invoke(T0 a) => l?.Invoke(a);
	}
	public class UnityEvent<T0, T1>
	{
		UnityAction<T0, T1> l;
		public void AddListener(UnityAction<T0, T1> a) => l += a;
		public void Invoke(T0 a, T1 b) => l?.Invoke(a, b);
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current => FindObjectOfType<EventSystem>();
		// the UI under the finger; the stand-in's UI has no rectangles: a shown panel on a named layer covers the whole screen, the last made (drawn on top) first
		public void RaycastAll(PointerEventData d, List<RaycastResult> r)
		{
			for (int i = GameObject.all.Count - 1; i >= 0; i--)
				if (GameObject.all[i].activeInHierarchy && LayerMask.Named(GameObject.all[i].layer)) r.Add(new RaycastResult { gameObject = GameObject.all[i] });
		}
	}
	public class PointerEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem e) { }
	}
	public struct RaycastResult { public GameObject gameObject; }
}
