// Stand-in helper for the host (not in Unity): a text dump of the visible UI under the canvas. Not Unity's code.
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class UIDump
	{
		// One line per active object under the canvas, two spaces per depth: name, "text" of its
		// Text, [button], (x, y) local position of a Rigidbody2D. A CanvasGroup at alpha 0 hides
		// its subtree.
		public static string Screen()
		{
			GameObject canvas = null;
			foreach (var go in EngineHost.AllObjects)
				if (go && go.GetComponent<Canvas>() && (canvas == null || go.name == "UISystem")) canvas = go;
			var sb = new StringBuilder();
			if (canvas != null)
				foreach (Transform child in canvas.transform) Dump(child, 0, sb);
			return sb.ToString();
		}

		static void Dump(Transform t, int depth, StringBuilder sb)
		{
			var go = t.gameObject;
			if (!go.activeInHierarchy) return;
			var group = go.GetComponent<CanvasGroup>();
			if (group && group.enabled && group.alpha <= 0f) return;
			sb.Append(' ', depth * 2).Append(go.name);
			var text = go.GetComponent<Text>();
			if (text && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
			if (go.GetComponent<Button>()) sb.Append(" [button]");
			if (go.GetComponent<Rigidbody2D>())
				sb.Append(" (").Append(Mathf.RoundToInt(t.localPosition.x)).Append(", ").Append(Mathf.RoundToInt(t.localPosition.y)).Append(')');
			sb.Append('\n');
			foreach (Transform child in t) Dump(child, depth + 1, sb);
		}
	}
}
