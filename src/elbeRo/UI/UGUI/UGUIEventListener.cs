using UnityEngine;
using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI
{
	/// <summary>
	/// Relays the pointer clicks on a game object to a delegate. Clicks are ignored while the
	/// listener is not interactable; a CanvasGroup above does not affect it.
	/// </summary>
	public class UGUIEventListener : MonoBehaviour, IPointerClickHandler
	{
		/// <summary>
		/// A pointer event on a game object.
		/// </summary>
		public delegate void PointerDelegate(GameObject go);

		/// <summary>
		/// Called with this game object on each click.
		/// </summary>
		public PointerDelegate onPointerClick;

		/// <summary>
		/// Whether clicks are relayed.
		/// </summary>
		private bool interactable = true;

		#region Properties

		/// <summary>
		/// Gets or sets whether clicks are relayed (default true).
		/// </summary>
		public bool Interactable
		{
			get { return this.interactable; }
			set { this.interactable = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the listener of the game object, adding one when it has none.
		/// </summary>
		public static UGUIEventListener Get(GameObject go)
		{
			var listener = go.GetComponent<UGUIEventListener>();
			return listener ? listener : go.AddComponent<UGUIEventListener>();
		}

		/// <summary>
		/// Relays a click; called by the event system, or with null to simulate a tap.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (this.interactable && this.onPointerClick != null)
			{
				this.onPointerClick(this.gameObject);
			}
		}

		#endregion
	}
}
