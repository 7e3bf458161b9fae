// Stand-in for Unity's Canvas, RenderMode and CanvasGroup (UnityEngine). Nothing is drawn. Not Unity's code.
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceCamera }

	public class Canvas : Behaviour
	{
		RenderMode m_RenderMode;
		public Camera worldCamera;
		public float planeDistance = 100f;
		public int sortingOrder;

		// A screen-space-camera canvas is 1334x750 units seen by a UI camera of orthographic size
		// 3.75, so one canvas unit is a hundredth of a world unit.
		public RenderMode renderMode
		{
			get { return m_RenderMode; }
			set
			{
				m_RenderMode = value;
				transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(1334, 750);
			}
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
		public bool interactable = true;
	}
}
