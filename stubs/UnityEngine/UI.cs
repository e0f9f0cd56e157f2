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
		/// <summary>
		/// The rect here is built from sizeDelta and pivot alone and ignores the anchors, unlike
		/// Unity, where stretched anchors add a share of the parent's size.
		/// </summary>
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
		internal void CopyRect(RectTransform r) { anchoredPosition = r.anchoredPosition; anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
	}

	public struct UIVertex
	{
		public Vector3 position, normal;
		public Color32 color;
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
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) => listeners.Add(a);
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
		public Vector2 position;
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
		float alphaFrom = 1, alphaTo = 1, fadeStart, fadeLength;
		public RectTransform rectTransform => transform as RectTransform;
		// The vertices OnFillVBO gave at the last rebuild.
		public readonly List<UIVertex> vertices = new List<UIVertex>();

		// The alpha the cross-fade has reached: the target once its duration is over.
		public float crossFadeAlpha => fadeLength <= 0 ? alphaTo : Mathf.Lerp(alphaFrom, alphaTo, (Time.time - fadeStart) / fadeLength);
		/// <summary>
		/// ignoreTimeScale is ignored here and the fade always follows Time.time, unlike Unity,
		/// which fades on unscaled time when it is true.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			alphaFrom = crossFadeAlpha; alphaTo = alpha; fadeStart = Time.time; fadeLength = duration;
		}
		public void Rebuild() { OnFillVBO(vertices); }
		// A graphic whose type fills its own vertices is rebuilt each frame, as the canvas does for a dirty one.
		internal bool OwnVertices => GetType().GetMethod("OnFillVBO", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(Graphic);
		protected virtual void OnFillVBO(List<UIVertex> vbo) { vbo.Clear(); }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	public class Selectable : EventSystems.UIBehaviour { }

	/// <summary>
	/// This Button has no onClick event, unlike Unity's Button.
	/// </summary>
	public class Button : Selectable { }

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
	}
}
