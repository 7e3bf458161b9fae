// Stand-in for Unity's event system (UnityEngine.EventSystems): event data, the click handler, and clicks by object or name for the host and tests. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }

	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData { }

	public class StandaloneInputModule : UIBehaviour { }

	public class EventSystem : UIBehaviour
	{
		// Visible: active in hierarchy, and no CanvasGroup on it or above it hidden.
		public static bool IsVisible(GameObject go)
		{
			if (!go || !go.activeInHierarchy) return false;
			for (var t = go.transform; t != null; t = t.parent)
				foreach (var g in t.GetComponents<CanvasGroup>())
					if (g.enabled && (g.alpha <= 0f || !g.blocksRaycasts)) return false;
			return true;
		}

		// A click goes to the nearest object (itself or a parent) with an enabled click handler,
		// as in Unity. Returns whether a click handler was reached.
		public static bool Click(GameObject go)
		{
			if (!IsVisible(go)) return false;
			var target = Handler(go);
			if (target == null) return false;
			var button = target.GetComponent<Button>();
			if (button && !button.IsInteractable()) return false;
			var data = new PointerEventData();
			foreach (var c in target.GetComponents<Component>())
			{
				if (!Receives(c)) continue;
				try { ((IPointerClickHandler)c).OnPointerClick(data); }
				catch (Exception e) { Debug.LogError(e.ToString()); }
			}
			return true;
		}

		public static bool ClickByName(string name)
		{
			var go = FindTopmost(name);
			return go != null && Click(go);
		}

		// The last visible object of that name in draw order (depth-first, later siblings on top).
		public static GameObject FindTopmost(string name)
		{
			GameObject found = null;
			var stack = new Stack<Transform>();
			var roots = new List<Transform>();
			foreach (var go in EngineHost.AllObjects)
				if (go && go.transform.parent == null) roots.Add(go.transform);
			for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
			while (stack.Count > 0)
			{
				var t = stack.Pop();
				if (!t.gameObject.activeInHierarchy) continue;
				if (t.name == name && IsVisible(t.gameObject)) found = t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
			}
			return found;
		}

		static GameObject Handler(GameObject go)
		{
			for (var t = go.transform; t != null; t = t.parent)
				if (t.GetComponents<Component>().Any(Receives)) return t.gameObject;
			return null;
		}

		// An enabled click handler.
		static bool Receives(Component c)
		{
			return c is IPointerClickHandler && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled);
		}
	}
}
