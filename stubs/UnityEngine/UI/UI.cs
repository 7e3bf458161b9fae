// Stand-in for Unity's UI (UnityEngine.UI): the UI components the game uses, holding their values. Nothing is drawn. Not Unity's code.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		[SerializeField] Material m_Material;
		public virtual Material material { get { return m_Material; } set { m_Material = value; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public FontStyle fontStyle;
		public bool resizeTextForBestFit;
	}

	public class Image : MaskableGraphic
	{
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image
		{
			// Unlike Unity, whose getter only casts targetGraphic, this stub falls back to an
			// Image on the same object when targetGraphic is not an Image.
			get { return targetGraphic as Image ?? GetComponent<Image>(); }
			set { targetGraphic = value; }
		}
		// True when the selectable takes input: enabled, interactable, and no CanvasGroup above says otherwise.
		public bool IsInteractable()
		{
			if (!interactable || !isActiveAndEnabled) return false;
			for (var t = transform; t != null; t = t.parent)
				foreach (var g in t.GetComponents<CanvasGroup>())
					if (g.enabled && !g.interactable) return false;
			return true;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		// Each copy keeps its own fresh event: Instantiate does not copy listeners.
		public UnityEvent onClick { get; set; } = new UnityEvent();
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsInteractable()) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public bool isOn;
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// Only isOn flips here. Unity's Toggle also raises onValueChanged and respects its
			// toggle group.
			if (IsInteractable()) isOn = !isOn;
		}
	}

	public class Scrollbar : Selectable { }

	public class Slider : Selectable
	{
		public float value;
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public Scrollbar horizontalScrollbar;
	}

	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode { Unconstrained, PreferredSize }
		public FitMode horizontalFit, verticalFit;
	}

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ScaleWithScreenSize }
		public enum ScreenMatchMode { Expand }
		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public ScreenMatchMode screenMatchMode;
	}

	public class GraphicRaycaster : UIBehaviour { }
}
