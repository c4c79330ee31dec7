// Stand-in for the Unity engine's UI components (Text, Image, Button, Toggle, Slider, LayoutElement)
// and Canvas: they hold values and raise their events; nothing is drawn; not the engine.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public int sortingOrder;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get { return m_Material; } set { m_Material = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01 (value); } }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		// Unset, it is the object's own Graphic, as the editor sets it up.
		public Graphic targetGraphic { get { return (object)m_TargetGraphic != null ? m_TargetGraphic : GetComponent<Graphic> (); } set { m_TargetGraphic = value; } }
		public Image image { get { return targetGraphic as Image; } set { m_TargetGraphic = value; } }
		/// <summary>
		/// Only the flag counts here; Unity's IsInteractable also gives false when a parent
		/// CanvasGroup blocks interaction.
		/// </summary>
		public bool IsInteractable () { return m_Interactable; }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent ();
		/// <summary>
		/// Nothing in this stub raises onClick by itself; it runs only when a caller invokes it,
		/// while Unity's Button invokes it on a pointer click or submit.
		/// </summary>
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] bool m_IsOn;
		public ToggleEvent onValueChanged = new ToggleEvent ();
		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		[SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
		public bool wholeNumbers;
		public SliderEvent onValueChanged = new SliderEvent ();

		public float minValue { get { return m_MinValue; } set { if (m_MinValue != value) { m_MinValue = value; Set (m_Value); } } }
		public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue != value) { m_MaxValue = value; Set (m_Value); } } }
		public float value { get { return m_Value; } set { Set (value); } }

		void Set (float input)
		{
			float v = Mathf.Clamp (input, m_MinValue, m_MaxValue);
			if (wholeNumbers) v = Mathf.Round (v);
			if (m_Value == v) return;
			m_Value = v;
			onValueChanged.Invoke (v);
		}
	}

	public class LayoutElement : UIBehaviour
	{
		public bool ignoreLayout;
		public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
	}
}
