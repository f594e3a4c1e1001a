// Stand-in for the Unity engine's uGUI and event system (UnityEngine.UI, UnityEngine.EventSystems); not the real engine.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
	public abstract class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour {
		public static EventSystem current { get; set; }
		public int pixelDragThreshold { get; set; } = 5;
		void OnEnable () { current = this; }
		/// <summary>
		/// Adds one empty result whenever Host.pointerOverUI is set. Unity raycasts through the
		/// registered raycasters instead.
		/// </summary>
		public void RaycastAll (PointerEventData eventData, List<RaycastResult> raycastResults) {
			raycastResults.Clear();
			if (Host.pointerOverUI) raycastResults.Add(new RaycastResult());
		}
		public bool IsPointerOverGameObject () { return Host.pointerOverUI; }
		public bool IsPointerOverGameObject (int pointerId) { return Host.pointerOverUI; }
	}

	public abstract class AbstractEventData { }
	public class BaseEventData : AbstractEventData {
		public BaseEventData (EventSystem eventSystem) { }
	}
	public class PointerEventData : BaseEventData {
		public Vector2 position { get; set; }
		public PointerEventData (EventSystem eventSystem) : base(eventSystem) { }
	}
	public struct RaycastResult {
		public GameObject gameObject { get; set; }
	}
}

namespace UnityEngine.UI {
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour {
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public virtual void SetNativeSize () { }
	}
	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic {
		public string text { get; set; } = "";
	}

	public class Image : MaskableGraphic {
		float fill = 1f;
		public Sprite sprite { get; set; }
		public bool preserveAspect { get; set; }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
		public override void SetNativeSize () { if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
	}

	public class Selectable : UIBehaviour {
		public bool interactable { get; set; } = true;
	}
	public class Button : Selectable { }
	public class Slider : Selectable {
		public float value { get; set; }
	}

	public class ScrollRect : UIBehaviour {
		public Vector2 velocity { get; set; }
	}

	public abstract class LayoutGroup : UIBehaviour { }
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
		public float spacing { get; set; }
	}
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
