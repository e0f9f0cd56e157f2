// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events) and RectTransform: plain state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition, anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 offsetMin, offsetMax;
		public Vector3 anchoredPosition3D { get => anchoredPosition; set => anchoredPosition = value; }
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
		public void SetSizeWithCurrentAnchors(int axis, float size) { if (axis == 0) sizeDelta.x = size; else sizeDelta.y = size; }
		internal void CopyRect(RectTransform r) { anchoredPosition = r.anchoredPosition; anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour { public RenderMode renderMode; public Camera worldCamera; public int sortingOrder; }
	public class CanvasGroup : Component { public float alpha = 1; public bool interactable = true, blocksRaycasts = true; }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class Font : Object { }

	public struct UIVertex
	{
		public Vector3 position, normal;
		public Color32 color;
		public Vector2 uv0;
		public static UIVertex simpleVert => new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back };
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) => listeners.Add(a);
		public void RemoveListener(UnityAction a) => listeners.Remove(a);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) => listeners.Add(a);
		public void RemoveListener(UnityAction<T0> a) => listeners.Remove(a);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class EventSystem : UIBehaviour { public static EventSystem current; }
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public Vector2 position, delta;
		public RaycastResult pointerCurrentRaycast;
		public PointerEventData(EventSystem es) { }
	}
	public struct RaycastResult { public GameObject gameObject; public Vector3 worldPosition; }
}

namespace UnityEngine.UI
{
	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
		float alphaFrom = 1, alphaTo = 1, fadeStart, fadeLength;
		public RectTransform rectTransform => transform as RectTransform;
		public Canvas canvas => GetComponentInParent<Canvas>();
		// The vertices OnFillVBO gave at the last rebuild.
		public readonly List<UIVertex> vertices = new List<UIVertex>();

		// The alpha the cross-fade has reached: the target once its duration is over.
		public float crossFadeAlpha => fadeLength <= 0 ? alphaTo : Mathf.Lerp(alphaFrom, alphaTo, (Time.time - fadeStart) / fadeLength);
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			alphaFrom = crossFadeAlpha; alphaTo = alpha; fadeStart = Time.time; fadeLength = duration;
		}
		public void CrossFadeColor(Color c, float duration, bool ignoreTimeScale, bool useAlpha) { color = c; }
		public virtual void SetAllDirty() => Rebuild();
		public virtual void SetVerticesDirty() => Rebuild();
		public void Rebuild() { OnFillVBO(vertices); }
		// A graphic whose type fills its own vertices is rebuilt each frame, as the canvas does for a dirty one.
		internal bool OwnVertices => GetType().GetMethod("OnFillVBO", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(Graphic);
		protected virtual void OnFillVBO(List<UIVertex> vbo) { vbo.Clear(); }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool supportRichText = true, resizeTextForBestFit;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite, overrideSprite;
		public float fillAmount = 1;
		public Type type;
		public FillMethod fillMethod;
		public bool preserveAspect, fillClockwise = true;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
	}

	public class Selectable : EventSystems.UIBehaviour { public bool interactable = true; public Graphic targetGraphic; }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		float m_Value;
		public float minValue, maxValue = 1;
		public bool wholeNumbers;
		public SliderEvent onValueChanged = new SliderEvent();
		public float value
		{
			get => m_Value;
			set { float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
		}
		public float normalizedValue { get => Mathf.InverseLerp(minValue, maxValue, m_Value); set => this.value = Mathf.Lerp(minValue, maxValue, value); }
	}

	public class Toggle : Selectable { public bool isOn; }
	public class ScrollRect : EventSystems.UIBehaviour { public Vector2 normalizedPosition; public RectTransform content; }
}
