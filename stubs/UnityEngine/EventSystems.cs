// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces and the event data the UI event
// system passes; Host.Click delivers clicks.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Marks the interfaces of event receivers.
	/// </summary>
	public interface IEventSystemHandler
	{
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	/// <summary>
	/// Base of event data.
	/// </summary>
	public abstract class AbstractEventData
	{
	}

	/// <summary>
	/// Event data of the UI event system.
	/// </summary>
	public class BaseEventData : AbstractEventData
	{
	}

	/// <summary>
	/// Data of a pointer (touch or mouse) event. Unlike the engine's, it is made without an event system.
	/// </summary>
	public class PointerEventData : BaseEventData
	{
		/// <summary>
		/// Screen position of the pointer, in pixels.
		/// </summary>
		public Vector2 position { get; set; }
	}
}
