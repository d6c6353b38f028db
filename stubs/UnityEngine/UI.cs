// Stand-in for the engine's UI (UnityEngine.UI, UIBehaviour and CanvasGroup): the components keep their values;
// nothing is laid out or drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>
	/// Fades and switches input for a UI subtree.
	/// </summary>
	public sealed class CanvasGroup : Behaviour
	{
		float alphaValue = 1f;

		/// <summary>
		/// Opacity, clamped to 0..1.
		/// </summary>
		public float alpha
		{
			get { return this.alphaValue; }
			set { this.alphaValue = Mathf.Clamp01(value); }
		}

		public bool interactable { get; set; } = true;
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Base of the UI components.
	/// </summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// Base of the visible UI elements.
	/// </summary>
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	/// <summary>
	/// A Graphic that masks can clip.
	/// </summary>
	public abstract class MaskableGraphic : Graphic
	{
	}

	/// <summary>
	/// Shows a sprite.
	/// </summary>
	public class Image : MaskableGraphic
	{
		float fillAmountValue = 1f;

		public Sprite sprite { get; set; }

		public bool preserveAspect { get; set; }

		/// <summary>
		/// How much of a filled image shows, clamped to 0..1.
		/// </summary>
		public float fillAmount
		{
			get { return this.fillAmountValue; }
			set { this.fillAmountValue = Mathf.Clamp01(value); }
		}

		/// <summary>
		/// Sizes the element to the sprite; rectangle sizes are not modelled, so nothing changes here.
		/// </summary>
		public void SetNativeSize()
		{
		}
	}

	/// <summary>
	/// Shows a string.
	/// </summary>
	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}

	/// <summary>
	/// Base of the UI controls.
	/// </summary>
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	/// <summary>
	/// A value between minValue and maxValue picked with a handle.
	/// </summary>
	public class Slider : Selectable
	{
		/// <summary>
		/// The event raised with the new value when the value changes.
		/// </summary>
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		float valueField;

		public float minValue { get; set; }

		public float maxValue { get; set; } = 1f;

		/// <summary>
		/// The value, clamped to minValue..maxValue; a change raises onValueChanged.
		/// </summary>
		public float value
		{
			get { return this.valueField; }
			set
			{
				float clamped = Mathf.Clamp(value, this.minValue, this.maxValue);
				if (clamped != this.valueField)
				{
					this.valueField = clamped;
					this.onValueChanged.Invoke(clamped);
				}
			}
		}

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
	}

	/// <summary>
	/// Base of the components that arrange their children.
	/// </summary>
	public abstract class LayoutGroup : UIBehaviour
	{
	}

	/// <summary>
	/// Arranges children in a grid.
	/// </summary>
	public class GridLayoutGroup : LayoutGroup
	{
	}
}
