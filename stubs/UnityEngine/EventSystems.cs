// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// EventTrigger keeps its entries and calls those of a pointer event's type when the event is
// sent to it (OnPointerClick etc.); there is no event system that sends them by itself.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		/// <summary>
		/// Only stores the object; Unity also sends Deselect and Select events to the old and new
		/// selection.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}

	public class BaseEventData
	{
		/// <summary>
		/// The event system is ignored, where Unity keeps it in the event data.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
		public bool used { get; private set; }
		public void Use() { used = true; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public InputButton button { get; set; }
		public int clickCount { get; set; }
		public GameObject pointerPress { get; set; }
	}

	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1,
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4,
		Drag = 5,
		Drop = 6,
		Scroll = 7,
		UpdateSelected = 8,
		Select = 9,
		Deselect = 10,
		Move = 11,
		InitializePotentialDrag = 12,
		BeginDrag = 13,
		EndDrag = 14,
		Submit = 15,
		Cancel = 16
	}

	public class EventTrigger : MonoBehaviour
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> delegates;

		public List<Entry> triggers
		{
			get { return delegates ?? (delegates = new List<Entry>()); }
			set { delegates = value; }
		}

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			if (delegates == null) return;
			foreach (var entry in delegates.ToArray())
				if (entry.eventID == id && entry.callback != null) entry.callback.Invoke(eventData);
		}

		/// <summary>
		/// Only these five handlers exist, so entries of other types, such as Drag or Submit, never
		/// run, unlike in Unity.
		/// </summary>
		public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
		public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
		public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
	}
}
